/*
 * An equipment slot on the inventory screen. InitSlot fills the slot's store container with one
 * SlotShop per item of the same inventory type. Except for pistol slots, it also wires a click
 * that opens that store and clears the highlight flags for the type. The CurrentItem setter keeps
 * the preview image and grenade counter in step with the held item, and UpdateStatusView asks each
 * shop entry to redraw.
 */
using System.Collections.Generic;
using CyneVik;
using UnityEngine;
using UnityEngine.UI;

public class SlotInventory : MonoBehaviour
{
    public InventoryType inventoryType;
    public RectTransform storeContainer;

    public GameObject highlightObj;
    public Image image;
    public GameObject placeholderSlot;
    public Text counterGrenadeText;
    private BaseItem current;
    private List<SlotShop> slotsShop;
    private Button button;

    /// <summary>
    /// Setting a null value shows the placeholder and blanks the counter.
    /// </summary>
    public BaseItem CurrentItem
    {
        get { return current; }
        set
        {
            current = value;
            if (current != null)
            {
                SetPreviewImage(SingletonPrefab<InventoryManager>.Instance.GetSpriteForItem(current));
                if (counterGrenadeText != null)
                {
                    // Non-grenade items show no count. A grenade shows how many of its type were
                    // bought, read at the moment of assignment, so the text does not change until
                    // the item is assigned again.
                    counterGrenadeText.text = !current.IsGrenadeGame()
                        ? string.Empty
                        : SingletonPrefab<InventoryManager>.Instance.GetBoughtGrenadeBy(current.inGameItemType)
                            .ToString();
                }
            }
            else
            {
                if (counterGrenadeText != null)
                {
                    counterGrenadeText.text = string.Empty;
                }

                SetPreviewImage(null);
            }
        }
    }

    public bool HighlightSlot
    {
        set { highlightObj.SetActive(value); }
    }

    /// <summary>
    /// This must run before UpdateStatusView, which reads the slotsShop list created here. Pistol
    /// slots get no click handler at all.
    /// </summary>
    public void InitSlot()
    {
        InitSlotsShop();
        button = GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        if (inventoryType != InventoryType.Pistol)
        {
            button.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayMenuClickSound();
                // Shop entries are redrawn before the highlight flags are cleared below. The store
                // opened now still shows the highlights, and only later redraws drop them.
                UpdateStatusView();
                MenuManager.Instance.menuWindows.InventoryWindow.CloseWindow();
                MenuManager.Instance.menuWindows.InventoryStoreWindow.OpenWindow(storeContainer);
                var tempList = SingletonPrefab<InventoryManager>.Instance.baseItemsList.list;
                for (var i = 0; i < tempList.Count; i++)
                {
                    if (tempList[i].inventoryType == this.inventoryType && tempList[i].IsHighLight)
                    {
                        tempList[i].IsHighLight = false;
                    }
                }
            });
        }
    }

    /// <summary>
    /// The container is cleared first, so repeated calls rebuild the list rather than append to it.
    /// Entries are created in the order of the item list.
    /// </summary>
    private void InitSlotsShop()
    {
        slotsShop = new List<SlotShop>();
        //clear all child
        CyneVik.ActionShooter.Utils.ClearTransform(storeContainer);
        List<BaseItem> allItems = SingletonPrefab<InventoryManager>.Instance.baseItemsList.list;
        SlotShop slotShopPrefab = SingletonPrefab<InventoryManager>.Instance.itemShopPrefab;
        if (inventoryType == InventoryType.Armor_Head ||
            inventoryType == InventoryType.Armor_Body ||
            inventoryType == InventoryType.Grenade)
        {
            slotShopPrefab = SingletonPrefab<InventoryManager>.Instance.itemShopPrefab;
        }

        for (int i = 0; i < allItems.Count; i++)
        {
            if (allItems[i].inventoryType == this.inventoryType)
            {
                // worldPositionStays false keeps the prefab's local layout under the container.
                var slotShop = Instantiate(slotShopPrefab, storeContainer, false);
                slotShop.Init(allItems[i], this);
                slotsShop.Add(slotShop);
            }
        }
    }

    void SetPreviewImage(Sprite sprite)
    {
        if (sprite != null)
        {
            image.sprite = sprite;
            image.gameObject.SetActive(true);
            placeholderSlot.SetActive(false);
        }
        else
        {
            image.gameObject.SetActive(false);
            placeholderSlot.SetActive(true);
        }
    }

    public void UpdateStatusView()
    {
        for (int i = 0; i < slotsShop.Count; i++)
        {
            slotsShop[i].UpdateView();
        }
    }

    /// <summary>
    /// Returns false for an empty list; otherwise it returns true as soon as one item for this slot
    /// is highlighted.
    /// </summary>
    public bool HasHighlightItems()
    {
        List<BaseItem> tempList = SingletonPrefab<InventoryManager>.Instance.GetAllItemsForSlot(inventoryType);
        if (tempList.Count > 0)
        {
            for (int i = 0; i < tempList.Count; i++)
            {
                if (tempList[i].IsHighLight)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
