using UnityEngine;

/// <summary>
/// A vehicle the player uses: entering seats the player and drives it, exiting puts the player
/// down beside it. PlayerStat.LinkCar calls EnterVehicle and ExitVehicle.
/// </summary>
public class EnterExitVehicle : MonoBehaviour
{
    public Transform seatPoint;
    public Transform exitPoint;

    private Helicopter helicopter;

    void Awake()
    {
        helicopter = GetComponent<Helicopter>();
    }

    public void EnterVehicle(Transform player)
    {
        player.SetParent(seatPoint);
        player.localPosition = Vector3.zero;
        player.localRotation = Quaternion.identity;

        if (helicopter != null)
            helicopter.isDriving = true;
    }

    public void ExitVehicle(Transform player)
    {
        player.SetParent(null);
        player.position = exitPoint.position;
        // Only the heading is kept, so the player stands upright whatever the vehicle's tilt.
        player.rotation = Quaternion.Euler(0, exitPoint.eulerAngles.y, 0);

        if (helicopter != null)
            helicopter.isDriving = false;
    }

    // Sent when the player uses the vehicle: gets in, or gets out when already inside.
    void ActivateObject()
    {
        PlayerStat playerStat = Singleton<GameplayManager>.Instance.CurrentLevel.fpsPlayer.PlayerStat;
        playerStat.LinkCar = playerStat.LinkCar == this ? null : this;
    }
}
