using UnityEngine;

/// <summary>
/// Base of every window. The GameObject stays active while hidden, so a window's coroutines and Awake
/// still run; showing and hiding go through its CanvasGroup.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class WindowPopup : MonoBehaviour
{
    private CanvasGroup canvasGroup;

    private CanvasGroup Group
    {
        get
        {
            if (canvasGroup == null)
                canvasGroup = GetComponent<CanvasGroup>();
            return canvasGroup;
        }
    }

    public virtual void OpenWindow()
    {
        SetVisible(true);
    }

    public virtual void CloseWindow()
    {
        SetVisible(false);
    }

    private void SetVisible(bool visible)
    {
        Group.alpha = visible ? 1f : 0f;
        Group.interactable = visible;
        Group.blocksRaycasts = visible;
    }
}
