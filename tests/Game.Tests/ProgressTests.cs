/*
 * Checks how saved progress is read back and kept in range: level unlocking and selection per game
 * mode, grenade counts, equipment, item highlighting, the start language, level descriptions and
 * the return from a level to the main menu. Each test works inside a Session opened in a using
 * block. Tests that must see a saved value at start-up write it to PlayerPrefs first and then call
 * session.Restart. Later steps are driven by short text commands passed to Run, such as "press",
 * "click", "set" and "wait", and the results are read back through the static Session helpers
 * Text, Get, Find, Active and IsOpen.
 */
using System.Globalization;
using System.Linq;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Session;

namespace Game.Tests
{
    public class ProgressTests
    {
        /// <summary>
        /// The rows show that campaign level 0 counts as unlocked without any flag, that level 3 is
        /// locked unless its unlockedAlways flag is set, and that level 0 reads as unlocked in
        /// Survival.
        /// </summary>
        [Theory]
        [InlineData(GameType.Campagin, 0, false, true)]
        [InlineData(GameType.Campagin, 3, false, false)]
        [InlineData(GameType.Campagin, 3, true, true)]
        [InlineData(GameType.Survival, 0, false, true)]
        public void LevelIsUnlockedWhenFirstAlwaysUnlockedOrOutsideTheCampaign(GameType mode, int level, bool always, bool unlocked)
        {
            using (new Session())
            {
                var levels = LevelManager.Instance;
                // Every flag is cleared first so that only the flag from the current row can
                // unlock the level.
                levels.levelStore.campaginList.ForEach(l => l.unlockedAlways = false);
                levels.levelStore.campaginList[level].unlockedAlways = always;
                // UnlockLevel runs while the mode is Survival, and the mode is switched only
                // afterwards. In the row (Campagin, 3, false, false) this unlock therefore must
                // not make campaign level 3 report as unlocked.
                LevelManager.GameType = GameType.Survival;
                levels.UnlockLevel(level);
                LevelManager.GameType = mode;
                Assert.Equal(unlocked, levels.IsUnlockedLevel(level));
            }
        }

        /// <summary>
        /// Selection is clamped to the mode's level list. A choice of -3 gives 0 with 1 next, a
        /// choice of 4 gives 4 with 5 next, and a choice of 99 gives 7 with next also 7, so next
        /// never passes the last index. A stale saved 50 is clamped to 7 in the same way, and in
        /// Survival a choice of 2 gives 0 for both.
        /// </summary>
        [Theory]
        [InlineData(GameType.Campagin, false, -3, 0, 1)]
        [InlineData(GameType.Campagin, false, 4, 4, 5)]
        [InlineData(GameType.Campagin, false, 99, 7, 7)]
        [InlineData(GameType.Campagin, true, 50, 7, 7)]
        [InlineData(GameType.Survival, false, 2, 0, 0)]
        public void SelectedAndNextLevelStayInTheModesList(GameType mode, bool savedStale, int choice, int selected, int next)
        {
            using (new Session())
            {
                var levels = LevelManager.Instance;
                LevelManager.GameType = mode;
                // The stale case writes the key directly, so the clamp must happen on read. The
                // key joins the constant with the mode's enum name, giving each mode its own saved
                // selection.
                if (savedStale) PlayerPrefs.SetInt(Vars.SELECTED_LEVEL + mode, choice);
                else levels.SelectedLevel = choice;
                Assert.Equal((selected, next), (levels.SelectedLevel, levels.NextLevel));
            }
        }

        /// <summary>
        /// SetBoughtGrenadeBy adds to the stored count, and reads are clamped to 0..9. No save
        /// reads as 1 and a saved 15 reads as 9. A saved -4 reads as 0, 4 + 2 gives 6, 8 + 3 = 11
        /// is capped at 9, and 1 - 2 = -1 is raised to 0.
        /// </summary>
        [Theory]
        [InlineData(null, 0, 1)]
        [InlineData(15, 0, 9)]
        [InlineData(-4, 0, 0)]
        [InlineData(4, 2, 6)]
        [InlineData(8, 3, 9)]
        [InlineData(1, -2, 0)]
        public void GrenadeCountDefaultsToOneAndStaysWithinZeroToNine(int? saved, int bought, int count)
        {
            using (new Session())
            {
                if (saved != null) PlayerPrefs.SetInt(InventoryManager.GRENADE_BY_TYPE + InGameItemType.GrenadeSmoke, saved.Value);
                InventoryManager.Instance.SetBoughtGrenadeBy(InGameItemType.GrenadeSmoke, bought);
                Assert.Equal(count, InventoryManager.Instance.GetBoughtGrenadeBy(InGameItemType.GrenadeSmoke));
            }
        }

