namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Results of initializing the nearby API.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// The success.
        /// </summary>
        Success = 0,
        /// <summary>
        /// Device requires new google play services application.
        /// </summary>
        VersionUpdateRequired,
        /// <summary>
        /// There was an internal error.
        /// </summary>
        InternalError
    }
}
