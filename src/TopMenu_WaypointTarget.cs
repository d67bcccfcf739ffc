using UnityEngine.UI;

/// <summary>
/// Waypoint HUD: the time spent on the way to the target zone.
/// </summary>
public class TopMenu_WaypointTarget : TopMenu
{
    public Text timeText;

    public void UpdateInfo(float timeGame)
    {
        SetTime(timeText, timeGame);
    }
}
