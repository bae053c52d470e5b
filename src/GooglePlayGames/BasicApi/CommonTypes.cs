namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Placement of popups on the screen.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// These values match Android's Gravity constants. Combining them, e.g. TOP |
        /// CENTER_HORIZONTAL = 49, needs a cast, since the enum is not marked Flags.
        /// </summary>
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1
    }

    /// <summary>
    /// Which set of players a leaderboard shows.
    /// </summary>
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }

    /// <summary>
    /// Where in a leaderboard loading of scores starts.
    /// </summary>
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }

    /// <summary>
    /// The time span of a leaderboard.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }
}
