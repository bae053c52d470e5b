namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Indicates whether a data call should fetch from the network or check a cache first.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// This data can return from a local cache
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// This data can only be fetched from the network for security (eg.
        /// achievement unlocking) or freshness considerations.
        /// </summary>
        ReadNetworkOnly
    }
}
