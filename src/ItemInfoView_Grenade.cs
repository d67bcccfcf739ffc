/*
 * Builds the info panel for a grenade item. UpdateView fills the stat rows, labels the equip
 * button and binds the click handlers. It then shows one of three panels by lock state: an
 * unlocked grenade gets the buy-one and buy-max panel, a locked one whose level condition is met
 * gets the unlock panel, and any other locked one gets the condition panel. The equip, unlock and
 * buy handlers each end by calling UpdateView again, so labels, counts and prices are rebuilt from
 * the new state after each click.
 */
using CyneVik;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoView_Grenade : ItemInfoView
{
    [Space(10)] public GameObject unlockPart;
    public Button equipTakeOffButton;
    public Text[] equipTakeOffTexts;
    public Button buyOneButton;
    public Text[] buyOneButtonTexts;
    public Text priceOneValueText;
    public Button buyMaxButton;
    public Text[] buyMaxButtonTexts;
    public Text priceMaxValueText;

    [Space(10)] public GameObject lockPart;
    public Button unlockButton;
    public Text[] unlockTexts;
    public Text priceUnlockValueText;

    [Header("Grenade stats field")] public Text countBoughtTitleText;
    public Text countBoughtText;

    [Space(5)] public Text maxTotalTitleText;
    public Text maxTotalText;

    [Space(5)] public Text damageTitleText;
    public Text damageText;

    [Space(5)] public Text weightTitleText;
    public Text weightText;

    public override void UpdateView(BaseItem baseItem, SlotInventory slotInventory)
    {
        base.UpdateView(baseItem, slotInventory);

        UpdateViewItemStats(baseItem);

        // The label is Equip or TakeOff depending on isEquiped as it stands at this refresh, and
        // every text in the array gets the same string.
        for (int i = 0; i < equipTakeOffTexts.Length; i++)
        {
            equipTakeOffTexts[i].text = !isEquiped
                ? LanguageManager.Instance.GetTextValue("Inventory.Equip")
                : LanguageManager.Instance.GetTextValue("Inventory.TakeOff");
        }

        // Listeners must be cleared first because the handlers call UpdateView again after each
        // click. Without this, each refresh would add one more handler and a single click would
        // run several of them.
        equipTakeOffButton.onClick.RemoveAllListeners();
        equipTakeOffButton.onClick.AddListener(() =>
        {
            SoundManager.Instance.PlayMenuClickSound();
            // This runs before both branches, so equipping first takes off whatever is worn for
            // this inventory type. The slot's CurrentItem is then set to this item or cleared.
            SingletonPrefab<InventoryManager>.Instance.TakeOffAll(baseItem.inventoryType);
            // isEquiped is read when the click happens, so it reflects the state from the last
            // UpdateView, which this handler calls again at its end.
            if (isEquiped)
            {
                SingletonPrefab<InventoryManager>.Instance.TakeOff(baseItem);
                slotInventory.CurrentItem = null;
            }
            else
            {
                SingletonPrefab<InventoryManager>.Instance.Equip(baseItem);
                slotInventory.CurrentItem = baseItem;
            }

            MenuManager.Instance.menuWindows.InventoryWindow.UpdateStatusView();
            UpdateView(baseItem, slotInventory);
        });

        // Locked items whose level condition is met show lockPart with the unlock price. Other
        // locked items show only conditionPart, and unlocked items show the buy panel.
        if (baseItem.IsLocked())
        {
            unlockPart.SetActive(false);
            if (baseItem.AvaibleLevelCondition())
            {
                priceUnlockValueText.text = baseItem.priceUnlock + " $";
                for (int i = 0; i < unlockTexts.Length; i++)
                {
                    unlockTexts[i].text = LanguageManager.Instance.GetTextValue("Inventory.Unlock");
                }

                unlockButton.onClick.RemoveAllListeners();
                unlockButton.onClick.AddListener(() =>
                {
                    // With too little score nothing changes except a click sound and the
                    // missing-money popup. In both branches the panel is rebuilt afterwards.
                    if (ScoreManager.HasScore(baseItem.priceUnlock))
                    {
                        // Money is taken before unlocking, and the item is equipped straight away
                        // in the same click, in place of the grenade type equipped before.
                        ScoreManager.ClaimScore(baseItem.priceUnlock);
                        SingletonPrefab<InventoryManager>.Instance.TakeOffAll(baseItem.inventoryType);
                        baseItem.Unlock();
                        SingletonPrefab<InventoryManager>.Instance.Equip(baseItem);
                        slotInventory.CurrentItem = baseItem;
                        MenuManager.Instance.menuWindows.InventoryWindow.UpdateStatusView();
                    }
                    else
                    {
                        SoundManager.Instance.PlayMenuClickSound();
                        MenuManager.Instance.menuWindows.InfoPanelPopup.ShowPopup("Inventory.HaventMoney");
                    }

                    UpdateView(baseItem, slotInventory);
                });
                lockPart.SetActive(true);
                conditionPart.SetActive(false);
            }
            else
            {
                unlockPart.SetActive(false);
                lockPart.SetActive(false);
                conditionPart.SetActive(true);
            }
        }
        else
        {
            unlockPart.SetActive(true);
            conditionPart.SetActive(false);
            lockPart.SetActive(false);

            // This is how many more of this grenade type can still be bought. It is computed once
            // per refresh and captured by both buy handlers; for example, a cap of 10 with 7
            // bought gives 3.
            int totalLeft = InventoryManager.MAX_GREANDE_EACH_TYPE - SingletonPrefab<InventoryManager>.Instance.GetBoughtGrenadeBy(baseItem.inGameItemType);

            for (int i = 0; i < buyOneButtonTexts.Length; i++)
            {
                buyOneButtonTexts[i].text = LanguageManager.Instance.GetTextValue("Inventory.BuyOne");
            }

            priceOneValueText.text = baseItem.priceForOne + " $";
            buyOneButton.onClick.RemoveAllListeners();
            buyOneButton.onClick.AddListener(() =>
            {
                bool canBuy = ScoreManager.HasScore(baseItem.priceForOne);

                if (canBuy)
                {
                    // Having enough money but nothing left to buy does nothing in this handler,
                    // not even a sound, before the refresh below.
                    if (totalLeft > 0)
                    {
                        SoundManager.Instance.PlayBuySound();
                        ScoreManager.ClaimScore(baseItem.priceForOne);
                        // The buy-one path passes a count of 1, while the buy-max handler below
                        // passes totalLeft.
                        SingletonPrefab<InventoryManager>.Instance.SetBoughtGrenadeBy(baseItem.inGameItemType, 1);
                        MenuManager.Instance.menuWindows.InventoryWindow.UpdateStatusView();
                    }
                }
                else
                {
                    SoundManager.Instance.PlayMenuClickSound();
                    MenuManager.Instance.menuWindows.InfoPanelPopup.ShowPopup("Inventory.HaventMoney");
                }

                UpdateView(baseItem, slotInventory);
            });

            for (int i = 0; i < buyMaxButtonTexts.Length; i++)
            {
                buyMaxButtonTexts[i].text = LanguageManager.Instance.GetTextValue("Inventory.BuyMax");
            }

            // This is the cost of filling up to the cap, fixed at refresh time. With priceForOne
            // 50 and totalLeft 3 the label reads 150 $, and when totalLeft is 0 the price is 0.
            int price = baseItem.priceForOne * totalLeft;
            priceMaxValueText.text = price + " $";
            buyMaxButton.onClick.RemoveAllListeners();
            buyMaxButton.onClick.AddListener(() =>
            {
                bool canBuy = ScoreManager.HasScore(price);

                // Both conditions must hold. If either fails, including when nothing is left to
                // buy, the click sound and missing-money popup are shown.
                if (canBuy && totalLeft > 0)
                {
                    SoundManager.Instance.PlayBuySound();
                    ScoreManager.ClaimScore(price);
                    SingletonPrefab<InventoryManager>.Instance.SetBoughtGrenadeBy(baseItem.inGameItemType,
                        totalLeft);
                    MenuManager.Instance.menuWindows.InventoryWindow.UpdateStatusView();
                }
                else
                {
                    SoundManager.Instance.PlayMenuClickSound();
                    MenuManager.Instance.menuWindows.InfoPanelPopup.ShowPopup("Inventory.HaventMoney");
                }

                UpdateView(baseItem, slotInventory);
            });
        }
    }

    /// <summary>
    /// The count row reads the bought count from InventoryManager for the item's in-game type, and
    /// the max row shows the shared per-type cap. These two rows change with purchases, while
    /// damage and weight come from the item itself.
    /// </summary>
    public override void UpdateViewItemStats(BaseItem item)
    {
        countBoughtTitleText.text =
            string.Format("{0}:", LanguageManager.Instance.GetTextValue("Inventory.Stats.Grenade.Buying"));
        countBoughtText.text = SingletonPrefab<InventoryManager>.Instance.GetBoughtGrenadeBy(item.inGameItemType)
            .ToString();
        maxTotalTitleText.text =
            string.Format("{0}:", LanguageManager.Instance.GetTextValue("Inventory.Stats.Grenade.MaxTotal"));
        maxTotalText.text = InventoryManager.MAX_GREANDE_EACH_TYPE.ToString();
        weightTitleText.text =
            string.Format("{0}:", LanguageManager.Instance.GetTextValue("Inventory.Stats.Grenade.Weight"));
        weightText.text = item.weight.ToString();
        damageTitleText.text = string.Format("{0}:", LanguageManager.Instance.GetTextValue("Inventory.Stats.Damage"));
        damageText.text = item.damage.ToString();
    }
}
