using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of a row in the level list: keeps its level index and hands a click on its button to the
/// list, with whether that level is unlocked.
/// </summary>
public class LevelItemPrefab : MonoBehaviour
{
    public int indexLevel;
    public Button button;

    public virtual void UpdateInfo(int _indexLevel, Action<int, bool> buttonCallback)
    {
        indexLevel = _indexLevel;

        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            if (buttonCallback != null)
                buttonCallback(indexLevel, SingletonPrefab<LevelManager>.Instance.IsUnlockedLevel(indexLevel));
        });
    }
}
