using UnityEngine.UI;

/// <summary>
/// Kill-VIP HUD: the VIP count, replaced by the evacuation order once the VIP is dead.
/// </summary>
public class TopMenu_KillVip : TopMenu
{
    public Text infoText;

    public void UpdateInfo(int killed, int target)
    {
        SetCount(infoText, killed, target);
    }

    public void UpdateInfoEvacuation()
    {
        SetLabel(infoText, "TopMenu.Evacuation");
    }
}
