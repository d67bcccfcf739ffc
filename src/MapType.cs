using UnityEngine;

/// <summary>
/// Defines the type of rendering is to be used in the map.
/// </summary>
public enum MapType
{
    /// <summary>
    /// Keeps the world position of the iCon whilst keeping the Player at zero.
    /// Allows the Player to move around the map and walk off the edge.
    /// </summary>
    PlayerSpaceAndRotate,
}
