using UnityEngine;

/// <summary>
/// Holds the sound and music toggles; back returns to the pause window in a level, else to the
/// main menu.
/// </summary>
public class SettingsWindow : WindowPopup
{
    public void Button_Back()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();

        if (Singleton<GameplayManager>.Instance)
            Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Pause);
        else
            Singleton<MenuManager>.Instance.ChangeState(MenuState.MainMenu);
    }
}
