/*
 * Fills an armor item's detail panel and wires its buttons. Equipping or taking off first clears
 * every equipped item of the same inventory type, then updates the slot, refreshes the inventory
 * status, redraws this panel and switches back to the store window. For a locked item the panel
 * shows a buy section when its level condition is met, and the condition text otherwise. Buying
 * spends score, clears the slot's type, unlocks the item and equips it.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using UnityEngine.Events;

public class ItemInfoView_Armor : ItemInfoView
{
    #region UnlockPart

    [Space(10)]
    public GameObject unlockPart;
    public Button equipTakeOffButton;
    public Text[] equipTakeOffTexts;

    #endregion

    #region BuyPart

    [Space(10)]
    public GameObject lockPart;
    public Button buyButton;
    public Text[] buyButtonTexts;
    public Text priceValueText;

    #endregion

    #region Stats

    [Header("Armor stats field")]
    
    public Text weightTitleText;
    public Text weightText;

    [Space(5)]
    public Text absorbProcentTitleText;
    public Text absorbProcentText;

    #endregion


    public override void UpdateView(BaseItem baseItem, SlotInventory slotInventory)
    {
        base.UpdateView(baseItem, slotInventory);

        UpdateViewItemStats(baseItem);


        #region Equip TakeOff part

        for(int i =0; i<equipTakeOffTexts.Length;i++)
        {
            equipTakeOffTexts[i].text = !isEquiped ? LanguageManager.Instance.GetTextValue("Inventory.Equip") : LanguageManager.Instance.GetTextValue("Inventory.TakeOff");
        }

        // Listeners are cleared before adding because UpdateView runs again on each click and on
        // each panel open; without this, one click would fire several handlers.
        equipTakeOffButton.onClick.RemoveAllListeners();
        equipTakeOffButton.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayMenuClickSound();
                     InventoryManager.Instance.TakeOffAll(baseItem.inventoryType);

                // isEquiped holds the state from the render before this click, so it decides
                // whether to take off or equip.
                if (isEquiped)
                {
                    InventoryManager.Instance.TakeOff(baseItem);
                    slotInventory.CurrentItem = null;
                }
                else
                {
                    InventoryManager.Instance.Equip(baseItem);
                    slotInventory.CurrentItem = baseItem;
                }

                MenuManager.Instance.menuWindows.InventoryWindow.UpdateStatusView();

                // Redrawing recomputes isEquiped and rebinds both buttons with the new state.
                UpdateView(baseItem, slotInventory);

                MenuManager.Instance.menuWindows.InventoryItemInfoWindow.CloseWindow();
                MenuManager.Instance.menuWindows.InventoryStoreWindow.OpenWindow();
            });

        #endregion

        #region Buy Part

        for(int i=0; i<buyButtonTexts.Length;i++)
        {
            buyButtonTexts[i].text = LanguageManager.Instance.GetTextValue("Inventory.Buy");
        }

        buyButton.onClick.RemoveAllListeners();
        // Three states: locked and available shows the buy part, locked and unavailable shows only
        // the condition part, and unlocked shows only the equip part.
        if (baseItem.IsLocked())
        {
            unlockPart.SetActive(false);
            if (baseItem.AvaibleLevelCondition())
            {
                priceValueText.text = baseItem.priceUnlock + " $";
                buyButton.onClick.AddListener(() =>
                {
                    // Score is checked before it is claimed, so a failed purchase changes nothing
                    // and only shows the popup.
                    if (ScoreManager.HasScore(baseItem.priceUnlock))
                    {
                        ScoreManager.ClaimScore(baseItem.priceUnlock);
                        // The slot type is cleared before Equip so the bought item replaces what
                        // was worn instead of joining it.
                        InventoryManager.Instance.TakeOffAll(baseItem.inventoryType);
                        baseItem.Unlock();
                        InventoryManager.Instance.Equip(baseItem);

                        MenuManager.Instance.menuWindows.InventoryWindow.UpdateStatusView();

                        MenuManager.Instance.menuWindows.InventoryItemInfoWindow.CloseWindow();
                        MenuManager.Instance.menuWindows.InventoryStoreWindow.OpenWindow();
                    }
                    else
                    {
                        MenuManager.Instance.menuWindows.InfoPanelPopup.ShowPopup("Inventory.HaventMoney");
                    }
                });

                lockPart.SetActive(true);
                conditionPart.SetActive(false);
            }
            else
            {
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

        #endregion
    }

    public override void UpdateViewItemStats(BaseItem item)
    {
        absorbProcentTitleText.text = string.Format("{0}:", LanguageManager.Instance.GetTextValue("Inventory.Stats.Armor.AbsorbProcent"));
        absorbProcentText.text = item.absorbationProcentValue.ToString();

        // Weight
        weightTitleText.text = string.Format("{0}:", LanguageManager.Instance.GetTextValue("Inventory.Stats.Armor.Weight"));
        weightText.text = item.weight.ToString();
    }
}
