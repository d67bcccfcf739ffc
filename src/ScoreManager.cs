/*
 * Keeps two integer counters in PlayerPrefsX: a spendable balance under PlayerScore and a separate
 * running total under PLAYER_TOTAL_SCORE. Every frame it writes the balance into each assigned
 * Text, for example as "1500 $".
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : Singleton<ScoreManager>
{
    public Text[] playerScoreTexts;

    private void Update()
    {
        for (int i = 0; i < playerScoreTexts.Length; i++)
        {
            playerScoreTexts[i].text = string.Format("{0} $", GetScore());
        }
    }

    public static int GetScore()
    {
        return PlayerPrefsX.GetInt("PlayerScore", 0);
    }

    public static bool HasScore(int hasScore)
    {
        int pScore = PlayerPrefsX.GetInt("PlayerScore", 0);

        return pScore >= hasScore;
    }

    public static void AddScore(int score)
    {
        int pScore = PlayerPrefsX.GetInt("PlayerScore", 0);
        pScore += score;
        PlayerPrefsX.SetInt("PlayerScore", pScore);
    }

    public static void ClaimScore(int score)
    {
        int pScore = PlayerPrefsX.GetInt("PlayerScore", 0);
        // There is no lower bound here: claiming 300 from a balance of 200 stores -100.
        pScore -= score;
        PlayerPrefsX.SetInt("PlayerScore", pScore);
    }

    public static int GetTotalScore()
    {
        return PlayerPrefsX.GetInt("PLAYER_TOTAL_SCORE", 0);
    }

    /// <summary>
    /// ClaimScore does not lower this total.
    /// </summary>
    public static void AddToTotalScore(int score)
    {
        int total = PlayerPrefsX.GetInt("PLAYER_TOTAL_SCORE", 0);
        total += score;
        PlayerPrefsX.SetInt("PLAYER_TOTAL_SCORE", total);
    }
}
