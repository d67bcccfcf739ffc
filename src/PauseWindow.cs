/*
 * The in-game pause popup. Opening it sets timeScale to 0 and tells the HUD wrapper, if one
 * exists, that a dialog opened. Each button either restores timeScale to 1 before resuming,
 * restarting or going to the main menu, or hands off to the settings state.
 */
using CyneVik;
using CyneVik.Ads;
using UnityEngine;

public class PauseWindow : WindowPopup
{
    public override void OpenWindow()
    {
        Time.timeScale = 0f;
        base.OpenWindow();

        // The wrapper is only notified when a wrapper instance exists.
        if (Singleton<bl_HudManagerWrapper>.Instance)
        {
            Singleton<bl_HudManagerWrapper>.Instance.OnDialogGameOpened();
        }
    }

    public void Button_Settings()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        CloseWindow();
        // timeScale is not reset here, so the game stays frozen when the settings state is
        // entered.
        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Settings);
    }

    public void Button_GoMenu()
    {
        if (PlayerPrefsX.GetBool("ENABLE_ADS", true))
            AdManager.Instance.ShowFull(null, null);

        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        // timeScale is restored before loading so the main menu doesn't start frozen. This window
        // is not closed first.
        Time.timeScale = 1f;
        LevelManager.LoadMainMenu();
    }

    public void Button_RestartLevel()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();
        // Time is unfrozen before the level reloads, for the same reason as in Button_GoMenu.
        Time.timeScale = 1f;
        CloseWindow();
        SingletonPrefab<LevelManager>.Instance.LoadSelectedLevel();
    }

    public void Button_ResumeGame()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        if (Singleton<bl_HudManagerWrapper>.Instance)
        {
            Singleton<bl_HudManagerWrapper>.Instance.OnDialogGameClosed();
        }

        // The HUD is told the dialog closed before time resumes and gameplay returns to Play.
        Time.timeScale = 1f;
        CloseWindow();
        Singleton<GameplayManager>.Instance.ChangeGameState(GameState.Play);
    }
}
