/*
 * Checks the menu flow from language choice through the main menu, level selection, settings,
 * music and cheat keys. Tests open a fresh Session, or Menu() when they start at the main menu,
 * and run command strings through it. They then read scene objects, PlayerPrefs values and the
 * host's remembered entries, where url opens, ad attempts, scene loads and quitting appear as
 * text. PlayerPrefs values written before Restart or before a click are read by the menu when it
 * next shows them, so their place in the script matters.
 */
using System;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Session;

namespace Game.Tests
{
    public class MenuTests
    {
        [Fact]
        public void J1_LanguageChoiceSwitchesEveryTextAndOpensMainMenu()
        {
            using (var session = new Session())
            {
                // A new session starts on the language window with English chosen.
                Assert.True(Get<Toggle>("English").isOn);
                Assert.Equal("Choose a language", Get<Text>("ChooseLanguageWindow/Title").text);

                // Switching the toggle changes the title to the Russian text at once and stores
                // "ru" in PlayerPrefs; English turns off, so the toggles act as one group.
                session.Run("toggle Russian on");

                Assert.False(Get<Toggle>("English").isOn);
                Assert.Equal("Выберите язык", Get<Text>("ChooseLanguageWindow/Title").text);
                Assert.Equal("ru", PlayerPrefs.GetString(Vars.SET_LANGUAGE_CODE));

                session.Run("press Button_Play");
                Assert.Equal(MenuState.MainMenu, Find<MenuManager>().menuState);
                Assert.True(IsOpen(Find<MainMenuWindow>()));
                Assert.False(IsOpen(Find<ChooseLanguageWindow>()));
            }
        }

        [Fact]
        public void J2_MainMenuShowsTotalScoreSetLinksAndLeadsToEachMode()
        {
            using (var session = new Session())
            {
                // The total score is written before Restart so the relaunched menu reads it.
                PlayerPrefs.SetInt(Vars.PLAYER_TOTAL_SCORE, 1234);
                session.Restart();
                session.Run("press Button_Play");
                Assert.Equal("1234", Text("MainMenuWindow/totalScorePlayer"));
                // Button_Vk and Button_Facebook are shown; Button_Twitter is not.
                Assert.True(Active("Button_Vk") && Active("Button_Facebook"));
                Assert.False(Active("Button_Twitter"));

                // Each mode button sets LevelManager.GameType and replaces the main menu with
                // level selection; Back returns to the main menu so the next button can be
                // clicked.
                session.Run("click MainMenuWindow.Button_Survival");
                Assert.Equal(GameType.Survival, LevelManager.GameType);
                Assert.True(IsOpen(Find<SelectLevelWindow>()) && !IsOpen(Find<MainMenuWindow>()));

                session.Run("click SelectLevelWindow.Button_Back", "click MainMenuWindow.Button_Campagin");
                Assert.Equal(GameType.Campagin, LevelManager.GameType);

                session.Run("click SelectLevelWindow.Button_Back", "click MainMenuWindow.Button_Settings");
                Assert.True(IsOpen(Find<SettingsWindow>()));

                // Quitting logs an ad attempt just before the quit entry, so the last two
                // remembered entries are checked in that order.
                session.Run("click SettingsWindow.Button_Back", "click MainMenuWindow.Button_QuitGame");
                Assert.Equal(new[] { "ad: no fill", "quit: " }, UnityHost.Memory.Skip(UnityHost.Memory.Count - 2));

                // The Tir button loads the training scene directly, without level selection.
                session.Run("click MainMenuWindow.Button_Tir");
                Assert.Equal("scene: Level_Training", UnityHost.Memory.Last(e => e.StartsWith("scene")));
            }
        }

