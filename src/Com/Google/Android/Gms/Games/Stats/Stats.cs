namespace Com.Google.Android.Gms.Games.Stats
{
    using Com.Google.Android.Gms.Common.Api;
    using GooglePlayGames.BasicApi;

    /// <summary>Response object for loadPlayerStats API</summary>
    /// <since>0.9.30</since>
    public interface Stats_LoadPlayerStatsResult : Result
    {
        /// <summary>The player stats loaded</summary>
        /// <since>0.9.30</since>
        PlayerStats getPlayerStats();
    }

    /// <summary>Entry point to the Stats API.</summary>
    /// <since>0.9.30</since>
    public interface Stats {
        /// <summary>This method loads the current player's stats</summary>
        /// <param name="api">
        /// Connected GoogleApiClient for this request (Required)
        /// </param>
        /// <param name="forceReload">Whether to force bypass the cache (false by default)</param>
        /// <returns>
        /// a PendingResult of this request. will include a Player object containing the player's stats.
        /// </returns>
        /// <since>0.9.30</since>
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient api, bool forceReload);
    }
}
