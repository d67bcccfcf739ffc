/*
 * Tutorial victory popup. Opening it hides the in-game HUD window, opens the popup and plays the
 * win sound. Its buttons replay the level, advance to the next level, or return to the main menu.
 * The menu button first shows a full-screen ad when the ENABLE_ADS preference is on, and that
 * preference counts as on when it was never set.
 */
using UnityEngine;

public class FinishTutorialWindow : WindowPopup
{
    public override void OpenWindow()
    {
        Singleton<BaseUIController>.Instance.InGameWindow.CloseWindow();

        base.OpenWindow();

        Singleton<SoundManager>.Instance.PlayWinSound();
    }

    public void Button_RestartLevel()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();

        SingletonPrefab<LevelManager>.Instance.LoadSelectedLevel();
    }

    public void Button_NextLevel()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();

        SingletonPrefab<LevelManager>.Instance.SelectedLevel = SingletonPrefab<LevelManager>.Instance.NextLevel;
        SingletonPrefab<LevelManager>.Instance.LoadSelectedLevel();
    }

    public void Button_GoMenu()
    {
        if (PlayerPrefsX.GetBool("ENABLE_ADS", true))
        {
            CyneVik.Ads.AdManager.Instance.ShowFull(null, null);
        }

        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();
        LevelManager.LoadMainMenu();
    }
}
