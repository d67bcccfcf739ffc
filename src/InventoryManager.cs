/*
 * Keeps the player's equipped items as a list saved to PlayerPrefsX as JSON, and answers lookups
 * against the catalog in baseItemsList. Awake loads the saved list. If no save exists, it builds
 * the list from catalog items marked equipOnStart and saves that. Each change to the list through
 * Equip, TakeOff or TakeOffAll is followed by a stat recalculation on PlayerStatsModel and a save,
 * and that recalculation reads the weight and absorb totals back from this class. Grenade stock is
 * stored separately for each item type and clamped to 0..MAX_GREANDE_EACH_TYPE.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class InventoryManager : SingletonPrefab<InventoryManager>
{
    public const string PLAYER_EQUIP = "PLAYER_EQUIP";
    /// <summary>
    /// Key prefix; the InGameItemType value is appended to it, giving one key per grenade type.
    /// </summary>
    public const string GRENADE_BY_TYPE = "GRENADE_BY_TYPE_";
    public const int MAX_GREANDE_EACH_TYPE = 9;

    public BaseItemList baseItemsList;

    [Header("Prefabs")]
    public SlotShop itemShopPrefab;

    [Header("Equip")]
    public List<BaseItem> playerEquips;

    [HideInInspector]
    public PlayerStatsModel playerStatsModel;

    protected override void Awake()
    {
        base.Awake();

        // playerStatsModel must be fetched before LoadEquip, because LoadEquip ends with a stat
        // recalculation through it.
        playerStatsModel = GetComponent<PlayerStatsModel>();
        LoadEquip();
    }

    private void SaveEquip()
    {
        PlayerPrefsX.SetString(PLAYER_EQUIP, JsonConvert.SerializeObject(playerEquips));
    }

    /// <summary>
    /// Linear search by id; returns the first catalog match's sprite, or null if no catalog item
    /// has that id.
    /// </summary>
    public Sprite GetSpriteForItem(BaseItem item)
    {
        for (int i = 0; i < baseItemsList.list.Count; i++)
        {
            if (item.id == baseItemsList.list[i].id)
            {
                return baseItemsList.list[i].inventorySprite;
            }
        }

        return null;
    }

    public Sprite GetSpriteForItem(InGameItemType inGameItemType)
    {
        for (int i = 0; i < baseItemsList.list.Count; i++)
        {
            if (inGameItemType == baseItemsList.list[i].inGameItemType)
            {
                return baseItemsList.list[i].inventorySprite;
            }
        }
        return null;
    }

    public void LoadEquip()
    {
        // An empty or missing saved string means no save exists yet; the default set is then built
        // and written at once, so later loads take the first branch.
        string jsonEquipListItems = PlayerPrefsX.GetString(PLAYER_EQUIP);
        if (!string.IsNullOrEmpty(jsonEquipListItems))
        {
            playerEquips = JsonConvert.DeserializeObject<List<BaseItem>>(jsonEquipListItems);

        }
        else
        {
            List<BaseItem> items = new List<BaseItem>();
            for (int i = 0; i < baseItemsList.list.Count; i++)
            {
                if (baseItemsList.list[i].equipOnStart)
                {
                    items.Add(baseItemsList.list[i]);
                }
            }

            playerEquips = items;

            SaveEquip();
        }
        // Runs on both branches so the stats match whichever list was loaded.
        playerStatsModel.RecalculatePlayerStat(playerEquips);
    }

    /// <summary>
    /// True only when no catalog item reports itself locked; an empty catalog counts as all bought.
    /// </summary>
    public bool IsAllBuyItems()
    {
        for (int i = 0; i < baseItemsList.list.Count; i++)
        {
            if (baseItemsList.list[i].IsLocked())
            {
                return false;
            }
        }
        return true;
    }

    public bool IsEquip(BaseItem item)
    {
        return playerEquips.Contains(item);
    }

    public void Equip(BaseItem item)
    {
        if (!IsEquip(item))
        {
            playerEquips.Add(item);
            playerStatsModel.RecalculatePlayerStat(playerEquips);
            SaveEquip();
        }
    }

    public void TakeOff(BaseItem item)
    {
        if (playerEquips.Contains(item))
        {
            playerEquips.Remove(item);
            playerStatsModel.RecalculatePlayerStat(playerEquips);
            SaveEquip();
        }
    }

    public void TakeOffAll(InventoryType inventoryType)
    {
        // Walks backwards so RemoveAt does not shift elements not yet visited; recalculation and
        // saving happen even when nothing matched.
        for(int i= playerEquips.Count-1; i>=0;i--)
        {
            if (playerEquips[i].inventoryType == inventoryType)
                playerEquips.RemoveAt(i);
        }

        playerStatsModel.RecalculatePlayerStat(playerEquips);
        SaveEquip();
    }

    public List<BaseItem> GetEquipedItemsForSlot(InventoryType inventoryType)
    {
        List<BaseItem> items = new List<BaseItem>();
        for (int i = 0; i < playerEquips.Count; i++)
        {
            if (playerEquips[i].inventoryType == inventoryType)
            {
                items.Add(playerEquips[i]);
            }
        }

        return items;
    }

    public List<BaseItem> GetAllItemsForSlot(InventoryType inventoryType)
    {
        List<BaseItem> items = new List<BaseItem>();
        for (int i = 0; i < baseItemsList.list.Count; i++)
        {
            if (baseItemsList.list[i].inventoryType == inventoryType)
            {
                items.Add(baseItemsList.list[i]);
            }
        }

        return items;
    }

    public BaseItem GetBaseItem(InGameItemType inGameItemType)
    {
        for (int i = 0; i < baseItemsList.list.Count; i++)
        {
            if (baseItemsList.list[i].inGameItemType == inGameItemType)
                return baseItemsList.list[i];
        }

        return null;
    }

    public int GetBoughtGrenadeBy(InGameItemType inGameType)
    {
        // With no stored value the default is 1, so each grenade type starts with one; stored
        // values outside 0..9 are clamped on read.
        return Mathf.Clamp(PlayerPrefsX.GetInt(GRENADE_BY_TYPE + inGameType, 1), 0, MAX_GREANDE_EACH_TYPE);
    }

    public void SetBoughtGrenadeBy(InGameItemType inGameType, int buyingCount)
    {
        int count = GetBoughtGrenadeBy(inGameType);
        // Example: 8 owned plus a buyingCount of 3 gives 11, clamped to 9; a negative buyingCount
        // lowers the stock but never below 0.
        count = Mathf.Clamp(count + buyingCount, 0, MAX_GREANDE_EACH_TYPE);

        PlayerPrefsX.SetInt(GRENADE_BY_TYPE + inGameType, count);
    }

    /// <summary>
    /// Counts the equipped grenade item types that have at least one in stock, not the total number
    /// of grenades.
    /// </summary>
    public int GetCountEquipedGrenade()
    {
        int count = 0;
        for (int i = 0; i < playerEquips.Count; i++)
        {
            if (playerEquips[i].IsGrenadeGame())
            {
                if (GetBoughtGrenadeBy(playerEquips[i].inGameItemType) > 0)
                    count += 1;
            }
        }

        return count;
    }

    public bool HasEquipedGrenade()
    {
        return GetCountEquipedGrenade() > 0;
    }

    public float GetTotalWeightEquip()
    {
        float weight = 0;
        for (int i = 0; i < playerEquips.Count; i++)
        {
            weight += playerEquips[i].weight;
        }
        return weight;
    }

    public float GetDamageAbsorbPercent()
    {
        float absorb = 0;
        for (int i = 0; i < playerEquips.Count; i++)
        {
            absorb += playerEquips[i].absorbationProcentValue;
        }
        // Absorb values are summed over all equipped items and capped at GameSettings.MAX_AP.
        return Math.Min(absorb, GameSettings.MAX_AP);
    }
}
