using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// The top level class containing the player game statistics.
    /// This class provides methods to load player game statistics.
    /// </summary>
    public interface Stats
    {
        /// <summary>
        /// The stats are not returned directly; they arrive later through the returned
        /// PendingResult.
        /// </summary>
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient apiClient, bool forceReload);
    }

    /// <summary>
    /// Represents the result of a loadPlayerStats call.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Result
    {
        /// <returns>The player game statistics.</returns>
        PlayerStats getPlayerStats();
    }
}
