namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Indicates where the data comes from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// When fetching data, try the cache first,
        /// falling back to the network when it is not
        /// available.
        /// </summary>
        ReadCacheOrNetwork,
        /// <summary>
        /// When fetch data, always use the network,
        /// falling back to the cache only if the
        /// network is not available.
        /// </summary>
        ReadNetworkOnly
    }
}
