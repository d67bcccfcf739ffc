/*
 * One entry in a slot's store list. Init stores the item and owning slot and draws the entry once.
 * The slot calls UpdateView again to redraw the icon, highlight, lock, price and selected state.
 * The entry's button closes the store and opens the item info window for this item and slot.
 */
using CyneVik;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class SlotShop : MonoBehaviour
{
    public Image[] shopIcons;
    public Text priceConditionText;
    public Button showItemInfoButton;
    public GameObject selectedPart;
    public GameObject unselectedPart;
    public GameObject lockPart;
    public GameObject[] highlighterPart;

    private SlotInventory slotInventory;
    private BaseItem baseItem;

    public void Init(BaseItem _baseItem, SlotInventory _slotInventory)
    {
        this.slotInventory = _slotInventory;
        this.baseItem = _baseItem;

        UpdateView();
    }

    public void UpdateView()
    {
        bool equiped = SingletonPrefab<InventoryManager>.Instance.IsEquip(baseItem);
        // Rebinding on every redraw keeps a single handler on the button.
        showItemInfoButton.onClick.RemoveAllListeners();
        showItemInfoButton.onClick.AddListener(() =>
        {
            SoundManager.Instance.PlayMenuClickSound();
            MenuManager.Instance.menuWindows.InventoryStoreWindow.CloseWindow();
            MenuManager.Instance.menuWindows.InventoryItemInfoWindow.OpenWindow(baseItem, slotInventory);
        });

        foreach (var i in shopIcons)
        {
            i.sprite = baseItem.inventorySprite;
        }

        for (int i = 0; i < highlighterPart.Length; i++)
        {
            highlighterPart[i].SetActive(baseItem.IsHighLight);
        }

        // Locked items show the lock and the unselected state. The text is the unlock price when
        // the level condition is met; otherwise it is the localised level message followed by
        // avaibleAfterLevel.
        if (baseItem.IsLocked())
        {
            lockPart.SetActive(true);
            unselectedPart.SetActive(true);
            selectedPart.SetActive(false);
            if (baseItem.AvaibleLevelCondition())
            {
                priceConditionText.text = baseItem.priceUnlock + " $";
            }
            else
            {
                priceConditionText.text = string.Format("{0} {1}",
                    LanguageManager.Instance.GetTextValue("Menu.Inventory.AvailableCompleteLevel"),
                    baseItem.avaibleAfterLevel);
            }
        }
        else
        {
            lockPart.SetActive(false);
            // Unlocked items show as selected only when InventoryManager reports them equipped.
            if (equiped)
            {
                selectedPart.SetActive(true);
                unselectedPart.SetActive(false);
            }
            else
            {
                selectedPart.SetActive(false);
                unselectedPart.SetActive(true);
            }
        }
    }
}
