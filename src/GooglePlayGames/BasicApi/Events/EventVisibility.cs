namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Visibility of an event by the game.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Event will not be visible in the game UI.
        /// </summary>
        Hidden = 1,
        /// <summary>
        /// Event will be visible in the game UI.
        /// </summary>
        Revealed = 2,
    }
}
