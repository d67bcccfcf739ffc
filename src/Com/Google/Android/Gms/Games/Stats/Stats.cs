using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Utility for players' Game Statistics, as defined by the
	/// <see>Stats Service</see>
	/// .
	/// </summary>
	public interface Stats
	{
		/// <summary>Loads player stats.</summary>
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient apiClient,
			bool forceReload);
	}
}