        [Fact]
        public void J3_RateButtonsShowAfterFiveLaunchesAndSocialButtonsOpenTheirLinks()
        {
            using (var session = new Session())
            {
                // The rate buttons are hidden on the first launch and after each of the first four
                // restarts; they appear only after the fifth restart.
                for (int launch = 1; launch <= 5; launch++)
                {
                    Assert.False(Active("RateButtons"));
                    session.Restart();
                }
                Assert.True(Active("RateButtons"));

                session.Run("press Button_Play");
                // The log position is saved here so only the entries from the five presses are
                // compared, in press order; button sounds are filtered out.
                int from = UnityHost.Memory.Count;
                session.Run("press Button_RateUs", "press Button_MoreApps", "press Button_Vk", "press Button_Facebook",
                    "press Button_Leaderboard");

                Assert.Equal(new[]
                {
                    "url: http://play.google.com/store/apps/details?id=com.example.shooter",
                    "url: http://play.google.com/store/dev?id=Example Company",
                    "url: https://vk.com/example_shooter",
                    "url: https://www.facebook.com/example.shooter",
                    "social: ShowLeaderboardUI"
                }, UnityHost.Memory.Skip(from).Where(e => !e.StartsWith("sound")));

                // After a round trip into a level the rate buttons are still shown and the stored
                // launch count is still 5, so coming back from a level does not count as a launch.
                session.Run("click MainMenuWindow.Button_Tir", "wait 1", "click InGameWindow.Button_PauseGame", "click PauseWindow.Button_GoMenu", "wait 1");
                Assert.True(IsOpen(Find<MainMenuWindow>()));
                Assert.True(Active("RateButtons"));
                Assert.Equal(5, PlayerPrefsX.GetInt(SocialManager.COUNT_STARTING_APP));
            }
        }

        [Fact]
        public void J4_LevelSelectionListsTheModesLevelsAndStartsOnlyUnlockedOnes()
        {
            using (var session = Menu())
            {
                // Two stars stored for the first campaign level before opening selection must
                // light the first two of its five star objects and no others.
                PlayerPrefs.SetInt("STARS_LEVEL_PREFIX_Campagin0", 2);
                session.Run("click MainMenuWindow.Button_Campagin");
                var rows = Get("SelectLevelWindow/container").transform;
                var first = rows.GetChild(0).GetComponent<LevelItemPrefab_Campagin>();
                var second = rows.GetChild(1).GetComponent<LevelItemPrefab_Campagin>();
                // Eight campaign rows; only the first is unlocked, and the survival statistics
                // panel is hidden in this mode.
                Assert.Equal(8, rows.childCount);
                Assert.Equal("Mission: 1 \r\n\"Clean sweep\"", first.levelDescription.text);
                Assert.Equal(new[] { true, true, false, false, false }, first.stars.Select(s => s.activeSelf));
                Assert.True(!first.lockedPart.activeSelf && second.lockedPart.activeSelf);
                Assert.False(Active("SurvivalStatistics"));

                // Choosing the locked second level highlights it and sets SelectedLevel to 1, but
                // Start does not load its scene.
                second.button.onClick.Invoke();
                session.Run("click SelectLevelWindow.Button_StartLevel");
                Assert.True(LevelManager.Instance.SelectedLevel == 1 && second.bgActive.activeSelf);
                Assert.False(Remembered("scene: Level_KillVip"));

                // Survival records are stored before entering survival; 75 s is shown as 01:15.
                PlayerPrefs.SetFloat("RECORD_KILLING_ENEMIES_LEVEL_PREFIXSurvival", 12);
                PlayerPrefs.SetFloat("RECORD_TIME_LEVEL_PREFIXSurvival", 75);
                PlayerPrefs.SetFloat("SCORE_LEVEL_PREFIX_Survival0", 300);
                session.Run("click SelectLevelWindow.Button_Back", "click MainMenuWindow.Button_Survival", "press SurvivalStatistics/leaderButton");
                var row = Get("SelectLevelWindow/container").transform.GetChild(0).GetComponent<LevelItemPrefab_Survival>();
                Assert.Equal(("Endless waves", "300"), (row.levelDescription.text, row.levelScore.text));
                var stats = Get<SurvivalStatistics>("SurvivalStatistics");
                Assert.Equal(("12", "01:15", "300"), (stats.killingCountText.text, stats.timeCountText.text, stats.scoreCountText.text));
                Assert.Equal("social: ShowLeaderboardUI", UnityHost.Memory.Last(e => !e.StartsWith("sound")));

                // The inventory opens from level selection and its Back button returns there,
                // after which Start loads the survival scene.
                session.Run("click SelectLevelWindow.Button_Inventory");
                Assert.True(IsOpen(Find<InventoryWindow>()));
                session.Run("click InventoryWindow.Button_Back", "click SelectLevelWindow.Button_StartLevel");
                Assert.True(Remembered("scene: Level_Survival"));
            }
        }

