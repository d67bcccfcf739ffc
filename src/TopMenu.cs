using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using CyneVik.ActionShooter;

/// <summary>
/// Mission HUD at the top of the screen; each mission type's subclass holds its texts and shares
/// this formatting.
/// </summary>
public class TopMenu : MonoBehaviour
{
    protected void SetCount(Text countText, int done, int target)
    {
        countText.text = string.Format("{0}/{1}", done, target);
    }

    /// <summary>
    /// A negative time hides the text object; any other shows it as mm:ss.
    /// </summary>
    protected void SetTime(Text timeText, float time)
    {
        bool isShowing = time >= 0;
        timeText.gameObject.SetActive(isShowing);
        if (isShowing)
            timeText.text = Utils.FormatTime(time);
    }

    protected void SetLabel(Text labelText, string key)
    {
        labelText.text = LanguageManager.Instance.GetTextValue(key);
    }
}
