// Registers what the engine loads: the prefabs, then the scenes under their build indices (0 the
// start, 1 the menu, then the levels in LevelStore.json's order: campaign, survival, training).
using System.Linq;
using UnityEngine;

namespace Host
{
    public static class Game
    {
        public static void Setup()
        {
            UnityHost.Reset();
            Prefabs.Register();
            UnityHost.RegisterScene(0, "Start", Scenes.Start);
            UnityHost.RegisterScene(1, "Menu", Scenes.Menu);
            var store = Resources.Load<LevelStore>("LevelStore");
            int index = 2;
            foreach (var data in store.campaginList.Concat(store.survivalList).Concat(store.tirList))
                UnityHost.RegisterScene(index++, data.sceneName, Scenes.For(data.sceneName));
        }

        /// <summary>Loads the start scene, which opens the main menu.</summary>
        public static void Start()
        {
            Setup();
            UnityHost.LoadScene(0);
            UnityHost.Step(3);
        }
    }
}
