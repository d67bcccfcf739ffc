// Stand-in for the Unity engine: scene loading, through the builders that the host registers
// under each build index and name.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly int m_BuildIndex;
        readonly string m_Name;

        internal Scene(int buildIndex, string name) { m_BuildIndex = buildIndex; m_Name = name; }

        public int buildIndex { get { return m_BuildIndex; } }
        public string name { get { return m_Name; } }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Loads after the current frame: every object not kept is destroyed, then the scene is built.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }

        public static void LoadScene(string sceneName)
        {
            int index = Engine.SceneIndex(sceneName);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else Engine.RequestScene(index);
        }

        public static Scene GetActiveScene() { return Engine.s_ActiveScene; }

        internal static void RaiseSceneLoaded(Scene scene)
        {
            var handlers = sceneLoaded;
            if (handlers != null) handlers(scene, LoadSceneMode.Single);
        }

        internal static void ClearHandlers() { sceneLoaded = null; }
    }
}
