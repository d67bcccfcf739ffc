/*
 * Serializable waypoint transform with a standing time, limited to 0–100 in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public struct WaypointData
{
	public Transform waypoint;
	[Range(0, 100)]
	public float timeStand;
}