        /// <summary>
        /// Reads both mixer parameters, the global listener volume and the menu music source's
        /// volume as one tuple.
        /// </summary>
        static (float, float, float, float) Volumes()
        {
            Prefabs.Mixer.GetFloat("soundVolume", out float sound);
            Prefabs.Mixer.GetFloat("musicVolume", out float music);
            return (sound, music, AudioListener.volume, Get<AudioSource>("SoundMusicManager/Music").volume);
        }

        [Fact]
        public void J10_SettingsTogglesSwitchSoundMusicAndVolumeAndBackReturns()
        {
            using (var session = Menu())
            {
                session.Run("click MainMenuWindow.Button_Settings", "press Button_Sound", "press Button_Music", "toggle Volume off");
                // Turning all three off drives both mixer values to -80 and both volumes to 0, and
                // the show command prints the same values; each control shows its inactive part
                // and its PlayerPrefs flag is false.
                Assert.Equal((-80f, -80f, 0f, 0f), Volumes());
                Assert.Contains("soundVolume -80, musicVolume -80, AudioListener.volume 0", session.Run("show"));
                Assert.True(Active("Sound/inactivePart") && Active("Music/inactivePart") && Active("Volume/inactivePart"));
                Assert.False(PlayerPrefsX.GetBool("SOUND_ON") || PlayerPrefsX.GetBool("MUSIC_ON") || PlayerPrefsX.GetBool("VOLUME_ON"));

                // Turning them back on restores 4 and -11 on the mixer, 1 for the listener and 0.6
                // for the music source.
                session.Run("press Button_Sound", "press Button_Music", "toggle Volume on");
                Assert.Equal((4f, -11f, 1f, 0.6f), Volumes());
                Assert.True(Active("Sound/activePart") && Active("Music/activePart") && Active("Volume/activePart"));

                session.Run("click SettingsWindow.Button_Back");
                Assert.True(IsOpen(Find<MainMenuWindow>()));
            }
        }

        [Fact]
        public void J10_MenuPlaylistMovesOnWhenATrackEnds()
        {
            using (var session = Menu())
            {
                var music = Get<AudioSource>("Managers/Music");
                var first = music.clip;
                // After 32 s the menu music is on another clip and still playing.
                session.Run("wait 32");
                Assert.NotEqual(first, music.clip);
                Assert.True(music.isPlaying);
            }
        }

        [Fact]
        public void J11_CheatKeysAddCoinsUnlockTheCampaignAndFinishTheLevel()
        {
            using (var session = Menu())
            {
                // W sets the score to 10000 and E unlocks all eight campaign levels.
                session.Run("click MainMenuWindow.Button_Campagin", "key W", "key E");
                Assert.Equal(10000, ScoreManager.GetScore());
                Assert.Equal(Enumerable.Repeat(true, 8), Enumerable.Range(0, 8).Select(LevelManager.Instance.IsUnlockedLevel));
            }
            using (var session = Level(GameType.Campagin, 0))
            {
                // In a running level, H finishes it at once.
                session.Run("key H");
                Assert.Equal(GameState.Finish, State);
            }
        }

        [Fact]
        public void J11_GodModeAtStartAddsCoinsAndUnlocksTheCampaign()
        {
            // The environment variable is set before the session starts so start-up code can read
            // it; finally clears it so later tests in the same process run without it.
            Environment.SetEnvironmentVariable("UNITY_DEVELOPMENT_BUILD", "1");
            try
            {
                using (var session = Menu())
                {
                    session.Run("click MainMenuWindow.Button_Campagin");
                    // With the variable set the score starts at 9999999 and all eight levels are
                    // unlocked.
                    Assert.Equal(9999999, ScoreManager.GetScore());
                    Assert.Equal(Enumerable.Repeat(true, 8), Enumerable.Range(0, 8).Select(LevelManager.Instance.IsUnlockedLevel));
                }
            }
            finally { Environment.SetEnvironmentVariable("UNITY_DEVELOPMENT_BUILD", null); }
        }

        [Fact]
        public void J12_CoinTextsFollowTheBalanceApartFromTheTotal()
        {
            using (var session = Menu())
            {
                // The coin text follows the balance within 0.04 s of the W cheat, while the stored
                // total score stays 0.
                Assert.Equal("0 $", Text("Canvas/Coins"));
                session.Run("key W", "wait 0.04");
                Assert.Equal("10000 $", Text("Canvas/Coins"));
                Assert.Equal(0, ScoreManager.GetTotalScore());
            }
        }
    }
}
