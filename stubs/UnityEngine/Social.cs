// Stand-in for the Unity engine: the social (game service) API, standing in for a game service where nobody is signed in; plain, with no drawing, sound output or physics simulation.
using System;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    // Every request is remembered for the host and answered with failure: nobody is signed in.
    public static class Social
    {
        sealed class NobodySignedIn : ILocalUser
        {
            public bool authenticated => false;

            public void Authenticate(Action<bool> callback)
            {
                UnityHost.Remember("social", "Authenticate");
                callback?.Invoke(false);
            }
        }

        static readonly ILocalUser s_LocalUser = new NobodySignedIn();

        public static ILocalUser localUser => s_LocalUser;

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
