/*
 * Drives each level mode through scripted sessions and checks how it is won or lost. Each test
 * opens a session with Menu() or Level(type, index) inside a using block and feeds it text
 * commands through Run (click, press, send, enter, wait). It then reads scene objects, the shared
 * GameState, HUD texts and the host's log of remembered entries. Most tests run two sessions one
 * after the other: the first reaches the finish window and the second the game-over path. Each
 * session is disposed by its using block before the next is opened.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Session;

namespace Game.Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Reads the Text component at a scene path such as "TopMenu_KillAll(Clone)/countText", the
        /// HUD text each mode updates.
        /// </summary>
        static string TopText(string path) { return Get<Text>(path).text; }

        /// <summary>
        /// Counts exact matches of an entry in UnityHost.Memory, so a test can compare the count
        /// before and after a step, as J13 does with "ad: no fill".
        /// </summary>
        static int Count(string entry) { return UnityHost.Memory.Count(m => m == entry); }

        /// <summary>
        /// Losing is checked from two sides: State must be GameOver and the GameOverWindow must be
        /// open, so a wrong window with the right state fails, and so does the reverse.
        /// </summary>
        static void AssertGameOver()
        {
            Assert.Equal(GameState.GameOver, State);
            Assert.True(IsOpen(Find<GameOverWindow>()));
        }

        [Fact]
        public void J13_CampaignStartShowsMissionAfterAdThenPlaysAndTrainingPlaysAtOnce()
        {
            using (var session = Menu())
            {
                // The count is taken before clicking because earlier menu steps may already have
                // logged the same entry; only the increase of one is asserted.
                var ads = Count("ad: no fill");
                // After 0.8 s the level is running its start sequence: the rules object is the
                // kill-all one, the counter reads 0/3, the door is open and one ad attempt has
                // been logged, but the mission window is not shown yet.
                session.Run("click MainMenuWindow.Button_Campagin", "click SelectLevelWindow.Button_StartLevel", "wait 0.8");
                Assert.IsType<BaseRules_KillAll>(Find<GameplayManager>().Rules);
                Assert.Equal("0/3", TopText("TopMenu_KillAll(Clone)/countText"));
                Assert.Equal(ads + 1, Count("ad: no fill"));
                Assert.False(IsOpen(Find<MissionInfoWindow>()));
                Assert.True(Find<Door>().isOpen);

                // 0.3 s more (1.1 s in all) brings up the mission window; while it is open
                // timeScale is 0 and State is still None, so nothing in the level advances until
                // the player confirms.
                session.Run("wait 0.3");
                var mission = Find<MissionInfoWindow>();
                Assert.True(IsOpen(mission));
                Assert.Equal("Mission 1", mission.titleText.text);
                Assert.Equal("\"Clean sweep\"", mission.titleMissionText.text);
                Assert.Equal("Kill every enemy at the base.", mission.descriptionText.text);
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal(GameState.None, State);

                // Confirming moves State to Play, restores timeScale to 1 and opens the in-game
                // window.
                session.Run("press Button_Ok");
                Assert.Equal(GameState.Play, State);
                Assert.Equal(1f, Time.timeScale);
                Assert.True(IsOpen(Find<InGameWindow>()));
            }
            using (var session = Menu())
            {
                // The Tir button skips the mission window: within 0.1 s of the click the level is
                // already in Play with the BaseRules_Tir rules.
                session.Run("click MainMenuWindow.Button_Tir", "wait 0.1");
                Assert.IsType<BaseRules_Tir>(Find<GameplayManager>().Rules);
                Assert.Equal(GameState.Play, State);
                Assert.False(IsOpen(Find<MissionInfoWindow>()));
            }
        }

        [Fact]
        public void J14_KillingEveryEnemyFinishesTheLevel()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                // Two of three kills move the counter to 2/3 but leave the game in Play; the level
                // ends only when the count is complete.
                session.Run("send Enemy1 ApplyDamage 100", "send Enemy2 ApplyDamage 100");
                Assert.Equal("2/3", Get<Text>("TopMenu_KillAll(Clone)/countText").text);
                Assert.Equal(GameState.Play, State);

                // The third kill completes the goal; the 2.1 s wait lets the level switch to
                // Finish and open the finish window, with a score of 80.
                session.Run("send Enemy3 ApplyDamage 100", "wait 2.1");

                Assert.Equal(GameState.Finish, State);
                Assert.True(IsOpen(Find<FinishWindow>()));
                Assert.Equal(80, ScoreManager.GetScore());
            }
        }

        [Fact]
        public void J15_KillingTheVipOpensTheEvacuationThatFinishes()
        {
            using (var session = Level(GameType.Campagin, 1))
            {
                // Entering the evacuation zone before the VIP dies does nothing: the zone object
                // is inactive, no target arrow exists and the game stays in Play, and killing the
                // guard leaves the VIP counter at 0/1.
                session.Run("send Guard ApplyDamage 100", "enter EvacuationZone Player");
                Assert.Equal("0/1", TopText("TopMenu_KillVip(Clone)/infoText"));
                Assert.False(Get("EvacuationZone").activeSelf);
                Assert.Equal(0, Markers("Arrow_WeapontTarget(Clone)"));
                Assert.Equal(GameState.Play, State);

                // Killing the VIP swaps the counter for the evacuation instruction, activates the
                // zone and adds one target arrow, but the level still waits for the player to
                // enter.
                session.Run("send Vip ApplyDamage 100");
                Assert.Equal("Get to the evacuation point", TopText("TopMenu_KillVip(Clone)/infoText"));
                Assert.True(Get("EvacuationZone").activeSelf);
                Assert.Equal(1, Markers("Arrow_WeapontTarget(Clone)"));
                Assert.Equal(GameState.Play, State);

                // Only entering the now active zone finishes: 20 + 60 makes 80, and a progress
                // report of 20 for the achievement is logged.
                session.Run("enter EvacuationZone Player", "wait 2.1");
                Assert.True(IsOpen(Find<FinishWindow>()));
                Assert.Equal(20 + 60, ScoreManager.GetScore());
                Assert.True(Remembered("social: ReportProgress ACHIEVEMENT_TEST5_ID 20"));
            }
            using (var session = Level(GameType.Campagin, 1))
            {
                // Killing the VIP does not shield the player: dying afterwards still ends in game
                // over.
                session.Run("send Vip ApplyDamage 100", "send Player ApplyDamage 100", "wait 2.1");
                AssertGameOver();
            }
        }

        [Fact]
        public void J16_HostagesLedToTheZoneFinishAndAKilledHostageLoses()
        {
            using (var session = Level(GameType.Campagin, 2))
            {
                // The saving zone stays inactive until a hostage is activated, and the counter
                // starts at 0/2.
                Assert.Equal("0/2", TopText("TopMenu_Hostages(Clone)/countText"));
                Assert.False(Get("SavingZone").activeSelf);

                session.Run("send Hostage1 ActivateObject");
                Assert.True(Get("SavingZone").activeSelf);
                // A hostage entering the zone counts as saved and is deactivated; with one of two
                // saved the game stays in Play.
                session.Run("enter SavingZone Hostage1", "send Guard ApplyDamage 100");
                Assert.Equal("1/2", TopText("TopMenu_Hostages(Clone)/countText"));
                Assert.False(Get("Hostage1").activeSelf);
                Assert.Equal(GameState.Play, State);

                // The second hostage completes the goal; the expected score 2 * 20 + 10 + 70
                // totals 120.
                session.Run("send Hostage2 ActivateObject", "enter SavingZone Hostage2", "wait 2.1");
                Assert.True(IsOpen(Find<FinishWindow>()));
                Assert.Equal(2 * 20 + 10 + 70, ScoreManager.GetScore());
            }
            using (var session = Level(GameType.Campagin, 2))
            {
                // Damaging a hostage is enough to lose the level, with no zone involved.
                session.Run("send Hostage1 ApplyDamage 100", "wait 2.1");
                AssertGameOver();
            }
        }

        [Fact]
        public void J17_PlantedBombsOpenTheEvacuationAndTheirCountdownEndsTheGame()
        {
            using (var session = Level(GameType.Campagin, 3))
            {
                // The bomb timer text starts hidden and appears once a bomb is planted.
                Assert.Equal("0/2", TopText("TopMenu_BombPlant(Clone)/countText"));
                Assert.False(Get("TopMenu_BombPlant(Clone)/timeText").activeSelf);

                // 0.9 s after the first bomb is planted the timer shows 00:44; with one bomb left
                // the evacuation zone is still inactive, so entering it has no effect.
                session.Run("send Bomb1 ActivateObject", "wait 0.9", "enter EvacuationZone Player");
                Assert.Equal("1/2", TopText("TopMenu_BombPlant(Clone)/countText"));
                Assert.Equal("00:44", TopText("TopMenu_BombPlant(Clone)/timeText"));
                Assert.False(Get("EvacuationZone").activeSelf);
                Assert.Equal(0, Markers("Arrow_WeapontTarget(Clone)"));
                Assert.Equal(GameState.Play, State);

                // The second bomb opens the evacuation zone and its arrow; entering it and waiting
                // 2.5 s gives the finish window, a total of 110 and the BombBoom sound, so the
                // blast is logged even on a win.
                session.Run("send Bomb2 ActivateObject", "send Guard ApplyDamage 100");
                Assert.True(Get("EvacuationZone").activeSelf);
                Assert.Equal(1, Markers("Arrow_WeapontTarget(Clone)"));
                session.Run("enter EvacuationZone Player", "wait 2.5");
                Assert.True(IsOpen(Find<FinishWindow>()));
                Assert.Equal(2 * 10 + 10 + 80, ScoreManager.GetScore());
                Assert.True(Remembered("sound: BombBoom"));
            }
            using (var session = Level(GameType.Campagin, 3))
            {
                // With one bomb planted and no evacuation, the game is still in Play after 44 s;
                // 3.1 s more lets the countdown end it with the blast sound and game over.
                session.Run("send Bomb1 ActivateObject", "wait 44");
                Assert.Equal(GameState.Play, State);
                session.Run("wait 3.1");
                Assert.True(Remembered("sound: BombBoom"));
                AssertGameOver();
            }
        }

        [Fact]
        public void J18_DefusingEveryBombFinishesBeforeTheCountdownEndsTheGame()
        {
            using (var session = Level(GameType.Campagin, 4))
            {
                // Each bomb still to defuse has its own arrow: two at the start and one after the
                // first defuse.
                Assert.Equal("0/2", TopText("TopMenu_BombDiffuse(Clone)/countText"));
                Assert.Equal(2, Markers("Arrow_Bomb(Clone)"));
                session.Run("send Bomb1 ActivateObject", "wait 1");
                Assert.Equal("1/2", TopText("TopMenu_BombDiffuse(Clone)/countText"));
                Assert.Equal(1, Markers("Arrow_Bomb(Clone)"));
                // One second after the first defuse the timer shows 01:28.
                Assert.Equal("01:28", TopText("TopMenu_BombDiffuse(Clone)/timeText"));

                // The guard dies before the last defuse; the expected total 2 * 10 + 10 + 90 is
                // 120.
                session.Run("send Guard ApplyDamage 100", "send Bomb2 ActivateObject", "wait 2.1");
                Assert.True(IsOpen(Find<FinishWindow>()));
                Assert.Equal(2 * 10 + 10 + 90, ScoreManager.GetScore());
            }
            using (var session = Level(GameType.Campagin, 4))
            {
                // Defusing only one bomb is not enough: the game is still in Play after 89 s and
                // ends in game over with the blast within 3.1 s more.
                session.Run("send Bomb1 ActivateObject", "wait 89");
                Assert.Equal(GameState.Play, State);
                session.Run("wait 3.1");
                Assert.True(Remembered("sound: BombBoom"));
                AssertGameOver();
            }
        }

        [Fact]
        public void J19_FreedCaptivesLedOutFinishAndAKilledAllyLoses()
        {
            using (var session = Level(GameType.Campagin, 5))
            {
                // Until every captive is freed, the counter counts freed captives (1/2 under "Free
                // the captives") and the exit zone stays inactive, so Captive1 entering it is
                // ignored and it stays in the scene.
                session.Run("send Captive1 ActivateObject", "enter ExitZone Captive1");
                Assert.Equal("Free the captives", TopText("TopMenu_CapativeAlias(Clone)/titleText"));
                Assert.Equal("1/2", TopText("TopMenu_CapativeAlias(Clone)/countText"));
                Assert.False(Get("ExitZone").activeSelf);
                Assert.True(Get("Captive1").activeSelf);

                // Freeing the last captive activates the exit zone and changes the title, and the
                // counter drops back to 0/2; from then on it counts captives that reached the
                // exit.
                session.Run("send Captive2 ActivateObject");
                Assert.True(Get("ExitZone").activeSelf);
                Assert.Equal("Get to the evacuation point", TopText("TopMenu_CapativeAlias(Clone)/titleText"));
                Assert.Equal("0/2", TopText("TopMenu_CapativeAlias(Clone)/countText"));

                // Each captive entering the active zone adds one; the total 2 * 25 + 10 + 100 is
                // 160.
                session.Run("enter ExitZone Captive1", "send Guard ApplyDamage 100");
                Assert.Equal("1/2", TopText("TopMenu_CapativeAlias(Clone)/countText"));
                session.Run("enter ExitZone Captive2", "wait 2.1");
                Assert.True(IsOpen(Find<FinishWindow>()));
                Assert.Equal(2 * 25 + 10 + 100, ScoreManager.GetScore());
            }
            using (var session = Level(GameType.Campagin, 5))
            {
                // After Captive1 is killed, freeing Captive2 still activates the exit zone; game
                // over is then checked after the ally is killed.
                session.Run("send Captive1 ApplyDamage 100", "send Captive2 ActivateObject");
                Assert.True(Get("ExitZone").activeSelf);
                session.Run("send Ally ApplyDamage 100", "wait 2.1");
                AssertGameOver();
            }
        }

        [Fact]
        public void J20_SurvivalWavesCountAndDeathFinishesWithRecords()
        {
            using (var session = Level(GameType.Survival, 0))
            {
                // Survival starts with wave 0 and 00:02 on the timer; after 5.2 s the first wave
                // of three enemies is counted.
                Assert.Equal("0", TopText("TopMenu_Survival(Clone)/waveText"));
                Assert.Equal("00:02", TopText("TopMenu_Survival(Clone)/timeText"));
                session.Run("wait 5.2");
                Assert.Equal("1", TopText("TopMenu_Survival(Clone)/waveText"));
                Assert.Equal("3", TopText("TopMenu_Survival(Clone)/enemiesText"));

                // The same command is sent three times to objects named Enemy(Clone); afterwards
                // the enemy count reads 0 and the timer reads 00:04.
                session.Run("send Enemy(Clone) ApplyDamage 100", "send Enemy(Clone) ApplyDamage 100", "send Enemy(Clone) ApplyDamage 100");
                Assert.Equal("0", TopText("TopMenu_Survival(Clone)/enemiesText"));
                Assert.Equal("00:04", TopText("TopMenu_Survival(Clone)/timeText"));

                // Dying in survival finishes instead of losing: State is Finish, every star is
                // shown, two statistic rows carry a record mark, the kill record is 3, and the
                // score 3 * 10 + 20 + 20 = 70 is the value reported to the leaderboard.
                session.Run("send Player ApplyDamage 100", "wait 2.1");
                var finish = Find<FinishWindow>();
                Assert.Equal(GameState.Finish, State);
                Assert.True(IsOpen(finish));
                Assert.Equal(3 * 10 + 20 + 20, ScoreManager.GetScore());
                Assert.All(finish.stars, star => Assert.True(star.activeSelf));
                Assert.Equal(2, finish.container.GetComponentsInChildren<CompleteStatisticLinePrefab>().Count(row => row.recordMark.activeSelf));
                Assert.Equal(3f, LevelManager.Instance.RecordKillingEnemies);
                Assert.True(Remembered("social: ReportScore LEADERBOARD_TEST1_ID 70"));
            }
        }

        [Fact]
        public void J21_SurvivingTheTimerFinishesAndDeathLoses()
        {
            using (var session = Level(GameType.Campagin, 6))
            {
                // This timer counts down from 00:59; after 4.5 + 50 = 54.5 s with two enemies
                // killed it reads 00:05 and the game is still in Play.
                Assert.Equal("00:59", TopText("TopMenu_TimerTarget(Clone)/timeText"));
                session.Run("wait 4.5", "send Enemy(Clone) ApplyDamage 100", "send Enemy(Clone) ApplyDamage 100", "wait 50");
                Assert.Equal(GameState.Play, State);
                Assert.Equal("00:05", TopText("TopMenu_TimerTarget(Clone)/timeText"));

                // Eight more seconds take it past zero: the text stops at 00:00 and the finish
                // window opens, with 2 * 10 + 110 + 20 = 150.
                session.Run("wait 8");
                Assert.Equal("00:00", TopText("TopMenu_TimerTarget(Clone)/timeText"));
                Assert.True(IsOpen(Find<FinishWindow>()));
                Assert.Equal(2 * 10 + 110 + 20, ScoreManager.GetScore());
            }
            using (var session = Level(GameType.Campagin, 6))
            {
                session.Run("send Player ApplyDamage 100", "wait 2.1");
                AssertGameOver();
            }
        }

        [Fact]
        public void J22_ReachingTheTargetZoneFinishesAndDeathLoses()
        {
            using (var session = Level(GameType.Campagin, 7))
            {
                // This timer counts up: after 2 s it reads 00:02.
                session.Run("wait 2");
                Assert.Equal("00:02", TopText("TopMenu_WaypointTarget(Clone)/timeText"));
                // Reaching the target zone finishes the level, scoring 10 + 120 = 130.
                session.Run("send Guard ApplyDamage 100", "enter TargetZone Player", "wait 2.1");
                Assert.True(IsOpen(Find<FinishWindow>()));
                Assert.Equal(10 + 120, ScoreManager.GetScore());
            }
            using (var session = Level(GameType.Campagin, 7))
            {
                session.Run("send Player ApplyDamage 100", "wait 2.1");
                AssertGameOver();
            }
        }

        [Fact]
        public void J23_TrainingTargetsFallTheHostageZoneFinishesAndDeathShowsTutorialGameOver()
        {
            using (var session = Level(GameType.Tir, 0))
            {
                // Both boards are fetched before any damage so their IsDead state and rotation can
                // be read afterwards.
                var first = Get<Target>("Target1/Target(Clone)/Board");
                var moving = Get<Target>("Target3/Target(Clone)/Board");
                // The Target3 board survives 100 damage, but a later 50 fells it; the Target1
                // board falls to 50 and within 0.6 s is turned to 270 degrees about x.
                session.Run("send Target3/Target(Clone)/Board ApplyDamage 100");
                Assert.False(moving.IsDead);

                session.Run("send Target1/Target(Clone)/Board ApplyDamage 50", "wait 0.6");
                Assert.True(first.IsDead);
                Assert.Equal(270f, first.transform.eulerAngles.x, 1);
                session.Run("send Target3/Target(Clone)/Board ApplyDamage 50");
                Assert.True(moving.IsDead);

                // The training counter goes from 0/1 to 1/1 when the activated hostage enters its
                // zone; 2.1 s later the tutorial finish window, the win sound and an achievement
                // progress of 100 are checked.
                Assert.Equal("0/1", TopText("TopMenu_Tir(Clone)/countText"));
                session.Run("send Hostage ActivateObject", "enter HostageZone Hostage");
                Assert.Equal("1/1", TopText("TopMenu_Tir(Clone)/countText"));
                session.Run("wait 2.1");
                Assert.True(IsOpen(Find<FinishTutorialWindow>()));
                Assert.True(Remembered("sound: Win"));
                Assert.True(Remembered("social: ReportProgress ACHIEVEMENT_TEST0_ID 100"));
            }
            using (var session = Level(GameType.Tir, 0))
            {
                // Dying in training opens the tutorial game-over window rather than the campaign
                // one, and closes the in-game window.
                session.Run("send Player ApplyDamage 100", "wait 2.1");
                Assert.True(IsOpen(Find<GameOverTutorialWindow>()));
                Assert.False(IsOpen(Find<InGameWindow>()));
                Assert.True(Remembered("sound: Lose"));
            }
        }
    }
}
