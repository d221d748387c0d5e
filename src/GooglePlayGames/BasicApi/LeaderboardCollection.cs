namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Describes which collection of leaderboards should be displayed.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Only show public leaderboards.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Only show leaderboards that are visible to social circles. 
        /// Private leaderboards are never shown.
        /// </summary>
        Social = 2
    }
}
