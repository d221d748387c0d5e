namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// The result of the attempt to initialize the Nearby Connections API.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// A response that indicates the initialization was a success.
        /// </summary>
        Success,

        /// <summary>
        /// A response that indicates the user needs to upgrade the nearby companion application.
        /// </summary>
        VersionUpdateRequired,

        /// <summary>
        /// A response that indicates an error has occurred.
        /// </summary>
        InternalError,
    }
}