        /// <summary>
        /// A saved -3 counts as 0, so nine grenades can be bought for "450 $" and coins end at
        /// 9550, which is 450 below the unchanged 10000 of the other row. A saved 12 counts as 9,
        /// so the maximum costs "0 $", nothing is spent, and the info popup's Show trigger fires
        /// instead.
        /// </summary>
        [Theory]
        [InlineData(-3, "450 $", 9550, false)]
        [InlineData(12, "0 $", 10000, true)]
        public void GrenadeBuyingFollowsTheClampedCountUpToNine(int saved, string maxPrice, int coins, bool popup)
        {
            using (var session = Inventory("key W"))
            {
                PlayerPrefs.SetInt(InventoryManager.GRENADE_BY_TYPE + InGameItemType.GrenadeExplosion, saved);
                session.Run("press Slot_Grenade", "press Store_Grenade/SlotShop(Clone)/showItemInfoButton");
                Assert.Equal(maxPrice, Text("GrenadeInfo/priceMaxValueText"));

                // Buying one grenade and then the maximum still stops at exactly 9 in both rows.
                session.Run("press GrenadeInfo/buyOneButton", "press GrenadeInfo/buyMaxButton");
                Assert.Equal(9, InventoryManager.Instance.GetBoughtGrenadeBy(InGameItemType.GrenadeExplosion));
                Assert.Equal(coins, ScoreManager.GetScore());
                Assert.Equal(popup, Get<Animator>("InfoPanelPopup/anim").IsTriggerSet("Show"));
            }
        }

        /// <summary>
        /// With no save the equipment is the start items knife and m1911. With an empty saved list
        /// only the newly equipped knife is present, and with a saved shotgun the knife is appended
        /// after it. In every row the knife appears only once.
        /// </summary>
        [Theory]
        [InlineData(null, "knife,m1911")]
        [InlineData("[]", "knife")]
        [InlineData("[{\"id\":\"shotgun\",\"inventoryType\":1}]", "shotgun,knife")]
        public void EquipmentComesFromTheSaveElseTheStartItemsAndHoldsAnItemOnce(string saved, string ids)
        {
            using (var session = new Session())
            {
                if (saved != null)
                {
                    PlayerPrefs.SetString(InventoryManager.PLAYER_EQUIP, saved);
                    // The restart makes the saved equipment be loaded at start-up, before the
                    // knife is equipped.
                    session.Restart();
                }
                InventoryManager.Instance.Equip(InventoryManager.Instance.GetBaseItem(InGameItemType.Knife));
                // Restarting again shows that the equipment list, including the knife, is read
                // back from the save.
                session.Restart();
                Assert.Equal(ids, string.Join(",", InventoryManager.Instance.playerEquips.Select(i => i.id)));
            }
        }

        /// <summary>
        /// MP5 is highlighted only when one campaign level is done, the coins reach the cut-off
        /// between 699 and 700, it is still locked and its highlight has not been switched off.
        /// </summary>
        [Theory]
        [InlineData(1000, 1, false, false, true)]
        [InlineData(700, 1, false, false, true)]
        [InlineData(699, 1, false, false, false)]
        [InlineData(1000, 0, false, false, false)]
        [InlineData(1000, 1, true, false, false)]
        [InlineData(1000, 1, false, true, false)]
        public void ItemHighlightsWhenReachedLockedAffordableAndNotPutOff(int coins, int levelsDone, bool bought, bool seen, bool highlighted)
        {
            using (new Session())
            {
                PlayerPrefs.SetInt(Vars.PLAYER_SCORE, coins);
                PlayerPrefs.SetInt(Vars.COMPLETE_LEVEL_CAMPAGIN, levelsDone);
                var mp5 = InventoryManager.Instance.GetBaseItem(InGameItemType.MP5);
                // Writing false under the item's locked key marks the MP5 as already bought.
                if (bought) PlayerPrefsX.SetBool(Vars.LOCKED_PREFIX_ITEM + mp5.id, false);
                if (seen) mp5.IsHighLight = false;
                Assert.Equal(highlighted, mp5.IsHighLight);
            }
        }

