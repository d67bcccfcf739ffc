using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the enemies tracked on screen and whether each one's marker shows.
/// </summary>
public class EnemyManager : Singleton<EnemyManager>
{
    private readonly Dictionary<Transform, bool> markers = new Dictionary<Transform, bool>();

    public void RegisterMarker(Transform enemyTrans, bool isShowing)
    {
        markers[enemyTrans] = isShowing;
    }

    public void UnregisterMarker(Transform enemyTrans)
    {
        markers.Remove(enemyTrans);
    }
}
