namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Listen for discovery and endpoint lost events.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Raised when an endpoint that is available to connect to is found.
        /// </summary>
        /// <param name="discoveredEndpoint">Discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Raised when an endpoint that we were dscovering is lost.
        /// </summary>
        /// <param name="lostEndpointId">Lost endpoint identifier.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
