namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Saved games request status.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// The success.
        /// </summary>
        Success = 1,

        /// <summary>
        /// The timeout error.
        /// </summary>
        TimeoutError = -1,

        /// <summary>
        /// The internal error.
        /// </summary>
        InternalError = -2,

        /// <summary>
        /// The authentication error.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// The bad input error.
        /// </summary>
        BadInputError = -4,
    }

    /// <summary>
    /// User interface selection status
    /// </summary>
    public enum SelectUIStatus
    {
        /// <summary>
        /// The saved game selected successfully.
        /// </summary>
        SavedGameSelected = 1,
        /// <summary>
        /// The user closed the UI.
        /// </summary>
        UserClosedUI = 2,
        /// <summary>
        /// The internal error.
        /// </summary>
        InternalError = -1,
        /// <summary>
        /// The timeout error.
        /// </summary>
        TimeoutError = -2,
        /// <summary>
        /// The authentication error.
        /// </summary>
        AuthenticationError = -3,
        /// <summary>
        /// The bad input error.
        /// </summary>
        BadInputError = -4,
    }
}
