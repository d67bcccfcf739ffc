// Stand-in for the HUD library's wrapper: hides its HUD object while a game dialog is open.
using UnityEngine;

public class bl_HudManagerWrapper : MonoBehaviour
{
    public GameObject hud;

    public void OnDialogGameOpened()
    {
        if (hud != null) hud.SetActive(false);
    }

    public void OnDialogGameClosed()
    {
        if (hud != null) hud.SetActive(true);
    }
}
