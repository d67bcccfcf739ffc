/*
 * Declares a delegate that reports a double progress value for a string id, with a callback that
 * receives a bool.
 */
namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress,
        System.Action<bool> callback);
}
