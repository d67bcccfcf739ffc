/*
 * Holds the player stat values shown in the inventory, refreshes them from InventoryManager totals
 * and pushes them to a PlayerStatsView.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerStatsModel : MonoBehaviour 
{
    public PlayerStatsView view;

    //PLAYER STATS
    public float playerHp;
    public float playerArmor;
    public float playerStamina;
    public float playerEquipWeights;

    public void RecalculatePlayerStat(List<BaseItem> playerEquip)
    {
        // The view is looked up on first need; when no PlayerStatsView exists, the stat fields are
        // left as they were.
        if (view == null)
            view = FindObjectOfType<PlayerStatsView>();

        if (view != null)
        {
            // Player Stats
            playerHp = GameSettings.MAX_HP;
            playerStamina = GameSettings.DEFAULT_STAMINA;
            playerEquipWeights = InventoryManager.Instance.GetTotalWeightEquip();
            playerArmor = InventoryManager.Instance.GetDamageAbsorbPercent();
            view.UpdateView(this);
        }
    }
}
