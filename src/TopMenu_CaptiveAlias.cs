/*
 * Shows one of two mission stages in the same title and counter, freeing captives and then
 * evacuation; the caller picks the stage by which method it calls.
 */
using UnityEngine.UI;

/// <summary>
/// Captive-ally HUD: captives freed, then allies led out.
/// </summary>
public class TopMenu_CaptiveAlias : TopMenu
{
    public Text titleText;
    public Text countText;

    public void UpdateInfo_State1(int freed, int totalCaptive)
    {
        SetLabel(titleText, "TopMenu.FreeCaptives");
        SetCount(countText, freed, totalCaptive);
    }

    public void UpdateInfo_State2(int saved, int target)
    {
        SetLabel(titleText, "TopMenu.Evacuation");
        SetCount(countText, saved, target);
    }
}
