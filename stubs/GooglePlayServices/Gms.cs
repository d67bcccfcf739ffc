// Stand-in for the Google Play services bindings: the types that the bindings' interfaces name.
namespace Com.Google.Android.Gms.Common.Api
{
    public interface PendingResult<R> where R : Result
    {
    }

    public class GoogleApiClient
    {
    }

    public class Status
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats_LoadPlayerStatsResultObject : Stats_LoadPlayerStatsResult
    {
    }

    public interface PlayerStats
    {
    }
}
