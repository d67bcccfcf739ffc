using UnityEngine.UI;

/// <summary>
/// Timer HUD: the time left to survive.
/// </summary>
public class TopMenu_TimerTarget : TopMenu
{
    public Text timeText;

    public void UpdateInfo(float timeLeft)
    {
        SetTime(timeText, timeLeft);
    }
}
