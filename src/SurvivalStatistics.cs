/*
 * Fills the survival result panel with localized labels and the saved kill record, best time and
 * score, and points the leaderboard button at the board for the given level.
 */
using CyneVik.ActionShooter;
using CyneVik.Utils;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class SurvivalStatistics : MonoBehaviour
{
    public Text killingTitleText;
    public Text killingCountText;

    public Text timeTitleText;
    public Text timeCountText;

    public Text scoreTitlteText;
    public Text scoreCountText;

    public Button leaderButton;



    public void UpdateInfo(int indexLevel)
    {
        // Killing
        killingTitleText.text = string.Format("{0}:", LanguageManager.Instance.GetTextValue("SurvivalStatistics.Killing"));
        // The kill and time records come from the current GameType, not from indexLevel.
        killingCountText.text = LevelManager.Instance.RecordKillingEnemies.ToString();

        // Time
        timeTitleText.text = string.Format("{0}:", LanguageManager.Instance.GetTextValue("SurvivalStatistics.Time"));
        // -1 is the stored default for no record, and it is shown as a zero time.
        timeCountText.text = Utils.FormatTime(LevelManager.Instance.RecordTimeLevel != -1f ? LevelManager.Instance.RecordTimeLevel : 0f);

        // Score
        scoreTitlteText.text = string.Format("{0}:", LanguageManager.Instance.GetTextValue("SurvivalStatistics.Score"));
        scoreCountText.text = LevelManager.Instance.GetScoreForLevel(indexLevel, GameType.Survival).ToString();

        // Leaderboard
        leaderButton.onClick.RemoveAllListeners();
        // Listeners were cleared just above, so repeated calls keep a single handler. The board
        // shown is indexLevel + 1.
        leaderButton.onClick.AddListener(()=> {
            GpGames.ShowLeaderboardUI(indexLevel + 1);
        });
    }
}
