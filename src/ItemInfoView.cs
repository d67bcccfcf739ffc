/*
 * Base view for an item detail panel. UpdateView records whether the item is equipped for
 * subclasses to use, sets the preview sprite and fills the unlock-condition text; subclasses
 * supply the stat fields.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using UnityEngine.Events;

public abstract class ItemInfoView : MonoBehaviour 
{
    public Image itemPreview;

    [Header("Condition")]
    public GameObject conditionPart;
    public Text descriptionCondText;

    [HideInInspector]
    public bool isEquiped;
    
    public abstract void UpdateViewItemStats(BaseItem item);
    
    public virtual void UpdateView(BaseItem baseItem, SlotInventory slotInventory)
    {
        isEquiped = InventoryManager.Instance.IsEquip(baseItem);
        itemPreview.sprite = baseItem.inventorySprite;
        descriptionCondText.text = string.Format("{0} {1}", LanguageManager.Instance.GetTextValue("Menu.AvailableAfterMission"), baseItem.avaibleAfterLevel);

    }
}
