// Stand-in for the Unity engine: the social (game service) API, standing in for a game service where nobody is signed in; plain, with no drawing, sound output or physics simulation.
using System;
using System.Globalization;

namespace UnityEngine.SocialPlatforms
{
    // The namespace that the Google client's interface file names; nothing here calls the local user.
    public interface ILocalUser { }
}

namespace UnityEngine
{
    // Every request is remembered for the host and answered with failure: nobody is signed in.
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            UnityHost.Remember("social", string.Create(CultureInfo.InvariantCulture, $"ReportScore {board} {score}"));
            callback?.Invoke(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            UnityHost.Remember("social", string.Create(CultureInfo.InvariantCulture, $"ReportProgress {achievementID} {progress}"));
            callback?.Invoke(false);
        }

        public static void ShowLeaderboardUI() { UnityHost.Remember("social", "ShowLeaderboardUI"); }
    }
}
