namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Saved game conflict resolution strategy determining how to
    /// handle file conflicts
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Automatically pick the file that has the longest playtime
        /// </summary>
        UseLongestPlaytime = 0,

        /// <summary>
        /// Automatically picks the original saved game
        /// </summary>
        UseOriginal = 1,

        /// <summary>
        /// Automatically picks the unmerged saved game
        /// </summary>
        UseUnmerged = 2,

        /// <summary>
        /// Manually call resolve conflict
        /// </summary>
        UseManual = 3,

        /// <summary>
        /// Uses the last version of the save flagged last known good
        /// </summary>
        UseLastKnownGood = 4,

        /// <summary>
        /// Uses the most recently saved
        /// </summary>
        UseMostRecentlySaved = 5,
    }
}
