/*
 * Holds the single zone the player must reach in a waypoint level.
 */
using UnityEngine;

public class LevelData_WaypointTarget : LevelData
{
    public WaypointTargetZone targetZone;
}
