using UnityEngine.UI;

/// <summary>
/// Kill-all HUD: enemies killed out of those placed on the level.
/// </summary>
public class TopMenu_KillAll : TopMenu
{
    public Text countText;

    public void UpdateInfo(int killed, int target)
    {
        SetCount(countText, killed, target);
    }
}
