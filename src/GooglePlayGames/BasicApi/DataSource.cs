namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// For a method with a per-item callback, wether the network or the cache is
	/// hit first.
	/// </summary>
	/// <remarks>
	/// For a method with a per-item callback, wether the network or the cache is
	/// hit first.
	/// </remarks>
	public enum DataSource
	{
	    /// <summary>
	    /// Zero, so cache-or-network is the default when unset.
	    /// </summary>
	    ReadCacheOrNetwork = 0,
	    ReadNetworkOnly = 1,
	}
}
