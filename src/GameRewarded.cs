/*
 * Integer rewards per event: kills, with VIP kills worth more, bomb plants and defusals, rescues,
 * and level records.
 */
using UnityEngine;

public struct GameRewarded
{
    public const int PER_KILLED_ENENY = 10;
    public const int PER_KILLED_ENENY_VIP = 15;
    public const int PER_BOMB_DIFFUSE = 10;
    public const int PER_BOMB_PLANTED = 10;
    public const int PER_SAVING_HOSTAGE = 20;
    public const int PER_SAVING_ALIAS = 25;

    public const int PER_RECORD_TIME_LEVEL = 20;
    public const int PER_RECORD_ENEMY_KILLING_LEVEL = 20;
}
