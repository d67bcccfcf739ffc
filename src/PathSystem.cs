using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A looped route of waypoints, flown by the helicopter.
/// </summary>
public class PathSystem : MonoBehaviour
{
    public List<WaypointData> wayPoints = new List<WaypointData>();
}
