/*
 * Plays levels through Session command lines and checks stars, scores, stored records, leaderboard
 * and achievement reports, and level unlocks. Each case opens its own Session through Level on a
 * fresh PlayerPrefs folder. It then reads the results from LevelManager, ScoreManager, scene
 * objects and the entries the host keeps in UnityHost.Memory.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Session;

namespace Game.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Stars drop by one for each full 20 hp of damage: 19.9 keeps 5, 20 gives 4, 79.9 gives 2
        /// and 80 gives 1. Only the undamaged run expects the progress report checked last.
        /// </summary>
        [Theory]
        [InlineData(0f, 5, true)]
        [InlineData(19.9f, 5, false)]
        [InlineData(20f, 4, false)]
        [InlineData(79.9f, 2, false)]
        [InlineData(80f, 1, false)]
        public void FinishStarsCountTheTwentyHpBandsReached(float damage, int stars, bool fullLife)
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                // Invariant formatting writes 19.9 with a dot whatever the machine culture, so the
                // command line parses the same way everywhere.
                session.Run(FormattableString.Invariant($"send Player ApplyDamage {damage}"), "key H", "wait 2.1");
                Assert.Equal(stars, Find<FinishWindow>().stars.Count(star => star.activeSelf));
                Assert.Equal(stars, LevelManager.Instance.GetStarsForLevel(0, GameType.Campagin));
                Assert.Equal(fullLife, Remembered("social: ReportProgress ACHIEVEMENT_TEST9_ID 20"));
            }
        }

        /// <summary>
        /// Expected scores are 50 plus 10 per level index, plus 20 when the stored time is beaten,
        /// so level 7 gives 120 + 20. A stored 0.01 seconds is not beaten after the half-second
        /// wait, which leaves level 0 at 50.
        /// </summary>
        [Theory]
        [InlineData(0, 1000f, 50 + 20)]
        [InlineData(1, 1000f, 60 + 20)]
        [InlineData(2, 1000f, 70 + 20)]
        [InlineData(3, 1000f, 80 + 20)]
        [InlineData(4, 1000f, 90 + 20)]
        [InlineData(5, 1000f, 100 + 20)]
        [InlineData(7, 1000f, 120 + 20)]
        [InlineData(0, 0.01f, 50)]
        public void CampaignTimeRecordEarnsTwentyOnlyWhenBeaten(int level, float stored, int score)
        {
            using (var session = Level(GameType.Campagin, level))
            {
                LevelManager.Instance.RecordTimeLevel = stored;
                session.Run("wait 0.5", "key H", "wait 2.1");
                Assert.Equal(score, ScoreManager.GetScore());
                // A beaten record becomes the run's time, which the 0.5 wait before the finish key
                // puts between 0.5 and 0.6; an unbeaten one stays as stored.
                if (stored > 1f) Assert.InRange(LevelManager.Instance.RecordTimeLevel, 0.5f, 0.6f);
                else Assert.Equal(stored, LevelManager.Instance.RecordTimeLevel);
            }
        }

        /// <summary>
        /// Against a stored record of 1 kill, one kill earns 110 + 10, while two kills beat it and
        /// earn 110 + 2 × 10 + 20.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 110 + 10)]
        [InlineData(1, 2, 110 + 20 + 20)]
        public void TimerTargetKillRecordEarnsTwentyOnlyWhenBeaten(int stored, int kills, int score)
        {
            using (var session = Level(GameType.Campagin, 6))
            {
                LevelManager.Instance.RecordKillingEnemies = stored;
                session.Run("wait 4.5");
                // The loop counts on each 100-damage send killing one Enemy(Clone).
                for (int i = 0; i < kills; i++) session.Run("send Enemy(Clone) ApplyDamage 100");
                session.Run("wait 58");
                Assert.Equal(score, ScoreManager.GetScore());
                // The record keeps the better of the stored and achieved kills, so 1 and 2 become
                // 2.
                Assert.Equal(Math.Max(stored, kills), LevelManager.Instance.RecordKillingEnemies);
            }
        }

        /// <summary>
        /// Three kills and the player's death score 30, plus 20 for each beaten record: 2 stored
        /// kills lose to 3, and 1 stored second loses to the run. The leaderboard entry is expected
        /// only when the score tops the stored one, so 30 against a stored 30 is not reported.
        /// </summary>
        [Theory]
        [InlineData(1000f, 10f, 30f, 30, false)]
        [InlineData(1000f, 2f, 0f, 30 + 20, true)]
        [InlineData(1f, 10f, 0f, 30 + 20, true)]
        public void SurvivalRecordsEarnTwentyEachReachTheLeaderboardOnlyAboveTheStoredScoreAndKeepTheBest(float time, float kills, float stored, int score, bool reported)
        {
            using (var session = Level(GameType.Survival, 0))
            {
                LevelManager.Instance.RecordTimeLevel = time;
                LevelManager.Instance.RecordKillingEnemies = kills;
                LevelManager.Instance.SetScoreForLevel(stored);
                session.Run("wait 5.2", "send Enemy(Clone) ApplyDamage 100", "send Enemy(Clone) ApplyDamage 100", "send Enemy(Clone) ApplyDamage 100", "send Player ApplyDamage 100", "wait 2.1");
                Assert.Equal(score, ScoreManager.GetScore());
                Assert.Equal(reported, Remembered("social: ReportScore LEADERBOARD_TEST1_ID " + score));
                // Only a lower bound is checked on the time record, while kills must equal the
                // better of the stored value and 3.
                Assert.True(LevelManager.Instance.RecordTimeLevel >= time && LevelManager.Instance.RecordKillingEnemies == Math.Max(kills, 3f));
            }
        }

        [Fact]
        public void SurvivalWaveHpGrowsByTheIncrementEachWave()
        {
            using (var session = Level(GameType.Survival, 0))
            {
                session.Run("wait 5.2");
                for (int wave = 1; wave <= 3; wave++)
                {
                    var enemies = UnityEngine.Object.FindObjectsOfType<AI>();
                    Assert.Equal(3, enemies.Length);
                    // Wave hp is 100 plus 20 for each earlier wave: 100, 120, then 140.
                    Assert.All(enemies, enemy => Assert.Equal(100f + (wave - 1) * 20f, enemy.hitPoints));
                    Assert.Equal(wave.ToString(), Get<Text>("TopMenu_Survival(Clone)/waveText").text);
                    // Killing all three enemies and waiting 7.2 seconds must bring the next wave
                    // before the loop checks it.
                    session.Run("send Enemy(Clone) ApplyDamage 1000", "send Enemy(Clone) ApplyDamage 1000", "send Enemy(Clone) ApplyDamage 1000", "wait 7.2");
                }
            }
        }

        [Fact]
        public void KillVipWithoutEvacuationZoneFinishesOnTheVipKill()
        {
            using (var session = Level(GameType.Campagin, 1))
            {
                // With the evacuation zone cleared, the guard kill alone must leave play running;
                // only the VIP kill finishes the level.
                session.Run("set LevelData_KillVip.evacuationZone null", "send Guard ApplyDamage 100", "wait 2.1");
                Assert.Equal(GameState.Play, State);

                session.Run("send Vip ApplyDamage 100", "wait 2.1");
                Assert.True(IsOpen(Find<FinishWindow>()));
                // Two kills at 10 each plus 60, the base that level 1 also starts from in the
                // time-record cases.
                Assert.Equal(2 * 10 + 60, ScoreManager.GetScore());
            }
        }

        [Fact]
        public void FinishWindowCountsFirstClearsOnceAndUnlocksTheNextLevel()
        {
            // Replaying level 0 keeps the count at 1 with a single level0 event, while moving on
            // to level 1 adds to both. Starting at 7 must leave 6 locked, so Level's
            // UnlockLevel(7) opens no earlier level.
            var cases = new[]
            {
                (start: 0, replays: new[] { "key H" }, count: 1, events: new[] { "level0" }, unlocked: 1, locked: 2),
                (start: 0, replays: new[] { "key H", "press Button_RestartLevel", "wait 1.2", "press Button_Ok", "key H" }, count: 1, events: new[] { "level0" }, unlocked: 1, locked: 2),
                (start: 0, replays: new[] { "key H", "press Button_NextLevel", "wait 1.2", "press Button_Ok", "key H" }, count: 2, events: new[] { "level0", "level1" }, unlocked: 2, locked: 3),
                (start: 7, replays: new[] { "key H" }, count: 1, events: new[] { "level7" }, unlocked: 7, locked: 6),
            };
            foreach (var c in cases)
            {
                using (var session = Level(GameType.Campagin, c.start))
                {
                    // Only "key H" gets the 2.1-second wait, so the finish window is open before
                    // the next press or the checks.
                    foreach (var line in c.replays) session.Run(line == "key H" ? new[] { line, "wait 2.1" } : new[] { line });
                    Assert.Equal(c.count, PlayerPrefsX.GetInt(Vars.COMPLETE_LEVEL_CAMPAGIN, 0));
                    // Substring(7) strips the "event: " prefix, and the events must match in both
                    // order and count.
                    Assert.Equal(c.events, UnityHost.Memory.Where(m => m.StartsWith("event: ")).Select(m => m.Substring(7)));
                    Assert.True(LevelManager.Instance.IsUnlockedLevel(c.unlocked));
                    Assert.False(LevelManager.Instance.IsUnlockedLevel(c.locked));
                }
            }
        }
    }
}
