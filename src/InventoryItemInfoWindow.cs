/*
 * Shows details for one inventory item by switching on exactly one of three panels: grenade, armor
 * or gun. It remembers the slot it was opened from. Back then reopens the store window on that
 * slot's store container.
 */
using UnityEngine;

public class InventoryItemInfoWindow : WindowPopup
{
    public ItemInfoView_Gun gunInfoPanel;
    public ItemInfoView_Armor armorInfoPanel;
    public ItemInfoView_Grenade greandeInfoPanel;
    private BaseItem baseItem;
    private SlotInventory slotInventory;

    public void OpenWindow(BaseItem baseItem, SlotInventory slotInventory)
    {
        this.baseItem = baseItem;
        this.slotInventory = slotInventory;

        // The grenade check runs first, so an item that passes both checks gets the grenade panel.
        // Anything that is neither grenade nor armor falls to the gun panel.
        if(baseItem.IsGrenadeInventory())
        {
            gunInfoPanel.gameObject.SetActive(false);
            armorInfoPanel.gameObject.SetActive(false);
            greandeInfoPanel.gameObject.SetActive(true);
            greandeInfoPanel.UpdateView(baseItem, slotInventory);
        }
        else if (baseItem.IsArmorInventory())
        {
            gunInfoPanel.gameObject.SetActive(false);
            armorInfoPanel.gameObject.SetActive(true);
            greandeInfoPanel.gameObject.SetActive(false);
            armorInfoPanel.UpdateView(baseItem, slotInventory);
        }
        else
        {
            gunInfoPanel.gameObject.SetActive(true);
            armorInfoPanel.gameObject.SetActive(false);
            greandeInfoPanel.gameObject.SetActive(false);
            gunInfoPanel.UpdateView(baseItem, slotInventory);
        }

        // The chosen panel is filled in before the window itself opens.
        base.OpenWindow();
    }

    public void Button_Back()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        CloseWindow();
        // slotInventory is set only in OpenWindow, so this needs the window to have been opened
        // through OpenWindow(BaseItem, SlotInventory) first.
        Singleton<MenuManager>.Instance.menuWindows.InventoryStoreWindow.OpenWindow(slotInventory.storeContainer);
    }
}
