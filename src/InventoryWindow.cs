/*
 * An inventory screen over a fixed array of slots. Each time it opens, it clears the slots and
 * refills them from InventoryManager's equipped items for each slot's type. It then refreshes
 * highlights, each slot's status view and the player stats panel, and only then opens the window.
 * SlotEquiped is the check that keeps two slots of the same type from showing the same item.
 */
using UnityEngine;

public class InventoryWindow : WindowPopup
{
    public PlayerStatsView PlayerStatsView;
    [Space(5)]
    public SlotInventory[] allInventorySlots;

    private void Awake()
    {
        // InitSlot runs once per slot when the window object wakes, before any OpenWindow fills
        // the slots.
        foreach (var slot in allInventorySlots)
        {
            slot.InitSlot();
        }
    }

    public override void OpenWindow()
    {
        InitAllSlotsData();
        HighlighSlots();
        PlayerStatsView.UpdateView(SingletonPrefab<InventoryManager>.Instance.playerStatsModel);
        base.OpenWindow();
    }

    private void HighlighSlots()
    {
        foreach (var slot in allInventorySlots)
        {
            slot.HighlightSlot = slot.HasHighlightItems();
        }
    }

    /// <summary>
    /// This returns the first slot other than exludeSlote whose current item equals item, compared
    /// with Equals. It returns null when no such slot exists.
    /// </summary>
    public SlotInventory SlotEquiped(BaseItem item, SlotInventory exludeSlote)
    {
        foreach(var slot in allInventorySlots)
        {
            if (slot == exludeSlote)
                continue;

            if(slot.CurrentItem != null && slot.CurrentItem.Equals(item))
            {
                return slot;
            }
        }

        return null;
    }

    /// <summary>
    /// This sets highlights the same way as HighlighSlots, and also reports whether any slot got
    /// one.
    /// </summary>
    public bool HasAvailableItemsInventory()
    {
        var result = false;
        foreach (var slot in allInventorySlots)
        {
            if (slot.HasHighlightItems())
            {
                slot.HighlightSlot = true;
                result = true;
            }
            else slot.HighlightSlot = false;
        }

        return result;
    }

    private void InitAllSlotsData()
    {
        // Every slot is emptied first so that items left from a previous open don't make
        // SlotEquiped reject them.
        foreach(var slot in allInventorySlots)
        {
            slot.CurrentItem = null;
        }

        foreach(var slot in allInventorySlots)
        {
            var equipedItems = SingletonPrefab<InventoryManager>.Instance.GetEquipedItemsForSlot(slot.inventoryType);
            if(equipedItems.Count > 0)
            {
                // Each slot takes the first equipped item of its type that no other slot holds.
                // For example, two slots of one type with equipped [A, B]: the first slot takes A.
                // For the second slot, A is found in the first, so it takes B. If every item is
                // already taken, the slot stays empty.
                for(var i = 0; i < equipedItems.Count; i++)
                {
                    var slotEquiped = SlotEquiped(equipedItems[i], slot);
                    if (slotEquiped == null)
                    {
                        slot.CurrentItem = equipedItems[i];
                        break;
                    }
                }
            }
            else
            {
                slot.CurrentItem = null;
            }
        }

        UpdateStatusView();
    }

    public void UpdateStatusView()
    {
        foreach (var slot in allInventorySlots)
        {
            slot.UpdateStatusView();
        }
    }

    public void Button_Back()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        CloseWindow();
        Singleton<MenuManager>.Instance.ChangeState(MenuState.SelectLevel);
    }
}
