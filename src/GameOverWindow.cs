/*
 * Defeat popup for regular levels. Open plays the lose sound, freezes game time, opens the popup,
 * shows an ad when enabled, hides the in-game HUD window and builds one statistics row per model,
 * without adding any row to the list. The restart and menu buttons go through CloseWindow, which
 * sets timeScale back to 1 before the level reloads or the menu opens.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOverWindow : WindowPopup
{
    [Header("Game over fields")]
    public RectTransform container;
    public CompleteStatisticLinePrefab completeStatisticLinePrefab;


    /// <summary>
    /// Restores normal time after Open set it to 0.
    /// </summary>
    public override void CloseWindow()
    {
        base.CloseWindow();
        Time.timeScale = 1f;
    }

    public void Open(List<CompleteStatisticLineModel> statisticsLevel)
    {
        Singleton<SoundManager>.Instance.PlayLoseSound();

        // Time stops before the window opens; CloseWindow sets it back to 1.
        Time.timeScale = 0;
        base.OpenWindow();

        if (PlayerPrefsX.GetBool("ENABLE_ADS", true))
        {
            CyneVik.Ads.AdManager.Instance.ShowFull(null, null);
        }

        Singleton<BaseUIController>.Instance.InGameWindow.CloseWindow();

        CyneVik.ActionShooter.Utils.ClearTransform(container);

        // Rows get top, middle and bottom backgrounds by position. A one-item list gives a single
        // top row, and an empty list gives no rows.
        for (int i = 0; i < statisticsLevel.Count; i++)
        {
            var vRow = Instantiate(completeStatisticLinePrefab, container, false);

            if (i == 0)
                vRow.Init(statisticsLevel[i], SpriteBackgroundStatsLine.Top);
            else if (i == statisticsLevel.Count - 1)
            {
                vRow.Init(statisticsLevel[i], SpriteBackgroundStatsLine.Bottom);
            }
            else
            {
                vRow.Init(statisticsLevel[i], SpriteBackgroundStatsLine.Mid);
            }
        }
    }

    public void Button_RestartLevel()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        CloseWindow();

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
