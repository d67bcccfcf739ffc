using UnityEngine.UI;

/// <summary>
/// Defusal HUD: bombs defused out of all, and the shared countdown.
/// </summary>
public class TopMenu_BombDiffuse : TopMenu
{
    public Text countText;
    public Text timeText;

    public void UpdateInfo(int diffused, int total)
    {
        SetCount(countText, diffused, total);
    }

    public void UpdateInfo(int diffused, int total, float timeLeftExplode)
    {
        SetCount(countText, diffused, total);
        SetTime(timeText, timeLeftExplode);
    }
}
