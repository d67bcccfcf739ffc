// The scenes that Unity would load from its files, built in code from the game's components with
// their inspector fields set: the start scene (build index 0), the main menu (1) and one scene for
// each level of LevelStore.json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CyneVik.ActionShooter;
using CyneVik.Ads;
using CyneVik.GameConstructor;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    /// <summary>
    /// The builders take no arguments and read their prefabs from Prefabs, so Prefabs.Register must
    /// come first. The level builders also share the static level and hud fields.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Keys are the scene names from the level store. Each entry pairs a LevelData subtype and
        /// a LevelType with the builder that adds that mission's objects.
        /// </summary>
        static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>
        {
            { "Level_KillAll", () => Level<LevelData_KillAll>(LevelType.KillEmAll, KillAll) },
            { "Level_KillVip", () => Level<LevelData_KillVip>(LevelType.KillVip, KillVip) },
            { "Level_Hostages", () => Level<LevelData_Hostages>(LevelType.SaveHostage, Hostages) },
            { "Level_BombPlant", () => Level<LevelData_BombPlant>(LevelType.BombPlant, BombPlant) },
            { "Level_BombDiffuse", () => Level<LevelData_BombDiffuse>(LevelType.BombDiffuse, BombDiffuse) },
            { "Level_CaptiveAlias", () => Level<LevelData_CaptiveAlias>(LevelType.CaptiveAlias, CaptiveAlias) },
            { "Level_TimerTarget", () => Level<LevelData_TimerTarget>(LevelType.TimerTarget, TimerTarget) },
            { "Level_WaypointTarget", () => Level<LevelData_WaypointTarget>(LevelType.WaypointTarget, WaypointTarget) },
            { "Level_Survival", () => Level<LevelData_Survival>(LevelType.Survival, Survival) },
            { "Level_Training", () => Level<LevelData_Tir>(LevelType.Tir, Training) },
        };

        /// <summary>
        /// A scene name missing from the table throws KeyNotFoundException.
        /// </summary>
        public static Action For(string sceneName) { return Levels[sceneName]; }

        // ---- build index 0: the kept managers ----

        public static void Start()
        {
            // Each manager stands on its own root object.
            new GameObject("LevelManager").AddComponent<LevelManager>().levelStore = Resources.Load<LevelStore>("LevelStore");
            var settings = new GameObject("GameConstructor").AddComponent<GameConstructor>();
            settings.vkURL = "https://vk.com/example_shooter";
            settings.facebookURL = "https://www.facebook.com/example.shooter";
            settings.twitterURL = "";
            // Two menu themes of 30 seconds each.
            settings.musicMenu = new[] { Prefabs.Clip("MenuTheme1", 30f), Prefabs.Clip("MenuTheme2", 30f) };
            settings.colorGUI = new Color(0.2f, 0.8f, 1f);
            // Reads the prefab made by Prefabs.Register, which is null until that has run.
            settings.targetPrefab = Prefabs.Target;
            new GameObject("AdManager").AddComponent<AdManager>().interstitialUnitId = "interstitial";
            new GameObject("AchievementCounterManager").AddComponent<AchievementCounterManager>();
            new GameObject("CheatcodeManager").AddComponent<CheatcodeManager>();
            new GameObject("SoundMusicManager").AddComponent<SoundMusicManager>().clickMenuClip = Prefabs.Clip("Click", 0.2f);
            new GameObject("Loading").AddComponent<LoadingGameSceneManager>();
        }

        // ---- build index 1: the main menu ----

        public static void Menu()
        {
            var managers = new GameObject("Managers");
            managers.AddComponent<LocalizationManager>();
            var sound = Sound(managers);
            var music = managers.AddComponent<MusicManager>();
            music.musicMixer = Prefabs.MusicGroup;
            var menu = managers.AddComponent<MenuManager>();
            // The EventSystem is a root object of its own and carries the drag threshold helper.
            Add<EventSystem>(null, "EventSystem").gameObject.AddComponent<DragThresholdUtil>();

            var canvas = Node(null, "Canvas").transform;
            // The coin label starts empty.
            managers.AddComponent<ScoreManager>().playerScoreTexts = new[] { Label(canvas, "Coins", "") };
            // Collects the windows as they are built. It is handed to the MenuManager only at the
            // end, once all its fields are set.
            var windows = new MenuWindows();

            // The toggles come first, so their ToggleStates wake before the window sets them.
            var languageNode = Node(canvas, "ChooseLanguageWindow");
            Localized(languageNode.transform, "Title", "Menu.ChooseLanguage");
            var group = Add<BetterToggleGroup>(languageNode.transform, "Languages");
            // This order must match the handlers below and the rusToggle to ptToggle assignments:
            // index 0 is Russian and index 5 is Portuguese.
            var toggles = new[] { "Russian", "English", "Arabic", "Chinese", "Korean", "Portuguese" }.Select(name => LanguageToggle(group, name)).ToArray();
            var language = languageNode.AddComponent<ChooseLanguageWindow>();
            var handlers = new Action<bool>[] { language.Toggle_Ru, language.Toggle_En, language.Toggle_Ar, language.Toggle_Zh_CN, language.Toggle_Ko, language.Toggle_Pt };
            for (int i = 0; i < toggles.Length; i++)
            {
                // Copying to a local gives each listener its own handler. If the lambda captured i
                // instead, every listener would read the loop's final value.
                var handler = handlers[i];
                toggles[i].onValueChanged.AddListener(isOn => handler(isOn));
            }
            language.rusToggle = toggles[0];
            language.engToggle = toggles[1];
            language.arToggle = toggles[2];
            language.zhCnToggle = toggles[3];
            language.koToggle = toggles[4];
            language.ptToggle = toggles[5];
            // Wire only fills fields that are still null, so the six toggles set above are kept.
            // Hide then sets the window's CanvasGroup to alpha 0.
            windows.ChooseLanguageWindow = Hide(Wire(language));

            var mainMenu = Node(canvas, "MainMenuWindow").AddComponent<MainMenuWindow>();
            var social = Add<SocialManager>(mainMenu.transform, "Social");
            // The container for the rate buttons starts inactive.
            social.containerVisibleButtons = Node(social.transform, "RateButtons", false);
            Button(social.containerVisibleButtons.transform, "Button_RateUs", social.Button_RateUs);
            Button(social.containerVisibleButtons.transform, "Button_MoreApps", social.Button_MoreApps);
            Button(social.transform, "Button_Leaderboard", social.Button_Leaderboard);
            mainMenu.socialLinkPanel = Node(mainMenu.transform, "SocialLinks");
            // The link buttons hang under the main menu but call SocialManager's methods.
            mainMenu.vkButton = Button(mainMenu.socialLinkPanel.transform, "Button_Vk", social.Button_Vk).gameObject;
            mainMenu.facebookButton = Button(mainMenu.socialLinkPanel.transform, "Button_Facebook", social.Button_Facebook).gameObject;
            mainMenu.twitterButton = Button(mainMenu.socialLinkPanel.transform, "Button_Twitter", social.Button_Twitter).gameObject;
            windows.MainMenuWindow = Hide(Wire(mainMenu));
            Localized(mainMenu.transform, "Title", "Menu.MainMenu");

            var select = Node(canvas, "SelectLevelWindow").AddComponent<SelectLevelWindow>();
            select.levelItemCampagin = Prefabs.LevelCampagin;
            select.levelItemSurvival = Prefabs.LevelSurvival;
            select.levelItemTir = Prefabs.LevelTir;
            // Wired separately, so the statistics view gets its own children before the window
            // itself is wired.
            select.SurvivalStatistics = Wire(Add<SurvivalStatistics>(select.transform));
            windows.SelectLevelWindow = Hide(Wire(select));

            windows.SettingsWindow = Settings(canvas, sound, music);
            windows.InventoryStoreWindow = Window<InventoryStoreWindow>(canvas);
            // Skip(1) leaves out the first InventoryType value. Each remaining type gets a store
            // list with its own container, named "Store_" followed by the type.
            var slotTypes = ((InventoryType[])Enum.GetValues(typeof(InventoryType))).Skip(1).ToArray();
            windows.InventoryStoreWindow.storeList = slotTypes.Select(type => new StoreList
            {
                inventoryType = type,
                container = Add<RectTransform>(windows.InventoryStoreWindow.transform, "Store_" + type)
            }).ToArray();

            var inventory = Node(canvas, "InventoryWindow").AddComponent<InventoryWindow>();
            inventory.PlayerStatsView = Wire(Add<PlayerStatsView>(inventory.transform));
            // One slot per store list, in the same order, each pointing at its store's container;
            // this is why the store window has to be built first.
            inventory.allInventorySlots = windows.InventoryStoreWindow.storeList.Select(store =>
            {
                var slot = Node(inventory.transform, "Slot_" + store.inventoryType).AddComponent<SlotInventory>();
                // The slot object itself carries a Button.
                slot.gameObject.AddComponent<Button>();
                slot.inventoryType = store.inventoryType;
                slot.storeContainer = store.container;
                return Wire(slot);
            }).ToArray();
            windows.InventoryWindow = Hide(Wire(inventory));

            var info = Node(canvas, "InventoryItemInfoWindow").AddComponent<InventoryItemInfoWindow>();
            // Parts runs after Wire and moves the wired children under their part nodes.
            info.gunInfoPanel = Parts(Wire(Add<ItemInfoView_Gun>(info.transform, "GunInfo")));
            info.armorInfoPanel = Parts(Wire(Add<ItemInfoView_Armor>(info.transform, "ArmorInfo")));
            info.greandeInfoPanel = Parts(Wire(Add<ItemInfoView_Grenade>(info.transform, "GrenadeInfo")));
            windows.InventoryItemInfoWindow = Hide(Wire(info));
            // Wired but not passed through Hide, so its CanvasGroup is left as it was created.
            windows.InfoPanelPopup = Wire(Add<InfoPanelPopup>(canvas));
            menu.menuWindows = windows;
        }

        /// <summary>Puts each field's node under the part declared above it (unlockPart, lockPart,
        /// conditionPart), which the panel's code shows and hides; a [Header] ends a part.</summary>
        static T Parts<T>(T panel) where T : ItemInfoView
        {
            // The base class's fields come first, then T's own; the current part is reset for each
            // class.
            foreach (var type in new[] { typeof(ItemInfoView), typeof(T) })
            {
                Transform part = null;
                // Metadata token order follows declaration order, so "declared above" is taken
                // literally. With fields aPart, b and c, then d marked [Header], b and c move
                // under aPart's node and d stays where Wire put it.
                foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).OrderBy(f => f.MetadataToken))
                {
                    // The Header test comes before the Part test, so a Part field that has a
                    // Header still opens a new part.
                    if (f.GetCustomAttribute<HeaderAttribute>() != null) part = null;
                    var value = f.GetValue(panel);
                    // A field ending in "Part" must hold a GameObject, or the cast throws.
                    if (f.Name.EndsWith("Part")) part = ((GameObject)value).transform;
                    else if (part != null)
                        foreach (var c in value is Component[] array ? array : new[] { value as Component })
                            if (c != null) c.transform.SetParent(part, false);
                }
            }
            return panel;
        }

        static Toggle LanguageToggle(ToggleGroup group, string name)
        {
            var toggle = Add<Toggle>(group.transform, name);
            toggle.group = group;
            var states = Wire(toggle.gameObject.AddComponent<ToggleStates>());
            // The chosen state starts hidden. Switch then runs on every value change, whether on
            // or off.
            states.ChosenState.SetActive(false);
            toggle.onValueChanged.AddListener(isOn => states.Switch());
            return toggle;
        }

        static void Localized(Transform parent, string name, string key)
        {
            // A node of its own holding a LocalizedText with the key set.
            Node(parent, name).AddComponent<LocalizedText>().localizedKey = key;
        }

        static SoundManager Sound(GameObject managers)
        {
            // Each call makes its own placeholder clips; the menu and each level call it.
            var sound = managers.AddComponent<SoundManager>();
            sound.soundMixer = Prefabs.SoundGroup;
            sound.clickMenuClip = Prefabs.Clip("Click", 0.2f);
            sound.clickStartLevel = Prefabs.Clip("StartLevel", 0.5f);
            sound.buyClip = Prefabs.Clip("Buy", 0.5f);
            sound.bombBoom = Prefabs.Clip("BombBoom", 2f);
            sound.winClip = Prefabs.Clip("Win", 2f);
            sound.loseClip = Prefabs.Clip("Lose", 2f);
            sound.hitsEnemySound = new[] { Prefabs.Clip("Hit1", 0.3f), Prefabs.Clip("Hit2", 0.3f) };
            return sound;
        }

        static SettingsWindow Settings(Transform canvas, SoundManager sound, MusicManager music)
        {
            // In a level, music is null, so that settings window has no music toggle. The Volume
            // toggle is always added.
            var settings = Window<SettingsWindow>(canvas);
            Localized(settings.transform, "Title", "Menu.Settings");
            var sfx = Wire(Add<Sound_SFXToggle>(settings.transform, "Sound"));
            Button(sfx.transform, "Button_Sound", sfx.ToggleSound);
            sound.sfxToggles = new[] { sfx };
            if (music != null)
            {
                var musicToggle = Wire(Add<Music_SFXToggle>(settings.transform, "Music"));
                Button(musicToggle.transform, "Button_Music", musicToggle.ToggleMusic);
                music.toggleSpriteses = new[] { musicToggle };
            }
            Wire(Add<SoundMusic_SFXToggle>(settings.transform, "Volume"));
            return settings;
        }

        // ---- the levels ----

        static LevelData level;
        /// <summary>
        /// level and hud hold the data and HUD of the level built most recently. Level overwrites
        /// both on each build, and Training reads level.
        /// </summary>
        static Transform hud;

        /// <summary>
        /// Builds in this order: managers, player, LevelData, UI windows, then the mission builder.
        /// The player comes before the LevelData so that fpsPlayer can be set.
        /// </summary>
        static void Level<T>(LevelType type, Action<T> mission) where T : LevelData
        {
            var managers = new GameObject("Managers");
            var gameplay = managers.AddComponent<GameplayManager>();
            var sound = Sound(managers);
            managers.AddComponent<NPCRegistry>();
            managers.AddComponent<EnemyManager>();
            managers.AddComponent<CursorLockHide>();
            Add<EventSystem>(null, "EventSystem").gameObject.AddComponent<DragThresholdUtil>();

            var player = Player();
            // Wire creates the LevelData's null event fields. Mission builders then add listeners
            // to them, such as levelStarted in KillAll and OnSaveAllAliased in CaptiveAlias.
            level = Wire(new GameObject("Level").AddComponent<T>());
            level.fpsPlayer = player;
            level.levelType = type;

            var canvas = Node(null, "Canvas").transform;
            var ui = managers.AddComponent<BaseUIController>();
            ui.MissionInfoWindow = Window<MissionInfoWindow>(canvas);
            ui.InGameWindow = Window<InGameWindow>(canvas);
            // The HUD sits under InGameWindow, so Visible treats it as hidden whenever that
            // window's CanvasGroup is at alpha 0.
            hud = Node(ui.InGameWindow.transform, "HUD").transform;
            managers.AddComponent<bl_HudManagerWrapper>().hud = hud.gameObject;
            ui.TopMenuRoot = Node(hud, "TopMenuRoot");
            ui.HealthStatsView = StatsView(hud, "Health");
            ui.ArmorStatsView = StatsView(hud, "Armor");
            var stamina = Wire(Add<StaminaStatsView>(hud, "Stamina"));
            // Wire made the slider, so its maximum can only be set afterwards; health and armor
            // below get the same maximum of 100.
            stamina.staminaSlider.maxValue = 100f;
            managers.AddComponent<ScoreManager>().playerScoreTexts = new[] { Label(hud, "Coins", "") };
            Wire(Add<Crosshair>(hud));
            Wire(Add<WeaponSelector>(hud));
            Wire(Add<PlayerUseButton>(hud));
            Wire(Add<PlayerPositionState>(hud));
            Add<NonDrawingGraphic>(hud, "TouchArea");
            var minimap = Add<MinimapManager>(hud, "Minimap");
            minimap.markerViewDatas = Prefabs.Markers;
            minimap.worldContainer = Add<RectTransform>(minimap.transform, "World");
            // The world container is 220 by 220.
            minimap.worldContainer.sizeDelta = new Vector2(220f, 220f);
            ui.PauseWindow = Window<PauseWindow>(canvas);
            Add<UnscaledTimeParticle>(ui.PauseWindow.transform, "Sparks");
            // Passing null music leaves the level's settings window without a music toggle.
            ui.SettingsWindow = Settings(canvas, sound, null);
            // Five star children on the finish window.
            ui.FinishWindow = Window<FinishWindow>(canvas, ("stars", 5));
            ui.FinishWindow.completeStatisticLinePrefab = Prefabs.StatsLine;
            ui.GameOverWindow = Window<GameOverWindow>(canvas);
            ui.GameOverWindow.completeStatisticLinePrefab = Prefabs.StatsLine;
            ui.FinishTutorialWindow = Window<FinishTutorialWindow>(canvas);
            ui.GameOverTutorialWindow = Window<GameOverTutorialWindow>(canvas);

            // Casts the static LevelData field back to the type the mission builder takes.
            mission((T)level);
        }

        static HealthStatsView StatsView(Transform parent, string name)
        {
            var view = Wire(Add<HealthStatsView>(parent, name));
            view.hpSlider.maxValue = 100f;
            return view;
        }

        static FPSPlayer Player()
        {
            var go = Object("Player", Vector3.zero);
            go.tag = GameTags.PLAYER;
            // The player is tagged with GameTags.PLAYER and put on the layer named "Player".
            go.layer = LayerMask.NameToLayer("Player");
            var player = go.AddComponent<FPSPlayer>();
            var stat = go.AddComponent<PlayerStat>();
            var walker = go.AddComponent<FPSRigidBodyWalker>();
            go.AddComponent<SphereCollider>();
            // The root carries both a sphere and a capsule collider; the walker holds the capsule.
            walker.capsule = go.AddComponent<CapsuleCollider>();
            walker.RigidbodyComponent = go.AddComponent<Rigidbody>();
            go.AddComponent<NavMeshObstacle>();
            walker.playerStat = stat;
            player.PlayerStat = stat;
            player.FPSWalkerComponent = walker;
            player.WeaponBehaviorComponent = go.AddComponent<WeaponBehavior>();
            // Player, stat and walker reference each other in both directions.
            stat.FPSPlayerComponent = player;
            stat.FPSWalkerComponent = walker;
            go.AddComponent<MarkerMap>().typeMinimapMarker = TypeMinimapMarker.Player;
            var body = Object("PlayerCollider", Vector3.zero, go.transform);
            body.tag = "PlayerCollider";
            body.AddComponent<CapsuleCollider>();
            // The camera is placed 1.6 above the player. KillAll finds it by the name
            // "MainCamera", so renaming it breaks the rain splash lookup.
            var camera = Object("MainCamera", new Vector3(0f, 1.6f, 0f), go.transform);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraControl>().playerObj = go;
            return player;
        }

        /// <summary>An NPC on the NPCs layer, with its minimap marker and, for enemies, a body that drops a pickup.</summary>
        public static AI Npc(GameObject go, TypeNPC type, TypeMinimapMarker marker)
        {
            // Enemy and Hostage get their own tags. Every other type, AliasCaptive and Alias
            // included, gets ALIAS.
            go.tag = type == TypeNPC.Enemy ? GameTags.ENEMY : type == TypeNPC.Hostage ? GameTags.HOSTAGE : GameTags.ALIAS;
            go.layer = LayerMask.NameToLayer("NPCs");
            // The NPC's box collider is 1 by 2 by 1.
            go.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
            var ai = go.AddComponent<AI>();
            ai.TypeNpc = type;
            go.AddComponent<MarkerMap>().typeMinimapMarker = marker;
            // Non-enemies stop here, with no crosshair follower and no body.
            if (type != TypeNPC.Enemy) return ai;
            go.AddComponent<FollowerCroshair>();
            var body = Object("Body", go.transform.position, go.transform);
            // The Body child sits at the NPC's position, and its RemoveBody starts disabled.
            ai.removeBody = body.AddComponent<RemoveBody>();
            ai.removeBody.enabled = false;
            // Chances of 60 and 40, summing to 100.
            ai.removeBody.chanceDrop = new[] { new ChanceDrop { drop = Prefabs.MoneyPickup, chance = 60 }, new ChanceDrop { drop = Prefabs.NonePickup, chance = 40 } };
            return ai;
        }

        static AI Npc(string name, TypeNPC type, TypeMinimapMarker marker, Vector3 position)
        {
            return Npc(Object(name, position), type, marker);
        }

        static T Zone<T>(string name, Vector3 position, TypeMinimapMarker marker) where T : Component
        {
            var go = Object(name, position);
            // A trigger box of 4 by 3 by 4.
            Collider<BoxCollider>(go, true).size = new Vector3(4f, 3f, 4f);
            // Only saving zones get a visible renderer, with a placeholder material.
            if (typeof(T) == typeof(HostageSavingZone)) go.AddComponent<MeshRenderer>().sharedMaterial = UnityHost.Placeholder<Material>("SavingZone");
            go.AddComponent<MarkerMap>().typeMinimapMarker = marker;
            // Wired after being added, so that the zone's event fields exist before callers add
            // listeners, as KillAll and Training do.
            return Wire(go.AddComponent<T>());
        }

        static T Bomb<T>(string name, Vector3 position) where T : Component
        {
            var go = Object(name, position);
            // Not a trigger, and the box keeps its default size.
            Collider<BoxCollider>(go);
            go.AddComponent<MarkerMap>().typeMinimapMarker = TypeMinimapMarker.Bomb;
            return go.AddComponent<T>();
        }

        static WaveManagerElsaTec Waves(int count)
        {
            var waves = Object("WaveManager", Vector3.zero).AddComponent<WaveManagerElsaTec>();
            // Two spawn points, mirrored across x at z 20.
            waves.spawnPoints = new[] { Object("Spawn1", new Vector3(20f, 0f, 20f)).transform, Object("Spawn2", new Vector3(-20f, 0f, 20f)).transform };
            // One wave of count Enemy prefabs with a delay of 1 second; every array in it has one
            // element.
            waves.waves = new[] { new MultiDimensionalInt { NpcCounts = new[] { count }, NpcLoads = new[] { count }, NpcDelay = new[] { 1f }, NpcTypes = new[] { Prefabs.Enemy } } };
            // 3 seconds before the first wave and 5 seconds between waves.
            waves.delayFirstWave = 3f;
            waves.delayWaves = 5f;
            return waves;
        }

        static void KillAll(LevelData_KillAll data)
        {
            Npc("Enemy1", TypeNPC.Enemy, TypeMinimapMarker.Enemy, new Vector3(0f, 0f, 10f));
            Npc("Enemy2", TypeNPC.Enemy, TypeMinimapMarker.Enemy, new Vector3(30f, 0f, 0f));
            Npc("Enemy3", TypeNPC.Enemy, TypeMinimapMarker.Enemy, new Vector3(-5f, 0f, -40f));

            // Props: a door opened by a trigger zone, which the level's start arms.
            var door = Object("Door", new Vector3(0f, 0f, 5f)).AddComponent<Door>();
            door.openVector = new Vector3(0f, 90f, 0f);
            var trigger = Zone<TriggerZone>("DoorTrigger", new Vector3(0f, 0f, 4f), TypeMinimapMarker.None);
            // Not once only, so the zone reacts to every entry.
            trigger.onceTriggered = false;
            // Entering opens the door, leaving closes it, and activation opens it as well.
            trigger.OnPlayerEnter.AddListener(door.Open);
            trigger.OnPlayerExit.AddListener(door.Close);
            trigger.OnActivateEvent.AddListener(door.Open);
            data.levelStarted.AddListener(trigger.Activate);

            var heli = Object("Helicopter", new Vector3(20f, 0f, 20f));
            var helicopter = heli.AddComponent<Helicopter>();
            // The rotor is placed 3 above the helicopter.
            helicopter.helix = Object("Rotor", new Vector3(20f, 3f, 20f), heli.transform).transform;
            heli.AddComponent<Rigidbody>();
            heli.AddComponent<RCC_CreateAudioSource>();
            var vehicle = heli.AddComponent<EnterExitVehicle>();
            // The seat is 1 above the helicopter and the exit point is 3 along x.
            vehicle.seatPoint = Object("Seat", new Vector3(20f, 1f, 20f), heli.transform).transform;
            vehicle.exitPoint = Object("Exit", new Vector3(23f, 0f, 20f), heli.transform).transform;
            helicopter.path = Object("HelicopterPath", Vector3.zero).AddComponent<PathSystem>();
            // Two waypoints at a height of 15 and z 60.
            helicopter.path.wayPoints = new List<WaypointData>
            {
                new WaypointData { waypoint = Object("Waypoint1", new Vector3(20f, 15f, 60f)).transform },
                new WaypointData { waypoint = Object("Waypoint2", new Vector3(-40f, 15f, 60f)).transform }
            };

            var weather = Object("Weather", Vector3.zero).AddComponent<WeatherManager>();
            var rain = Object("RainContainer", Vector3.zero);
            var follow = Object("FollowPart", Vector3.zero, rain.transform);
            var splash = Object("RainSplash", Vector3.zero, rain.transform).AddComponent<RainSplashPositioner>();
            // Finds the camera child by name under the player that Player built.
            splash.cam = data.fpsPlayer.transform.Find("MainCamera");
            splash.offset = 3f;
            // A single weather entry, for rain.
            weather.weathers = new[] { new WeatherManager.WeatherData { weatherType = WeatherManager.WeatherType.Rain, container = rain, prefabWeather = Prefabs.Rain, followPart = follow.transform, offsetFollowPart = 5f } };
        }

        static void KillVip(LevelData_KillVip data)
        {
            // The VIP is an Enemy NPC; only its marker sets it apart.
            data.vipPerson = Npc("Vip", TypeNPC.Enemy, TypeMinimapMarker.EnemyVIP, new Vector3(0f, 0f, 30f));
            Npc("Guard", TypeNPC.Enemy, TypeMinimapMarker.Enemy, new Vector3(5f, 0f, 25f));
            data.evacuationZone = Zone<WaypointTargetZone>("EvacuationZone", new Vector3(0f, 0f, -20f), TypeMinimapMarker.WeapontTarget);
        }

        static void Hostages(LevelData_Hostages data)
        {
            Npc("Hostage1", TypeNPC.Hostage, TypeMinimapMarker.Hostage, new Vector3(10f, 0f, 10f));
            Npc("Hostage2", TypeNPC.Hostage, TypeMinimapMarker.Hostage, new Vector3(-10f, 0f, 10f));
            Npc("Guard", TypeNPC.Enemy, TypeMinimapMarker.Enemy, new Vector3(0f, 0f, 15f));
            data.savingZone = Zone<HostageSavingZone>("SavingZone", new Vector3(0f, 0f, -15f), TypeMinimapMarker.WeapontTarget);
            // Matches the two hostages placed above.
            data.targetHostages = 2;
        }

        static void BombPlant(LevelData_BombPlant data)
        {
            data.BombPlantedTargets = new[] { Bomb<BombPlantedTarget>("Bomb1", new Vector3(10f, 0f, 20f)), Bomb<BombPlantedTarget>("Bomb2", new Vector3(-10f, 0f, 20f)) };
            // Each planted target gets 45 seconds.
            foreach (var bomb in data.BombPlantedTargets) bomb.timeExplode = 45f;
            Npc("Guard", TypeNPC.Enemy, TypeMinimapMarker.Enemy, new Vector3(0f, 0f, 25f));
            data.targetEvacuationZone = Zone<WaypointTargetZone>("EvacuationZone", new Vector3(0f, 0f, -20f), TypeMinimapMarker.WeapontTarget);
        }

        static void BombDiffuse(LevelData_BombDiffuse data)
        {
            data.bombDiffuseTargets = new[] { Bomb<BombDiffuseTarget>("Bomb1", new Vector3(10f, 0f, 20f)), Bomb<BombDiffuseTarget>("Bomb2", new Vector3(-10f, 0f, 20f)) };
            // Each bomb to defuse gets 90 seconds.
            foreach (var bomb in data.bombDiffuseTargets) bomb.timeToExplode = 90f;
            Npc("Guard", TypeNPC.Enemy, TypeMinimapMarker.Enemy, new Vector3(0f, 0f, 25f));
        }

        static void CaptiveAlias(LevelData_CaptiveAlias data)
        {
            Npc("Captive1", TypeNPC.AliasCaptive, TypeMinimapMarker.AliasCapative, new Vector3(10f, 0f, 20f));
            Npc("Captive2", TypeNPC.AliasCaptive, TypeMinimapMarker.AliasCapative, new Vector3(-10f, 0f, 20f));
            Npc("Guard", TypeNPC.Enemy, TypeMinimapMarker.Enemy, new Vector3(0f, 0f, 25f));
            var exit = Zone<HostageSavingZone>("ExitZone", new Vector3(0f, 0f, -20f), TypeMinimapMarker.WeapontTarget);
            // The exit starts inactive. The listener below activates it when OnSaveAllAliased is
            // invoked.
            exit.gameObject.SetActive(false);
            // Matches the two captives placed above.
            data.targetAliases = 2;
            data.OnSaveAllAliased.AddListener(() => exit.gameObject.SetActive(true));
            Npc("Ally", TypeNPC.Alias, TypeMinimapMarker.Alias, new Vector3(0f, 0f, 15f));
        }

        static void TimerTarget(LevelData_TimerTarget data)
        {
            // 60 seconds, with one wave of two enemies.
            data.totalTimeAlive = 60f;
            data.waveManager = Waves(2);
        }

        static void WaypointTarget(LevelData_WaypointTarget data)
        {
            Npc("Guard", TypeNPC.Enemy, TypeMinimapMarker.Enemy, new Vector3(0f, 0f, 25f));
            data.targetZone = Zone<WaypointTargetZone>("TargetZone", new Vector3(0f, 0f, 50f), TypeMinimapMarker.WeapontTarget);
        }

        static void Survival(LevelData_Survival data)
        {
            data.waveManager = Waves(3);
            data.initHpEnemy = 100f;
            data.incrementHp = 20f;
        }

        static void Training(LevelData_Tir data)
        {
            Npc("Hostage", TypeNPC.Hostage, TypeMinimapMarker.Hostage, new Vector3(0f, 0f, 10f));
            data.HostageSavingZone = Zone<HostageSavingZone>("HostageZone", new Vector3(0f, 0f, -10f), TypeMinimapMarker.WeapontTarget);
            // level is the same object as data here, set by Level before it calls this builder.
            // The event exists because Zone wired it.
            data.HostageSavingZone.OnHostageEvacution.AddListener(((LevelData_Tir)level).OnCompleteTutorial);
            // Target1 and Target2 start vulnerable and Target3 invulnerable; Target1's OnDieEvent,
            // below, makes Target3 vulnerable.
            var first = TargetStand("Target1", new Vector3(-5f, 0f, 20f), 50f, false);
            var falling = TargetStand("Target2", new Vector3(0f, 0f, 20f), 50f, false).gameObject.AddComponent<FallingTime>();
            falling.beginDelay = 2f;
            falling.delayBtwState = 3f;
            falling.additionDelayAfterStateChange = 1f;
            var moving = TargetStand("Target3", new Vector3(5f, 0f, 20f), 50f, true);
            moving.gameObject.AddComponent<DG.Tweening.DOTweenPath>();
            first.OnDieEvent.AddListener(() => moving.SetInvulnarable(false));
            data.grenadeSpawner = Object("GrenadeSpawner", new Vector3(0f, 0f, 30f)).AddComponent<SpawnerGun>();
            data.grenadeRoomController = Object("GrenadeRoom", new Vector3(0f, 0f, 30f)).AddComponent<RoomController>();
        }

        static TargetLevel TargetStand(string name, Vector3 position, float hp, bool invulnerable)
        {
            // Wire creates OnDieEvent before any listeners are added, and hp and invulnarable are
            // set after it.
            var target = Wire(Object(name, position).AddComponent<TargetLevel>());
            target.hp = hp;
            target.invulnarable = invulnerable;
            return target;
        }
    }
}
