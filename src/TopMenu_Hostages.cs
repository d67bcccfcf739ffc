using UnityEngine.UI;

/// <summary>
/// Hostage HUD: hostages saved out of the level's target.
/// </summary>
public class TopMenu_Hostages : TopMenu
{
    public Text countText;

    public void UpdateInfo(int saved, int target)
    {
        SetCount(countText, saved, target);
    }
}
