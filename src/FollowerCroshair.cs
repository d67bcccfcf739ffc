/*
 * Registers this object's transform as a marker with EnemyManager on Awake and unregisters it when
 * the object is destroyed.
 */
using UnityEngine;

public class FollowerCroshair : MonoBehaviour 
{
    Camera mainCamera;
    bool isNeed;
    bool isVisible;
    Vector3 posAi;
    GameObject crosshair;
    AI ai;
    Collider collider;

    void Awake () 
    {
        Singleton<EnemyManager>.Instance.RegisterMarker(transform, true);
    }

    void OnDestroy()
    {
        // Skipped when no manager instance remains.
        if(Singleton<EnemyManager>.Instance)
        {
            Singleton<EnemyManager>.Instance.UnregisterMarker(transform);
        }
    }
}
