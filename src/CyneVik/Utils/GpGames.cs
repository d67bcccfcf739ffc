/*
 * Maps a small index onto the game service's leaderboard ids and uses Unity's Social API to report
 * a score or open the leaderboards; an index outside the table fails at once instead of throwing.
 */
using System;
using UnityEngine;

namespace CyneVik.Utils
{
    /// <summary>
    /// Leaderboards of the game service by index: 0 the total score, 1 the first survival level.
    /// </summary>
    public static class GpGames
    {
        private static readonly string[] leaderboards =
        {
            GPGSIds.leaderboard_test0,
            GPGSIds.leaderboard_test1
        };

        public static void ReportLeaderboardScore(int index, long score, Action onSuccess, Action onFailed)
        {
            if (!HasLeaderboard(index))
            {
                if (onFailed != null)
                    onFailed();
                return;
            }

            Social.ReportScore(score, leaderboards[index], success =>
            {
                // The service's success flag picks which callback runs, and either may be null.
                Action callback = success ? onSuccess : onFailed;
                if (callback != null)
                    callback();
            });
        }

        public static void ShowLeaderboardUI(int index)
        {
            // The index is only checked here; the call itself takes no leaderboard.
            if (HasLeaderboard(index))
                Social.ShowLeaderboardUI();
            else
                Debug.Log("No leaderboard with index " + index);
        }

        private static bool HasLeaderboard(int index)
        {
            return index >= 0 && index < leaderboards.Length;
        }
    }
}
