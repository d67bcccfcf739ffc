using UnityEngine.UI;

/// <summary>
/// Training HUD: hostages brought to the rescue zone out of those on the range.
/// </summary>
public class TopMenu_Tir : TopMenu
{
    public Text countText;

    public void UpdateInfo(int saved, int total)
    {
        SetCount(countText, saved, total);
    }
}
