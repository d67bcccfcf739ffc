/*
 * Enumerates statistic kinds for rescues, kills, bomb actions, level time and total reward.
 */
using UnityEngine;

public enum TypeStats
{
    None,
    HostageSaving, 
    HostageKilling, 
    EnemiesKilling, 
    AliasKilling, 
    AliasSaving, 
    BombPlanted, 
    BombDiffiusing,
    TimeLevel, 
    TotalRewarded
}
