namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Interface for a listener to be notified of messages received and remote endpoint
    /// disconnection events
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Called when a new message is received. This method might be called multiple times,
        /// potentially reusing the given data buffer. Any non-transient state should be copied
        /// out of the buffer during the method, not saved away for reads after it exits.
        /// </summary>
        /// <param name="remoteEndpointId">The endpoint ID of the remote endpoint that sent the
        /// message.</param>
        /// <param name="data">Bytes given by the sender.</param>
        /// <param name="isReliableMessage">True when the message was sent as a reliable
        /// message</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Called when a remote endpoint sends a disconnect signal. No further messages
        /// will be received from this endpoint.
        /// </summary>
        /// <param name="remoteEndpointId">The endpoint ID of the remote endpoint that sent the
        /// message.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
