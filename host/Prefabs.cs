// The prefabs that the game loads from Resources or instantiates, made in code, and the blank
// placeholder art and sound they name.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    /// <summary>
    /// The static fields hold the built prefabs. Register fills them and must run before any scene
    /// builder reads them, as Game.Setup arranges.
    /// </summary>
    public static class Prefabs
    {
        public static SlotShop SlotShop;
        public static LevelItemPrefab_Campagin LevelCampagin;
        public static LevelItemPrefab_Survival LevelSurvival;
        public static LevelItemPrefab_Tir LevelTir;
        public static CompleteStatisticLinePrefab StatsLine;
        public static GameObject Enemy, MoneyPickup, NonePickup, Rain, Target;
        public static MarkerViewData[] Markers;
        public static AudioMixer Mixer;
        public static AudioMixerGroup SoundGroup, MusicGroup;

        /// <summary>
        /// Gives the named placeholder clip the length passed, in seconds.
        /// </summary>
        public static AudioClip Clip(string name, float seconds)
        {
            var clip = UnityHost.Placeholder<AudioClip>(name);
            clip.length = seconds;
            return clip;
        }

        public static void Register()
        {
            // Both groups belong to this one mixer, which Show queries for the volume parameters.
            Mixer = new AudioMixer { name = "MainMixer" };
            SoundGroup = new AudioMixerGroup { name = "Sound", audioMixer = Mixer };
            MusicGroup = new AudioMixerGroup { name = "Music", audioMixer = Mixer };

            // The counts tell Wire how many array elements to create. Here both are 1, the same as
            // Wire's default.
            SlotShop = Prefab<SlotShop>("SlotShop", ("shopIcons", 1), ("highlighterPart", 1));
            // Five star children, named stars0 to stars4.
            LevelCampagin = Prefab<LevelItemPrefab_Campagin>("LevelItemPrefab_Campagin", ("stars", 5));
            LevelSurvival = Prefab<LevelItemPrefab_Survival>("LevelItemPrefab_Survival");
            LevelTir = Prefab<LevelItemPrefab_Tir>("LevelItemPrefab_Tir");
            StatsLine = Prefab<CompleteStatisticLinePrefab>("CompleteStatisticLinePrefab");
            // The sprites are set after Wire, because Wire only makes UI components and
            // GameObjects.
            StatsLine.topSprite = UnityHost.Placeholder<Sprite>("StatsLineTop");
            StatsLine.midSprite = UnityHost.Placeholder<Sprite>("StatsLineMid");
            StatsLine.bottomSprite = UnityHost.Placeholder<Sprite>("StatsLineBottom");

            foreach (var name in new[] { "KillAll", "KillVip", "Hostages", "BombPlant", "BombDiffuse", "CapativeAlias", "Survival", "TimerTarget", "WaypointTarget", "Tir" })
            {
                // The resource path keeps the CapativeAlias spelling, while the component type is
                // looked up as TopMenu_CaptiveAlias in the assembly that defines TopMenu.
                var type = typeof(TopMenu).Assembly.GetType("TopMenu_" + (name == "CapativeAlias" ? "CaptiveAlias" : name));
                UnityHost.Prefab("UI/TopMenu_" + name, "TopMenu_" + name, root => { root.AddComponent<RectTransform>(); Wire(root.AddComponent(type)); });
            }

            var types = (TypeMinimapMarker[])System.Enum.GetValues(typeof(TypeMinimapMarker));
            // The first enum value gets no marker data. With N values Markers has N − 1 entries,
            // and Markers[0] belongs to the second value.
            Markers = new MarkerViewData[types.Length - 1];
            for (int i = 1; i < types.Length; i++)
                Markers[i - 1] = new MarkerViewData
                {
                    typeMarker = types[i],
                    prefabMarker = UnityHost.Prefab(null, "Marker_" + types[i], root => root.AddComponent<Image>()),
                    prefabArrow = UnityHost.Prefab(null, "Arrow_" + types[i], root => root.AddComponent<Image>())
                };

            // Has no components; Scenes.Npc lists it in each enemy body's drop table with a chance
            // of 40.
            NonePickup = UnityHost.Prefab(null, "NonePickup", root => { });
            MoneyPickup = UnityHost.Prefab(null, "MoneyPickup", root =>
            {
                root.AddComponent<BoxCollider>();
                root.AddComponent<MoneyPickup>().pickupSound = Clip("Pickup", 0.5f);
            });
            // Built by Scenes.Npc exactly like a placed enemy, body and drop table included. The
            // wave managers spawn this prefab.
            Enemy = UnityHost.Prefab(null, "Enemy", root => Scenes.Npc(root, TypeNPC.Enemy, TypeMinimapMarker.Enemy));
            Rain = UnityHost.Prefab(null, "Rain", root => root.AddComponent<ParticleSystem>());
            Target = UnityHost.Prefab(null, "Target", root =>
            {
                // The collider and the Target component sit on a child named Board, not on the
                // prefab root.
                var board = new GameObject("Board");
                board.transform.SetParent(root.transform, false);
                board.AddComponent<MeshCollider>();
                board.AddComponent<Target>();
            });

            // Made from this prefab on first use, in the menu, so its stats model finds the inventory's view.
            UnityHost.Prefab("InventoryManager", "InventoryManager", root =>
            {
                root.AddComponent<PlayerStatsModel>();
                var inventory = root.AddComponent<InventoryManager>();
                inventory.baseItemsList = Resources.Load<BaseItemList>("BaseItemList");
                // SlotShop is read when this callback runs, and Register assigns it above.
                inventory.itemShopPrefab = SlotShop;
            });
        }

        /// <summary>
        /// The component is captured from the build callback, so the value returned holds it only
        /// once UnityHost.Prefab has run that callback.
        /// </summary>
        static T Prefab<T>(string name, params (string, int)[] counts) where T : Component
        {
            T component = null;
            UnityHost.Prefab(null, name, root =>
            {
                root.AddComponent<RectTransform>();
                component = Wire(root.AddComponent<T>(), counts);
            });
            return component;
        }
    }
}
