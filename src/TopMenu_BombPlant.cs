using UnityEngine.UI;

/// <summary>
/// Planting HUD: bombs planted and the first planted bomb's countdown.
/// </summary>
public class TopMenu_BombPlant : TopMenu
{
    public Text countText;
    public Text timeText;

    public void UpdateInfo(int planted, int total, float timeExplode)
    {
        SetCount(countText, planted, total);
        SetTime(timeText, timeExplode);
    }
}
