/*
 * Builds the info panel for a gun item. UpdateView fills the weapon stat rows, labels and binds
 * the equip/take-off button, and shows the equip panel, a buy panel or a condition panel depending
 * on lock state. Equipping or buying swaps this item into the slot in place of whatever the slot
 * held. The panel then closes this window and opens the store window instead of redrawing itself.
 */
using CyneVik;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoView_Gun : ItemInfoView
{
    #region CLIENT

    [Space(10)] public GameObject unlockPart;
    public Button equipTakeOffButton;
    public Text[] equipTakeOffTexts;

    #endregion

    [Space(10)] public GameObject lockPart;
    public Button buyButton;
    public Text[] buyButtonTexts;
    public Text priceValueText;

    [Header("Weapon stats field")] [Space(5)] public Text fireRateTitleText;
    public Text fireRateText;

    [Space(5)] public Text totalAmmoTitleText;
    public Text totalAmmoText;

    [Space(5)] public Text ammoChamberTitleText;
    public Text ammoChamberText;

    [Space(5)] public Text damageTitleText;
    public Text damageText;

    [Space(5)] public Text weightTitleText;
    public Text weightText;

    #region CLIENT

    /// <summary>
    /// Listeners are removed before being added because this can run many times on the same panel.
    /// Each button therefore keeps a single handler.
    /// </summary>
    public override void UpdateView(BaseItem baseItem, SlotInventory slotInventory)
    {
        base.UpdateView(baseItem, slotInventory);

        UpdateViewItemStats(baseItem);

        for (int i = 0; i < equipTakeOffTexts.Length; i++)
        {
            equipTakeOffTexts[i].text = !isEquiped
                ? LanguageManager.Instance.GetTextValue("Inventory.Equip")
                : LanguageManager.Instance.GetTextValue("Inventory.TakeOff");
        }

        equipTakeOffButton.onClick.RemoveAllListeners();
        equipTakeOffButton.onClick.AddListener(() =>
        {
            SoundManager.Instance.PlayMenuClickSound();
            // Taking off clears the slot. Equipping first takes off whatever the slot's
            // CurrentItem holds, so the slot tracks one gun at a time.
            if (isEquiped)
            {
                SingletonPrefab<InventoryManager>.Instance.TakeOff(baseItem);
                slotInventory.CurrentItem = null;
            }
            else
            {
                if (slotInventory.CurrentItem != null)
                {
                    SingletonPrefab<InventoryManager>.Instance.TakeOff(slotInventory.CurrentItem);
                    slotInventory.CurrentItem = null;
                }

                SingletonPrefab<InventoryManager>.Instance.Equip(baseItem);
                slotInventory.CurrentItem = baseItem;
            }

            // This handler ends by leaving the info window rather than calling UpdateView again.
            // The next time this panel is opened, it is rebuilt from scratch.
            MenuManager.Instance.menuWindows.InventoryWindow.UpdateStatusView();
            MenuManager.Instance.menuWindows.InventoryItemInfoWindow.CloseWindow();
            MenuManager.Instance.menuWindows.InventoryStoreWindow.OpenWindow();
        });
        if (baseItem.IsLocked())
        {
            unlockPart.SetActive(false);
            if (baseItem.AvaibleLevelCondition())
            {
                // Here the buy button unlocks the gun for priceUnlock and equips it in the same
                // click.
                priceValueText.text = string.Format("{0} $", baseItem.priceUnlock);
                foreach (var text in buyButtonTexts)
                {
                    text.text = LanguageManager.Instance.GetTextValue("Inventory.Buy");
                }

                buyButton.onClick.RemoveAllListeners();
                buyButton.onClick.AddListener(() =>
                {
                    if (ScoreManager.HasScore(baseItem.priceUnlock))
                    {
                        // Score is claimed and the item is unlocked before the slot swap, so Equip
                        // is called on an already unlocked item.
                        ScoreManager.ClaimScore(baseItem.priceUnlock);
                        baseItem.Unlock();

                        if (slotInventory.CurrentItem != null)
                        {
                            SingletonPrefab<InventoryManager>.Instance.TakeOff(slotInventory.CurrentItem);
                            slotInventory.CurrentItem = null;
                        }

                        SingletonPrefab<InventoryManager>.Instance.Equip(baseItem);
                        slotInventory.CurrentItem = baseItem;

                        MenuManager.Instance.menuWindows.InventoryWindow.UpdateStatusView();
                        MenuManager.Instance.menuWindows.InventoryItemInfoWindow.CloseWindow();
                        MenuManager.Instance.menuWindows.InventoryStoreWindow.OpenWindow();
                    }
                    else
                    {
                        // Without enough score the info window stays open, and only the sound and
                        // popup appear.
                        SoundManager.Instance.PlayMenuClickSound();
                        MenuManager.Instance.menuWindows.InfoPanelPopup.ShowPopup("Inventory.HaventMoney");
                    }
                });
                lockPart.SetActive(true);
                conditionPart.SetActive(false);
            }
            else
            {
                // A locked gun whose level condition is not met shows only the condition panel;
                // unlockPart was already hidden above.
                lockPart.SetActive(false);
                conditionPart.SetActive(true);
            }
        }
        else
        {
            unlockPart.SetActive(true);
            conditionPart.SetActive(false);
            lockPart.SetActive(false);
        }
    }

    #endregion

    /// <summary>
    /// Each stat value comes from a field of the item itself, and each title is a localised key
    /// followed by a colon.
    /// </summary>
    public override void UpdateViewItemStats(BaseItem item)
    {
        fireRateTitleText.text =
            string.Format("{0}:", LanguageManager.Instance.GetTextValue("Inventory.Stats.Weapon.FireRate"));
        fireRateText.text = item.fireRate.ToString();
        totalAmmoTitleText.text =
            string.Format("{0}:", LanguageManager.Instance.GetTextValue("Inventory.Stats.Weapon.MaximumAmmo"));
        totalAmmoText.text = item.maximumAmmo.ToString();
        ammoChamberTitleText.text =
            string.Format("{0}:", LanguageManager.Instance.GetTextValue("Inventory.Stats.Weapon.AmmoInChamber"));
        ammoChamberText.text = item.ammoInChamber.ToString();
        weightTitleText.text =
            string.Format("{0}:", LanguageManager.Instance.GetTextValue("Inventory.Stats.Weapon.Weight"));
        weightText.text = item.weight.ToString();
        damageTitleText.text = string.Format("{0}:", LanguageManager.Instance.GetTextValue("Inventory.Stats.Damage"));
        damageText.text = item.damage.ToString();
    }
}
