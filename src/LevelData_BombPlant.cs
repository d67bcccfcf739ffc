/*
 * Holds the bombs to plant and the evacuation zone that the rules reveal once all are planted.
 */
using UnityEngine;

public class LevelData_BombPlant : LevelData
{
    public WaypointTargetZone targetEvacuationZone;
    public BombPlantedTarget[] BombPlantedTargets;
}
