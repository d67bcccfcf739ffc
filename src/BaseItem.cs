/*
 * Describes one inventory item as serialisable data, plus helpers that read and write its unlock
 * and highlight state in PlayerPrefsX under keys built from id. IsLocked, IsHighLight and
 * AvaibleLevelCondition combine the stored flags with the price, the start flags and the
 * completed-level count, while the type helpers classify the item by its two enums.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

[Serializable]
public class BaseItem
{
    public string id;

    // Not Serialised by JSON
    [JsonIgnore] 
    public Sprite inventorySprite;
    public string itemName = "New Item";
    public bool unlockOnStart;
    public bool equipOnStart;
    public int avaibleAfterLevel;
    public float weight;
    public int priceUnlock;
    public int priceForOne;

    public InventoryType inventoryType;
    public InGameItemType inGameItemType;

    //Stats
    public float fireRate;
    public int maximumAmmo;
    public int damage;
    public int ammoInChamber;
    public float absorbationProcentValue;

    public bool IsLocked() {
        // An item with zero price that unlocks on start is never locked. Any other item stays
        // locked until Unlock writes false, because a missing key reads as true.
        return (priceUnlock != 0 || !unlockOnStart) && PlayerPrefsX.GetBool("Lock_" + id, true);
    }

    public bool IsFreeUnlockItem() {
        return priceUnlock == 0;
    }

    public void Unlock() {
        Singleton<SoundManager>.Instance.PlayBuySound();
        PlayerPrefsX.SetBool("Lock_" + id, false);
        SingletonPrefab<AchievementCounterManager>.Instance.OnBuyInventoryItem(this);
    }

    public bool AvaibleLevelCondition() {
        return PlayerPrefsX.GetInt("completeLevelCount", 0) >= avaibleAfterLevel;
    }

    public bool IsHighLight {
        get {
            return AvaibleLevelCondition() && IsLocked() && ScoreManager.HasScore(priceUnlock) && !PlayerPrefsX.GetBool("HighLightlater" + id, false);
        }
        // Setting true clears the stored "later" flag. Setting false hides the highlight even when
        // every other condition holds.
        set { PlayerPrefsX.SetBool("HighLightlater" + id, !value); }
    }

    public bool IsGrenadeInventory() {
        return inventoryType == InventoryType.Grenade;
    }

    public bool IsArmorInventory() {
        return inventoryType == InventoryType.Armor_Body || inventoryType == InventoryType.Armor_Head;
    }

    public bool IsGrenadeGame() {
        return inGameItemType == InGameItemType.GrenadeExplosion || inGameItemType == InGameItemType.GrenadeFlash || inGameItemType == InGameItemType.GrenadeSmoke;
    }

    public bool IsPistolGame() {
        return inGameItemType == InGameItemType.M1911;
    }

    public bool IsKnife() {
        return inGameItemType == InGameItemType.Knife;
    }

    public override string ToString() {
        return itemName;
    }

    public override bool Equals(object obj) {
        BaseItem other = obj as BaseItem;
        // Equality depends only on id, so two items with the same id but different stats compare
        // equal.
        return other != null && this.id == other.id;
    }
}
