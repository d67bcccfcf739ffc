/*
 * Drives the inventory screens through scripted steps and checks what they show and store: slot
 * icons, player stats and highlights, store rows with price, condition, lock and selection, the
 * item info panels, buying, equipping and grenade counts. Each test works in the disposable
 * session that Inventory returns, feeds steps in order to session.Run, and reads the results
 * through the static Session helpers, InventoryManager.Instance, ScoreManager, PlayerPrefs and
 * UnityHost.Memory. J7 also restarts the session to check that equips are still there on the next
 * start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Session;

namespace Game.Tests
{
    public class InventoryTests
    {
        [Fact]
        public void J5_InventoryShowsEquipmentStatsAndHighlightsAffordableNewItems()
        {
            using (var session = Inventory("key W"))
            {
                Assert.True(Active("Slot_Knife/image") && Active("Slot_Pistol/image") && Active("Slot_Main/placeholderSlot"));
                // Starting stats are 100 health, no armor and an equipment weight of 3; J7 shows
                // that taking off the knife, whose weight is 1, brings this down to 2.
                Assert.Equal(("100", "0", "3"), (Text("hpPlayerText"), Text("armorPlayerText"), Text("weightEquipsText")));
                // Main and Armor_Body start highlighted while Knife and Grenade don't; the steps
                // below show that opening a slot's store clears only that slot's highlight.
                Assert.True(Active("Slot_Main/highlightObj") && Active("Slot_Armor_Body/highlightObj"));
                Assert.False(Active("Slot_Knife/highlightObj") || Active("Slot_Grenade/highlightObj"));

                session.Run("press Slot_Main");
                Assert.True(IsOpen(Find<InventoryStoreWindow>()));
                // Pressing a slot opens the store window with only that slot's row list active.
                Assert.True(Active("Store_Main"));
                Assert.False(Active("Store_Knife") || Active("Store_Armor_Body"));

                session.Run("click InventoryStoreWindow.Button_Back");
                // Opening the Main store once is enough to drop its highlight; Armor_Body was
                // never opened, so it keeps its own.
                Assert.False(Active("Slot_Main/highlightObj"));
                Assert.True(Active("Slot_Armor_Body/highlightObj"));

                session.Run("click InventoryWindow.Button_Back");
                // Backing out of the inventory lands on level selection.
                Assert.Equal(MenuState.SelectLevel, Find<MenuManager>().menuState);
                Assert.True(IsOpen(Find<SelectLevelWindow>()));
            }
        }

        [Fact]
        public void J6_StoreRowsShowPriceConditionLockAndSelectionAndOpenTheItemsPanel()
        {
            using (var session = Inventory())
            {
                session.Run("press Slot_Main");
                // The rows are the children of Store_Main in order, so index 0 and 1 are the first
                // two items of that category.
                var rows = Get("Store_Main").transform;
                var shotgun = rows.GetChild(0).GetComponent<SlotShop>();
                var mp5 = rows.GetChild(1).GetComponent<SlotShop>();
                // The first row shows a price and the second a completed-levels condition instead;
                // both are locked and the first isn't selected, since nothing in Main is owned
                // yet.
                Assert.Equal(("400 $", "Complete levels: 1"), (shotgun.priceConditionText.text, mp5.priceConditionText.text));
                Assert.True(shotgun.lockPart.activeSelf && mp5.lockPart.activeSelf && !shotgun.selectedPart.activeSelf);

                session.Run("click InventoryStoreWindow.Button_Back", "press Slot_Knife");
                var knife = Get<SlotShop>("Store_Knife/SlotShop(Clone)");
                // The knife row is selected and unlocked, which matches the knife image J5 finds
                // in Slot_Knife.
                Assert.True(knife.selectedPart.activeSelf && !knife.lockPart.activeSelf);

                session.Run("press Store_Knife/SlotShop(Clone)/showItemInfoButton");
                Assert.True(IsOpen(Find<InventoryItemInfoWindow>()));
                Assert.True(Active("GunInfo") && !Active("ArmorInfo") && !Active("GrenadeInfo"));
                // Only the gun panel shows for a knife; its button reads Take off because the
                // knife is already equipped, and J7 presses it to drop the weight from 3 to 2.
                Assert.Equal(("35", "0.5", "1", "Take off"), (Text("GunInfo/damageText"), Text("GunInfo/fireRateText"), Text("GunInfo/weightText"), Text("GunInfo/equipTakeOffTexts0")));

                session.Run("click InventoryItemInfoWindow.Button_Back", "click InventoryStoreWindow.Button_Back",
                    "press Slot_Armor_Body", "press Store_Armor_Body/SlotShop(Clone)/showItemInfoButton");
                Assert.True(Active("ArmorInfo") && !Active("GunInfo") && !Active("GrenadeInfo"));
                Assert.Equal(("15", "5", "500 $"), (Text("ArmorInfo/absorbProcentText"), Text("ArmorInfo/weightText"), Text("ArmorInfo/priceValueText")));

                session.Run("click InventoryItemInfoWindow.Button_Back");
                // Leaving item info returns to the store with the category it came from still
                // shown.
                Assert.True(IsOpen(Find<InventoryStoreWindow>()) && Active("Store_Armor_Body"));
            }
        }

        [Fact]
        public void J7_EquipAndTakeOffOnePerTypeAreSavedAndComeBackOnTheNextStart()
        {
            using (var session = Inventory())
            {
                // Both body armors are marked unlocked in prefs before any press, so this session,
                // which has no "key W" step, can equip them without buying.
                PlayerPrefsX.SetBool("Lock_armor_body_t1", false);
                PlayerPrefsX.SetBool("Lock_armor_body_t2", false);
                session.Run("press Slot_Knife", "press Store_Knife/SlotShop(Clone)/showItemInfoButton", "press GunInfo/equipTakeOffButton");
                Assert.Equal("2", Text("weightEquipsText"));

                session.Run("click InventoryStoreWindow.Button_Back", "press Slot_Armor_Body");
                session.Run("press Store_Armor_Body/SlotShop(Clone)#0/showItemInfoButton", "press ArmorInfo/equipTakeOffButton",
                    "press Store_Armor_Body/SlotShop(Clone)#1/showItemInfoButton", "press ArmorInfo/equipTakeOffButton");
                // Armor 25 and weight 10 after equipping t1 and then t2: only one armor per type
                // stays on, so t2 replaced t1, and 10 is the 2 left after the knife plus t2's
                // weight of 8.
                Assert.Equal(("25", "10"), (Text("armorPlayerText"), Text("weightEquipsText")));

                // After a restart the test walks back through the menus and expects the same
                // equips, slot icons and stats as before.
                session.Restart();
                session.Run("press Button_Play", "click MainMenuWindow.Button_Campagin", "click SelectLevelWindow.Button_Inventory");
                Assert.Equal(new[] { "m1911", "armor_body_t2" }, InventoryManager.Instance.playerEquips.Select(i => i.id));
                Assert.True(Active("Slot_Knife/placeholderSlot") && Active("Slot_Armor_Body/image"));
                Assert.Equal(("25", "10"), (Text("armorPlayerText"), Text("weightEquipsText")));
            }
        }

        [Fact]
        public void J8_BuyingTakesCoinsUnlocksAndEquipsElseShowsWhyNot()
        {
            using (var session = Inventory())
            {
                // Without the "key W" step the shotgun's 400 $ from J6 can't be paid, so the
                // popup's Show trigger is set and the info window stays open.
                session.Run("press Slot_Main", "press Store_Main/SlotShop(Clone)/showItemInfoButton", "press GunInfo/buyButton");
                Assert.Equal("Not enough money", Text("InfoPanelPopup/descriptionText"));
                Assert.True(Get<Animator>("InfoPanelPopup/anim").IsTriggerSet("Show"));
                Assert.True(IsOpen(Find<InventoryItemInfoWindow>()));

                session.Run("key W", "press GunInfo/buyButton");
                var shotgun = InventoryManager.Instance.GetBaseItem(InGameItemType.Shotgun);
                // After "key W" the 400 $ purchase leaves 9600, so the score stood at 10000; the
                // shotgun is unlocked and equipped at once and the store window is shown again.
                Assert.Equal(9600, ScoreManager.GetScore());
                Assert.False(shotgun.IsLocked());
                Assert.True(InventoryManager.Instance.IsEquip(shotgun));
                // These strings follow UnityHost.Remember's "kind: detail" form, and
                // Social.ReportProgress writes progress 20 with the invariant culture as "20".
                Assert.True(Remembered("sound: Buy") && Remembered("social: ReportProgress ACHIEVEMENT_TEST10_ID 20"));
                Assert.True(IsOpen(Find<InventoryStoreWindow>()));

                session.Run("press Store_Main/SlotShop(Clone)#1/showItemInfoButton");
                // The second Main row is gated by completed missions: only its condition part
                // shows, and the buy press is refused, which Run reports in the text it returns.
                Assert.True(Active("GunInfo/conditionPart") && !Active("GunInfo/lockPart") && !Active("GunInfo/unlockPart"));
                Assert.Equal("Available after mission 1", Text("GunInfo/descriptionCondText"));
                Assert.Contains("buyButton is not active", session.Run("press GunInfo/buyButton"));
            }
        }

        [Fact]
        public void J9_GrenadesBuyOneThenBuyUpToTheLimitOfNineAndAnUnlockedTypeReplacesTheEquippedOne()
        {
            using (var session = Inventory("key W"))
            {
                // Sets the completed-level count to 1 before the grenade store opens; the last
                // steps rely on it to unlock the second grenade type.
                PlayerPrefs.SetInt(Vars.COMPLETE_LEVEL_CAMPAGIN, 1);
                session.Run("press Slot_Grenade", "press Store_Grenade/SlotShop(Clone)/showItemInfoButton",
                    "press GrenadeInfo/equipTakeOffButton", "press GrenadeInfo/buyOneButton");
                // One grenade costs 50, so 10000 becomes 9950 and the count goes to 2; reaching
                // the limit of 9 takes 7 more, and 7 × 50 = 350 $.
                Assert.Equal((9950, "2", "350 $"), (ScoreManager.GetScore(), Text("GrenadeInfo/countBoughtText"), Text("GrenadeInfo/priceMaxValueText")));

                session.Run("press GrenadeInfo/buyMaxButton");
                // Buy max takes exactly that 350, leaving 9600, and the max price drops to 0 $ at
                // the limit; there are two Buy sounds, one per purchase, and none for equipping.
                Assert.Equal((9600, "9", "0 $"), (ScoreManager.GetScore(), Text("GrenadeInfo/countBoughtText"), Text("GrenadeInfo/priceMaxValueText")));
                Assert.Equal(2, UnityHost.Memory.Count(e => e == "sound: Buy"));

                session.Run("click InventoryItemInfoWindow.Button_Back", "click InventoryStoreWindow.Button_Back");
                // The bought count is shown on the grenade slot's counter once back in the
                // inventory.
                Assert.Equal("9", Text("Slot_Grenade/counterGrenadeText"));

                session.Run("press Slot_Grenade", "press Store_Grenade/SlotShop(Clone)#1/showItemInfoButton", "press GrenadeInfo/unlockButton");
                // Unlocking the second type leaves grenade_smoke as the only equipped grenade, so
                // it replaced the first one.
                Assert.Equal(new[] { "grenade_smoke" }, InventoryManager.Instance.playerEquips.Where(i => i.inventoryType == InventoryType.Grenade).Select(i => i.id));
            }
        }
    }
}
