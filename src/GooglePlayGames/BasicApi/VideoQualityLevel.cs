namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The video capture quality level.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// Quality not yet supported.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Standard definition.
        /// </summary>
        SD = 0,

        /// <summary>
        /// High definition.
        /// </summary>
        HD = 1,

        /// <summary>
        /// Extra high definition.
        /// </summary>
        XHD = 2,

        /// <summary>
        /// Full high definition.
        /// </summary>
        FullHD = 3
    }
}