        /// <summary>
        /// A saved language code wins over the machine's UI culture. Without a save, ru-RU maps to
        /// "ru" and zh-CN keeps the full code "zh-CN", while de-DE falls back to "en". Exactly one
        /// toggle, named after the language, is on.
        /// </summary>
        [Theory]
        [InlineData("de-DE", null, "en", "English")]
        [InlineData("de-DE", "ru", "ru", "Russian")]
        [InlineData("ru-RU", null, "ru", "Russian")]
        [InlineData("zh-CN", null, "zh-CN", "Chinese")]
        [InlineData("ko-KR", "pt", "pt", "Portuguese")]
        public void StartLanguageIsTheSavedOrTheMachinesElseEnglish(string culture, string saved, string language, string toggle)
        {
            // CurrentUICulture is process-wide, so it is saved here and restored in finally to
            // keep the change away from other tests.
            var machine = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            try
            {
                using (var session = new Session())
                {
                    if (saved != null)
                    {
                        PlayerPrefs.SetString(Vars.SET_LANGUAGE_CODE, saved);
                        session.Restart();
                    }
                    Assert.Equal(language, PlayerPrefs.GetString(Vars.SET_LANGUAGE_CODE));
                    Assert.Equal(new[] { toggle }, Get("Languages").GetComponentsInChildren<Toggle>().Where(t => t.isOn).Select(t => t.name));
                }
            }
            finally
            {
                CultureInfo.CurrentUICulture = machine;
            }
        }

        /// <summary>
        /// After Russian is chosen, ChangeLang with the code "xx" leaves the Russian window title
        /// in place.
        /// </summary>
        [Fact]
        public void UnknownLanguageKeepsTheCurrentOne()
        {
            using (var session = new Session())
            {
                session.Run("toggle Russian on", "click LocalizationManager.ChangeLang xx");
                Assert.Equal("Выберите язык", Text("ChooseLanguageWindow/Title"));
            }
        }

        /// <summary>
        /// With the saved code "de" the campaign row keeps only "Mission: 1 \r\n" and the training
        /// row is empty. With "en" each description follows in double quotes.
        /// </summary>
        [Theory]
        [InlineData("de", "Mission: 1 \r\n", "")]
        [InlineData("en", "Mission: 1 \r\n\"Clean sweep\"", "\"Shooting range\"")]
        public void LevelRowsQuoteTheDescriptionOfTheSavedLanguageElseShowNone(string language, string campaign, string training)
        {
            using (var session = Menu())
            {
                PlayerPrefs.SetString(Vars.SET_LANGUAGE_CODE, language);
                session.Run("click MainMenuWindow.Button_Campagin");
                Assert.Equal(campaign, Text("LevelItemPrefab_Campagin(Clone)/levelDescription"));

                // Going back and re-entering SelectLevel after the switch to Tir makes the list be
                // built again for training levels.
                LevelManager.GameType = GameType.Tir;
                session.Run("click SelectLevelWindow.Button_Back", "click MenuManager.ChangeState SelectLevel");
                Assert.Equal(training, Text("LevelItemPrefab_Tir(Clone)/levelDescription"));
            }
        }

        /// <summary>
        /// With both social URLs null the SocialLinks panel stays hidden. The launch counter stays
        /// at 1, so going back from a level does not count as another app start.
        /// </summary>
        [Fact]
        public void ReturningFromALevelOpensTheMainMenuWithoutCountingALaunchAndHidesAnEmptySocialPanel()
        {
            using (var session = Level(GameType.Campagin, 0))
            {
                session.Run("set GameConstructor.vkURL null", "set GameConstructor.facebookURL null",
                    "click InGameWindow.Button_PauseGame", "click PauseWindow.Button_GoMenu", "wait 0.1");
                Assert.True(IsOpen(Find<MainMenuWindow>()));
                Assert.False(Active("SocialLinks"));
                Assert.Equal(1, PlayerPrefs.GetInt(SocialManager.COUNT_STARTING_APP));
            }
        }
    }
}
