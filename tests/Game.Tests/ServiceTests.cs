/*
 * Checks achievement reports and the helpers in Utils, SupportTools, Localize and
 * WeightedRandomizer against worked inputs. Tests that need the running game open a Session and
 * read its progress reports back through Reports. The pure helper tests call the methods directly,
 * with no session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyneVik.ActionShooter;
using UnityEngine;
using Xunit;
using static Game.Tests.Session;

namespace Game.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// Skips the 23-character "social: ReportProgress " prefix, which leaves the id and value
        /// of each report in the order they were reported.
        /// </summary>
        static string[] Reports() { return UnityHost.Memory.Where(m => m.StartsWith("social: ReportProgress ")).Select(m => m.Substring(23)).ToArray(); }

        [Fact]
        public void J33_FinishingTrainingReportsTheTrainingAndRescueAchievements()
        {
            // The first report must come as soon as the hostage enters its zone; the other two are
            // appended only after the 2.1-second wait.
            using (var session = Level(GameType.Tir, 0))
            {
                session.Run("send Hostage ActivateObject", "enter HostageZone Hostage");
                Assert.Equal(new[] { "ACHIEVEMENT_TEST0_ID 100" }, Reports());

                session.Run("wait 2.1");
                Assert.Equal(new[] { "ACHIEVEMENT_TEST0_ID 100", "ACHIEVEMENT_TEST6_ID 10", "ACHIEVEMENT_TEST7_ID 2" }, Reports());
            }
        }

        [Fact]
        public void AchievementCountersAddUpAcrossRestartsAndReportCappedPercentages()
        {
            using (var session = new Session())
            {
                var inventory = SingletonPrefab<InventoryManager>.Instance;
                var achievements = SingletonPrefab<AchievementCounterManager>.Instance;
                // Kill counts add up across calls. 50 kills report 50 and 5, and a later 60 makes
                // 110, reported as 100 and 11, which fits one value capped at 100 and one of kills
                // divided by ten. Adding 0 kills adds no report.
                achievements.OnKillingEnemies(50);
                achievements.OnKillingEnemies(0);
                achievements.OnBuyInventoryItem(inventory.GetBaseItem(InGameItemType.Knife));
                achievements.OnBuyInventoryItem(inventory.GetBaseItem(InGameItemType.AK47));
                achievements.OnCompleteCampaginLevel(3);
                Assert.Equal(new[] { "ACHIEVEMENT_TEST3_ID 50", "ACHIEVEMENT_TEST4_ID 5", "ACHIEVEMENT_TEST10_ID 20", "ACHIEVEMENT_TEST1_ID 100", "ACHIEVEMENT_TEST2_ID 60" }, Reports());

                // After the restart the list holds only the new reports, yet the kill total
                // carries over through the saved PlayerPrefs.
                session.Restart();
                SingletonPrefab<AchievementCounterManager>.Instance.OnKillingEnemies(60);
                Assert.Equal(new[] { "ACHIEVEMENT_TEST3_ID 100", "ACHIEVEMENT_TEST4_ID 11" }, Reports());
            }
        }

        [Fact]
        public void J34_FormatTimeShowsWholeMinutesAndSeconds()
        {
            // 125.7 seconds is 2 minutes and 5 seconds; the 0.7 is dropped, not rounded up.
            Assert.Equal("02:05", Utils.FormatTime(125.7f));
        }

        /// <summary>
        /// Only the first run of digits counts, so "lvl12a3" gives 12; text with no digits, or a
        /// run too large for int, gives 0.
        /// </summary>
        [Theory]
        [InlineData("lvl12a3", 12)]
        [InlineData("none", 0)]
        [InlineData("99999999999", 0)]
        public void ExtractNumberTakesTheFirstRunOfDigits(string text, int number)
        {
            Assert.Equal(number, Utils.ExtractNumber(text));
        }

        [Fact]
        public void ArrayHelpersCopyAndLeaveTheSourceAlone()
        {
            var source = new[] { 0, 1, 2, 3, 4, 5 };
            // Slice copies from the start index up to but not including the end, so equal ends
            // give nothing and a start past the end throws.
            Assert.Equal(new[] { 2, 3, 4 }, Utils.Slice(source, 2, 5));
            Assert.Empty(Utils.Slice(source, 3, 3));
            Assert.Throws<ArgumentOutOfRangeException>(() => Utils.Slice(source, 4, 2));
            // ExceptElement drops the item at the index, whether at either end or in the middle.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, source.ExceptElement(0));
            Assert.Equal(new[] { 0, 1, 3, 4, 5 }, source.ExceptElement(2));
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, source.ExceptElement(5));
            Assert.Equal(new[] { 0, 1, 9, 3, 4, 5 }, source.ReplaceElement(2, 9));
            // Every helper returned a new array, so the source array is unchanged.
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, source);
            // ReverseRange counts down from its first argument for the given number of items.
            Assert.Equal(new[] { 5, 4, 3 }, Utils.ReverseRange(5, 3));
            Assert.Empty(Utils.ReverseRange(5, 0));
        }

        /// <summary>
        /// Against the segment from the origin to (10, 0, 0), points beyond either end clamp to
        /// that end, and (4, 3) drops straight onto (4, 0).
        /// </summary>
        [Theory]
        [InlineData(-2f, 0f, 0f, 0f)]
        [InlineData(4f, 3f, 4f, 0f)]
        [InlineData(15f, 1f, 10f, 0f)]
        public void ClosestPointOnLineStaysOnTheSegment(float x, float y, float cx, float cy)
        {
            var point = Utils.ClosestPointOnLine(Vector3.zero, new Vector3(10f, 0f, 0f), new Vector3(x, y, 0f));
            Assert.Equal(cx, point.x, 4);
            Assert.Equal(cy, point.y, 4);
        }

        [Fact]
        public void Distance2DIgnoresHeight()
        {
            // Only x and z count: 3 and 4 give 5, although the heights differ by 107.
            Assert.Equal(5f, Utils.Distance2D(new Vector3(0f, 100f, 0f), new Vector3(3f, -7f, 4f)), 4);
        }

        /// <summary>
        /// Directions within 10 degrees of an axis are pushed out to 10 degrees from it, so 85
        /// becomes 80, 0 becomes -10 and -175 becomes -170, while 45 stays. The input has length 3,
        /// but a unit vector is expected.
        /// </summary>
        [Theory]
        [InlineData(45f, 45f)]
        [InlineData(85f, 80f)]
        [InlineData(95f, 100f)]
        [InlineData(0f, -10f)]
        [InlineData(178f, 170f)]
        [InlineData(-175f, -170f)]
        [InlineData(-92f, -100f)]
        public void ReflectVectorKeepsOffsetDegreesFromTheAxes(float degrees, float expected)
        {
            var rad = degrees * Mathf.Deg2Rad;
            var result = Utils.GetReflectVectorOffset(new Vector3(Mathf.Cos(rad) * 3f, Mathf.Sin(rad) * 3f, 0f), 10f);
            Assert.Equal(Mathf.Cos(expected * Mathf.Deg2Rad), result.x, 4);
            Assert.Equal(Mathf.Sin(expected * Mathf.Deg2Rad), result.y, 4);
        }

        [Fact]
        public void UnscaledTransformPointIgnoresScaleAndInverseUndoesIt()
        {
            using (new Session())
            {
                var t = new GameObject("Probe").transform;
                t.position = new Vector3(1f, 2f, 3f);
                t.rotation = Quaternion.Euler(0f, 90f, 0f);
                t.localScale = new Vector3(5f, 5f, 5f);
                var world = t.TransformPointUnscaled(new Vector3(1f, 0f, 0f));
                // Rotating (1, 0, 0) by 90 degrees about y gives (0, 0, -1), which added to the
                // position gives (1, 2, 2); the scale of 5 is not applied.
                Assert.True((world - new Vector3(1f, 2f, 2f)).magnitude < 1e-4f, world.ToString());
                var back = t.InverseTransformPointUnscaled(t.TransformPointUnscaled(new Vector3(-4f, 7f, 0.5f)));
                Assert.True((back - new Vector3(-4f, 7f, 0.5f)).magnitude < 1e-4f, back.ToString());
            }
        }

        /// <summary>
        /// The flags name the axes that keep the old position (1, 2, 3); with no flag, all of (7,
        /// 8, 9) is taken.
        /// </summary>
        [Theory]
        [InlineData((SupportTools.AxisIgnore)0, 7f, 8f, 9f)]
        [InlineData(SupportTools.AxisIgnore.IgnoreX, 1f, 8f, 9f)]
        [InlineData(SupportTools.AxisIgnore.IgnoreY | SupportTools.AxisIgnore.IgnoreZ, 7f, 2f, 3f)]
        public void SetPositionKeepsTheIgnoredAxes(SupportTools.AxisIgnore ignore, float x, float y, float z)
        {
            using (new Session())
            {
                var go = new GameObject("Probe");
                go.transform.position = new Vector3(1f, 2f, 3f);
                SupportTools.SetPosition(go, new Vector3(7f, 8f, 9f), ignore);
                Assert.Equal(new Vector3(x, y, z), go.transform.position);
            }
        }

        [Fact]
        public void LocalizeGivesTheKeysTextInTheCurrentLanguage()
        {
            using (var session = new Session())
            {
                Assert.Equal("Choose a language", "Menu.ChooseLanguage".Localize());
                // Switching on the Russian toggle changes what the same key returns.
                session.Run("toggle Russian on");
                Assert.Equal("Выберите язык", "Menu.ChooseLanguage".Localize());
            }
        }

        [Fact]
        public void WeightedRandomizerPicksOnlyWeightedEntries()
        {
            var zeroSkipped = WeightedRandomizer.From(new Dictionary<string, int> { { "never", 0 }, { "a", 1 }, { "b", 3 } });
            var allOnOne = WeightedRandomizer.From(new Dictionary<string, int> { { "never", 0 }, { "always", 5 } });
            var picks = Enumerable.Range(0, 400).Select(i => zeroSkipped.TakeOne()).ToList();
            Assert.DoesNotContain("never", picks);
            Assert.Contains("a", picks);
            // Weights of 1 and 3 make "b" about three quarters of 400 draws, near 300, so the
            // range of 240 to 360 leaves room for chance.
            Assert.InRange(picks.Count(p => p == "b"), 240, 360);
            // An entry with zero weight is never picked, so the only weighted entry comes back
            // every time.
            Assert.All(Enumerable.Range(0, 100), i => Assert.Equal("always", allOnOne.TakeOne()));
        }
    }
}
