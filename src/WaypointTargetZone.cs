using UnityEngine;

/// <summary>
/// Trigger zone that finishes the level when the player walks into it during play: the goal of a
/// waypoint level, the evacuation of the bomb-planting and VIP levels.
/// </summary>
public class WaypointTargetZone : MonoBehaviour
{
    // The minimap marker shows and hides with the zone.
    void OnEnable()
    {
        GetComponent<MarkerMap>().IsShowing = true;
    }

    void OnDisable()
    {
        GetComponent<MarkerMap>().IsShowing = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag(GameTags.PLAYER) && Singleton<GameplayManager>.Instance.gameState == GameState.Play)
        {
            Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Finish);
        }
    }
}
