/*
 * Checks the windows shown at the end of or during a level: finish, game over and pause. It covers
 * rewards, statistics rows, time scale and the buttons that restart, continue or leave.
 * UnityHost.Memory holds text entries such as "ad: no fill" and "sound: Win". Count compares the
 * number of ad entries before and after a step, so one step must add exactly one. Rows flattens
 * each statistics line to "title count" for comparison, and AssertMissionOpens checks that a
 * restart or next level shows the mission info window with the expected title.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Session;

namespace Game.Tests
{
    public class ResultTests
    {
        /// <summary>
        /// Counts exact matches only, so callers take a count before the step and compare it with
        /// the count after.
        /// </summary>
        static int Count(string entry) { return UnityHost.Memory.Count(m => m == entry); }

        static string[] Rows(RectTransform container)
        {
            return container.GetComponentsInChildren<CompleteStatisticLinePrefab>().Select(row => row.titleText.text + " " + row.countText.text).ToArray();
        }

        /// <summary>
        /// Waits 1.2 s for the mission info window to appear before reading its title.
        /// </summary>
        static void AssertMissionOpens(Session session, string title)
        {
            session.Run("wait 1.2");
            Assert.True(IsOpen(Find<MissionInfoWindow>()));
            Assert.Equal(title, Find<MissionInfoWindow>().titleText.text);
        }

        /// <summary>
        /// The player survives 30 damage and all three enemies die. After 2.1 s the finish window
        /// replaces the in-game window with time stopped, four stars, 3 kills and an 80 coin reward
        /// on every total. Level 1 is unlocked and the score of 80 is reported.
        /// </summary>
        [Fact]
        public void J24_FinishWindowRewardsUnlocksAndLeadsOn()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                var ads = Count("ad: no fill");
                session.Run("send Player ApplyDamage 30", "send Enemy1 ApplyDamage 100", "send Enemy2 ApplyDamage 100", "send Enemy3 ApplyDamage 100", "wait 2.1");
                var finish = Find<FinishWindow>();
                Assert.True(IsOpen(finish));
                Assert.False(IsOpen(Find<InGameWindow>()));
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal(4, finish.stars.Count(star => star.activeSelf));
                // The first row is skipped and not checked. The last row must use the bottom
                // background sprite.
                Assert.Equal(new[] { "Enemies killed 3", "Reward + 80$" }, Rows(finish.container).Skip(1));
                Assert.Equal("StatsLineBottom", finish.container.GetComponentsInChildren<CompleteStatisticLinePrefab>().Last().background.sprite.name);
                Assert.Equal(80, ScoreManager.GetScore());
                Assert.Equal(80, ScoreManager.GetTotalScore());
                Assert.True(LevelManager.Instance.IsUnlockedLevel(1));
                Assert.Equal(1, PlayerPrefsX.GetInt(Vars.COMPLETE_LEVEL_CAMPAGIN, 0));
                Assert.True(Remembered("event: level0"));
                Assert.True(Remembered("sound: Win"));
                Assert.True(Remembered("social: ReportScore LEADERBOARD_TEST0_ID 80"));
                Assert.Equal(ads + 1, Count("ad: no fill"));

                session.Run("press Button_RestartLevel");
                AssertMissionOpens(session, "Mission 1");
                // Button_NextLevel is pressed after "key H" and 2.1 s, so that sequence must bring
                // the finish window back. The next mission is "Mission 2" in the scene
                // Level_KillVip.
                session.Run("press Button_Ok", "key H", "wait 2.1", "press Button_NextLevel");
                AssertMissionOpens(session, "Mission 2");
                Assert.True(Remembered("scene: Level_KillVip"));
                session.Run("press Button_Ok", "key H", "wait 2.1", "press Button_GoMenu", "wait 0.1");
                Assert.True(IsOpen(Find<MainMenuWindow>()));
                Assert.Equal(1f, Time.timeScale);
            }
        }

        /// <summary>
        /// Killing one enemy and then the player opens the game over window with the Lose sound,
        /// one extra ad entry and no coins earned.
        /// </summary>
        [Fact]
        public void J25_GameOverWindowShowsStatsAndLeadsToRestartOrMenu()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                var ads = Count("ad: no fill");
                session.Run("send Enemy1 ApplyDamage 100", "send Player ApplyDamage 100", "wait 2.1");
                var over = Find<GameOverWindow>();
                Assert.True(IsOpen(over));
                Assert.False(IsOpen(Find<InGameWindow>()));
                // The time value varies from run to run, so only the start of that row is
                // compared.
                Assert.Equal(new[] { "Time", "Enemies killed 1" }, Rows(over.container).Select(row => row.StartsWith("Time ") ? "Time" : row));
                Assert.True(Remembered("sound: Lose"));
                Assert.Equal(ads + 1, Count("ad: no fill"));
                Assert.Equal(0, ScoreManager.GetScore());

                session.Run("press Button_RestartLevel");
                AssertMissionOpens(session, "Mission 1");
                session.Run("press Button_Ok", "send Player ApplyDamage 100", "wait 2.1", "press Button_GoMenu", "wait 0.1");
                Assert.True(IsOpen(Find<MainMenuWindow>()));
                Assert.Equal(1f, Time.timeScale);
            }
        }

        /// <summary>
        /// Pausing sets GameState.Pause, hides the HUD and stops time. Settings returns to the
        /// pause window, and resuming restores all three.
        /// </summary>
        [Fact]
        public void J26_PauseStopsTimeAndResumesRestartsOrLeaves()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                session.Run("press Button_PauseGame");
                Assert.Equal(GameState.Pause, State);
                Assert.True(IsOpen(Find<PauseWindow>()));
                Assert.False(IsOpen(Find<InGameWindow>()));
                Assert.False(Get("HUD").activeSelf);
                Assert.Equal(0f, Time.timeScale);

                session.Run("press Button_Settings");
                Assert.True(IsOpen(Find<SettingsWindow>()));
                session.Run("press Button_Back");
                Assert.True(IsOpen(Find<PauseWindow>()));

                session.Run("press Button_ResumeGame");
                Assert.Equal(GameState.Play, State);
                Assert.True(Get("HUD").activeSelf);
                Assert.Equal(1f, Time.timeScale);

                // The kill made before the restart must not carry over, so the counter reads "0/3"
                // again.
                session.Run("send Enemy1 ApplyDamage 100", "press Button_PauseGame", "press Button_RestartLevel");
                AssertMissionOpens(session, "Mission 1");
                session.Run("press Button_Ok");
                Assert.Equal("0/3", Get<UnityEngine.UI.Text>("TopMenu_KillAll(Clone)/countText").text);

                session.Run("press Button_PauseGame", "press Button_GoMenu", "wait 0.1");
                Assert.True(IsOpen(Find<MainMenuWindow>()));
                Assert.Equal(1f, Time.timeScale);
            }
        }
    }
}
