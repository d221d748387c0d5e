namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Interface for a listener that indicates to the consumer application about the
    /// avaliablity of a new endpoint to connect to
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Called when a remote endpoint is discovered.
        /// </summary>
        /// <param name="discoveredEndpoint">The details of that endpoint, which can be used to
        /// request a connection.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Called when a previously discovered endpoint is no longer available.
        /// </summary>
        /// <param name="lostEndpointId">Id of the endpoint that is no longer available.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
