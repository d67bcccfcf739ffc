/*
 * Victory popup for regular levels, with the row model it lists. Open freezes game time, records
 * campaign progress, shows an ad when enabled, and stores the level's score and stars. It also
 * adds the score to the running and total scores, reports the total to a leaderboard, and rebuilds
 * the statistics rows and star icons. Time stays frozen until CloseWindow resets timeScale to 1,
 * and every button handler calls it before restarting, advancing or leaving to the menu.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of the end-of-level statistics: which statistic it shows, its value already formatted as
/// text, and whether it set a record.
/// </summary>
public class CompleteStatisticLineModel
{
    public TypeStats typeStats;
    public string countText;
    public bool isRecord;
}

public class FinishWindow : WindowPopup
{
    [Header("Complete fields")]
    public RectTransform container;
    public CompleteStatisticLinePrefab completeStatisticLinePrefab;
    public GameObject[] stars;


    public override void CloseWindow()
    {
        base.CloseWindow();
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Appends a TotalRewarded row to the caller's list, so passing the same list again adds
    /// another such row. countStasForLevel sets both the stored stars and how many star icons are
    /// shown.
    /// </summary>
    public void Open(List<CompleteStatisticLineModel> statisticsLevel, int countStasForLevel, int scoreForAdding)
    {
        base.OpenWindow();

        Singleton<BaseUIController>.Instance.InGameWindow.CloseWindow();
        Singleton<SoundManager>.Instance.PlayWinSound();
        Time.timeScale = 0;

        if (LevelManager.GameType == GameType.Campagin)
        {
            SingletonPrefab<LevelManager>.Instance.UnlockNextLevel();

            // The stored count goes up by one only when SelectedLevel + 1 is above it. Example:
            // with 3 stored and SelectedLevel 3, 4 > 3, so 4 is saved, the achievement counter
            // receives 4 and a "level3" event is sent. Replaying SelectedLevel 1 afterwards gives
            // 2, which is not above 4, so nothing changes.
            int completeLevelCountCurrentValue = PlayerPrefsX.GetInt(Vars.COMPLETE_LEVEL_CAMPAGIN, 0);
            int nextCompleteLevel = SingletonPrefab<LevelManager>.Instance.SelectedLevel + 1;

            if (nextCompleteLevel > completeLevelCountCurrentValue)
            {
                completeLevelCountCurrentValue++;
                PlayerPrefsX.SetInt(Vars.COMPLETE_LEVEL_CAMPAGIN, completeLevelCountCurrentValue);
                SingletonPrefab<AchievementCounterManager>.Instance.OnCompleteCampaginLevel(completeLevelCountCurrentValue);

                Click4OfferEventTracker.SendEvent("level" + SingletonPrefab<LevelManager>.Instance.SelectedLevel);
            }
        }

        if (PlayerPrefsX.GetBool("ENABLE_ADS", true))
        {
            CyneVik.Ads.AdManager.Instance.ShowFull(null, null);
        }

        SingletonPrefab<LevelManager>.Instance.SetScoreForLevel(scoreForAdding);
        SingletonPrefab<LevelManager>.Instance.SetStarsForLevel(countStasForLevel);
        ScoreManager.AddScore(scoreForAdding);
        ScoreManager.AddToTotalScore(scoreForAdding);
        CyneVik.Utils.GpGames.ReportLeaderboardScore(0, ScoreManager.GetTotalScore(), null, null);

        // Removes rows left from an earlier Open before the new ones are created.
        CyneVik.ActionShooter.Utils.ClearTransform(container);

        statisticsLevel.Add(new CompleteStatisticLineModel()
        {
            typeStats = TypeStats.TotalRewarded,
            countText = string.Format("+ {0}$", scoreForAdding),
            isRecord = false
        });

        // The first row gets the top background, the last gets the bottom and the rest get the
        // middle. Because the reward row was just appended there is at least one row, and a lone
        // row counts as the top.
        for (int i = 0; i < statisticsLevel.Count; i++)
        {
            var vRow = Instantiate(completeStatisticLinePrefab, container, false);

            if (i == 0)
                vRow.Init(statisticsLevel[i], SpriteBackgroundStatsLine.Top);
            else if(i == statisticsLevel.Count - 1)
            {
                vRow.Init(statisticsLevel[i], SpriteBackgroundStatsLine.Bottom);
            }
            else
            {
                vRow.Init(statisticsLevel[i], SpriteBackgroundStatsLine.Mid);
            }
        }

        // Activates the first countStasForLevel star objects and hides the rest; with 2 stars out
        // of 3, indices 0 and 1 show.
        for(int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < countStasForLevel);
        }
    }

	public void Button_RestartLevel()
    {
        Singleton<SoundManager>.Instance.PlayMenuClickSound();

        // CloseWindow runs first, so timeScale is back to 1 before the level loads.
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
