// Stand-in for the Unity engine: Application and Debug. Opened URLs and quitting are remembered
// for the host; the log goes to standard error.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static string identifier { get { return UnityHost.Identifier; } }
        public static string companyName { get { return UnityHost.CompanyName; } }

        /// <summary>UNITY_PERSISTENT_DATA_PATH, else a folder in the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(path)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-stand-in", identifier)
                    : path;
            }
        }

        public static void OpenURL(string url) { UnityHost.Remember("url", url); }

        /// <summary>Saves PlayerPrefs and tells the host to stop.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            UnityHost.QuitRequested = true;
            UnityHost.Remember("quit", "");
        }
    }

    public static class Debug
    {
        /// <summary>A development build when UNITY_DEVELOPMENT_BUILD is 1; else a release build.</summary>
        public static bool isDebugBuild { get { return Environment.GetEnvironmentVariable("UNITY_DEVELOPMENT_BUILD") == "1"; } }

        public static void Log(object message) { Console.Error.WriteLine(message); }

        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }

        public static void LogException(Exception exception) { LogError(exception); }
    }
}
