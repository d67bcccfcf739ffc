/*
 * Tutorial defeat popup. Opening it plays the lose sound. Restart hides the in-game HUD window,
 * closes the popup and reloads the selected level. The menu button shows an ad when ENABLE_ADS is
 * on, then returns to the main menu. This popup never changes timeScale.
 */
using CyneVik.Ads;
using UnityEngine;

public class GameOverTutorialWindow : WindowPopup
{
    public override void OpenWindow()
    {
        Singleton<SoundManager>.Instance.PlayLoseSound();

        base.OpenWindow();
    }

	public void Button_RestartLevel()
    {
        Singleton<BaseUIController>.Instance.InGameWindow.CloseWindow();

        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();
        SingletonPrefab<LevelManager>.Instance.LoadSelectedLevel();
    }

    public void Button_GoMenu()
    {
        if (PlayerPrefsX.GetBool("ENABLE_ADS", true))
        {
            AdManager.Instance.ShowFull(null, null);
        }

        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();
        LevelManager.LoadMainMenu();
    }
}
