/*
 * A store window that shows only one of its store lists, the one whose container was passed in.
 * Back returns to the inventory window.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class InventoryStoreWindow : WindowPopup
{
    [Space(10)]
    public StoreList[] storeList;

    public void OpenWindow(RectTransform container)
    {
        base.OpenWindow();
        for (int i = 0; i < storeList.Length; i++)
        {
            // Only the list whose container matches is shown. A null or unmatched container hides
            // every list.
            storeList[i].container.gameObject.SetActive(storeList[i].container == container);
        }
    }

    public void Button_Back()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        CloseWindow();
        Singleton<MenuManager>.Instance.menuWindows.InventoryWindow.OpenWindow();
    }
}
