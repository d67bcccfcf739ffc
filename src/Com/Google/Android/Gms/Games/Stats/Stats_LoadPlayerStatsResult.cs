using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>Result delivered when an app requests to load the stats associated with a player.
	/// 	</summary>
	/// <remarks>Result delivered when an app requests to load the stats associated with a player.
	/// 	</remarks>
	public interface Stats_LoadPlayerStatsResult : Result
	{
		/// <summary>
		/// Gets the data containing the
		/// <see cref="PlayerStats">Player Stats</see>
		/// .
		/// </summary>
		PlayerStats getPlayerStats();
	}
}
