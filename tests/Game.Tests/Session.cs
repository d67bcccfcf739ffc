using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// One run of the game as the host starts it, with PlayerPrefs in a fresh temporary folder.
    /// </summary>
    public sealed class Session : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        readonly StringWriter output = new StringWriter();
        readonly Commands commands;

        public Session()
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
            commands = new Commands(output);
            Host.Game.Start();
        }

        /// <summary>The main menu, past the language window.</summary>
        public static Session Menu()
        {
            var session = new Session();
            session.Run("press Button_Play");
            return session;
        }

        /// <summary>A level of that mode, started from level selection as the player does, in play.</summary>
        public static Session Level(GameType mode, int index)
        {
            var session = Menu();
            LevelManager.GameType = mode;
            LevelManager.Instance.UnlockLevel(index);
            LevelManager.Instance.SelectedLevel = index;
            LevelManager.Instance.LoadSelectedLevel();
            UnityHost.Step(2);
            if (UnityEngine.Object.FindObjectOfType<GameplayManager>().gameState != GameState.Play)
                session.Run("wait 1.2", "click MissionInfoWindow.Button_Ok");
            return session;
        }

        /// <summary>The inventory, opened from campaign level selection after those commands.</summary>
        public static Session Inventory(params string[] before)
        {
            var session = Menu();
            session.Run(before);
            session.Run("click MainMenuWindow.Button_Campagin", "click SelectLevelWindow.Button_Inventory");
            return session;
        }

        /// <summary>Runs command lines as typed in the host; gives what they printed.</summary>
        public string Run(params string[] lines)
        {
            var start = output.GetStringBuilder().Length;
            foreach (var line in lines) commands.Run(line);
            return output.ToString().Substring(start);
        }

        /// <summary>Quits, then starts the game again on the same saved PlayerPrefs.</summary>
        public void Restart()
        {
            Run("quit");
            Host.Game.Start();
        }

        public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

        public static GameObject Get(string path) { return Commands.Find(path); }

        public static T Get<T>(string path) { return Commands.Find(path).GetComponent<T>(); }

        public static string Text(string path) { return Get<UnityEngine.UI.Text>(path).text; }

        public static bool Active(string path) { return Get(path).activeSelf; }

        /// <summary>A window is open while its CanvasGroup shows.</summary>
        public static bool IsOpen(WindowPopup window) { return window.GetComponent<CanvasGroup>().alpha > 0f; }

        /// <summary>How many markers of that name the minimap shows.</summary>
        public static int Markers(string name) { return Get("Minimap/World").transform.Cast<Transform>().Count(t => t.name == name && t.gameObject.activeSelf); }

        public static bool Remembered(string entry) { return UnityHost.Memory.Contains(entry); }

        public static GameState State { get { return Find<GameplayManager>().gameState; } }

        public void Dispose()
        {
            UnityHost.Reset();
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }
    }
}
