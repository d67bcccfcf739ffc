// Stand-in for the Unity engine: not Unity's, the one class for the host program alone. It
// registers scenes and prefabs, steps frames, presses keys and hands on what the stand-ins
// remember (scenes loaded, sounds, URLs, social calls, quitting).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class UnityHost
    {
        /// <summary>Seconds of one frame; frames run only when the host steps them.</summary>
        public static float FrameTime = 1f / 30f;
        public static float ScreenDpi = 160f;
        public static int ScreenWidth = 1920;
        public static int ScreenHeight = 1080;
        public static string Identifier = "com.example.shooter";
        public static string CompanyName = "Example Company";
        public static bool QuitRequested;

        /// <summary>Each remembered event as "kind: detail", in order.</summary>
        public static readonly List<string> Memory = new List<string>();
        public static event Action<string, string> Remembered;

        public static void Remember(string kind, string detail)
        {
            Memory.Add(kind + ": " + detail);
            Remembered?.Invoke(kind, detail);
        }

        /// <summary>The builder runs when the scene loads; what it makes wakes after it returns.</summary>
        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            Engine.s_Scenes[buildIndex] = (name, build);
        }

        public static void RegisterResource(string path, Object asset) { Resources.s_Registered[path] = asset; }

        /// <summary>Builds a prefab outside the scene (nothing in it wakes), registered under path when one is given.</summary>
        public static GameObject Prefab(string path, string name, Action<GameObject> build)
        {
            bool was = Engine.s_AssetMode;
            Engine.s_AssetMode = true;
            try
            {
                var root = new GameObject(name);
                build(root);
                if (path != null) RegisterResource(path, root);
                return root;
            }
            finally { Engine.s_AssetMode = was; }
        }

        /// <summary>A blank placeholder asset (Sprite, AudioClip, Texture2D, Material) of that name.</summary>
        public static T Placeholder<T>(string name) where T : Object { return (T)Cloner.Placeholder(typeof(T), name); }

        public static void LoadScene(int buildIndex) { SceneManager.LoadScene(buildIndex); }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Step(FrameTime);
        }

        /// <summary>Steps frames for that many seconds of real time.</summary>
        public static void Run(float seconds)
        {
            Step(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4)));
        }

        public static void Press(KeyCode key) { Input.Press(key); }

        /// <summary>The live objects at the top of the hierarchy, scene and kept ones.</summary>
        public static List<GameObject> Roots
        {
            get { return Engine.s_Objects.FindAll(go => !go.m_Destroyed && go.transform.parent == null); }
        }

        /// <summary>Ends the session as quitting does: PlayerPrefs are saved.</summary>
        public static void Quit() { PlayerPrefs.Save(); }

        /// <summary>Destroys everything and forgets scenes, prefabs, time, prefs in memory and what was remembered.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Resources.Reset();
            PlayerPrefs.Forget();
            Memory.Clear();
            QuitRequested = false;
        }
    }
}
