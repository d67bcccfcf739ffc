/*
 * Plain value struct of per-level counters for kills, bomb events and rescues, plus a float game
 * time.
 */
using UnityEngine;

public struct CounterLevel
{
    public int countKilled_enemies;
    public int countKilled_alias;
    public int countKilled_hostage;
    public int countBomb_Placing;
    public int countBomb_Diffuse;
    public int countSaving_hostage;
    public int countSaving_aliases;
    public float timeGame;
}
