/*
 * Holds the VIP to kill and an optional evacuation zone. The VIP is hidden in the Inspector, so it
 * is assigned outside the Inspector.
 */
using UnityEngine;

public class LevelData_KillVip : LevelData
{
    [Tooltip("Вип персона, которую надо убить")]
    [HideInInspector]
    public AI vipPerson;

    [Tooltip("Зона, куда надо эвакуироваться после убийства ВИП. Если не задана - игра закончиться сразу после убийства.")]
    public WaypointTargetZone evacuationZone;
}
