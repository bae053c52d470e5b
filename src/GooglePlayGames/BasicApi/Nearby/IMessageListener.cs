namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Listener for sending and receiving messages.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Raised when we are connected to an endpoint
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        /// <param name="data">Encoded data send from remote endpoint.</param>
        /// <param name="isReliableMessage">If set to <c>true</c> then the
        /// message was sent reliably.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data,
            bool isReliableMessage);

        /// <summary>
        /// Raised when we a sucessfully disconnected to an endpoint
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
