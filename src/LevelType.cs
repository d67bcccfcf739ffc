/*
 * Enumerates level kinds, from survival and Tir to objectives involving hostages, bombs and VIPs.
 */
using UnityEngine;

public enum LevelType
{
    None,

	Survival,
	Tir,
    KillEmAll,
    TimerTarget,
    WaypointTarget,

    SaveHostage,
    KillVip,
    BombPlant,
    BombDiffuse,
    CaptiveAlias
}
