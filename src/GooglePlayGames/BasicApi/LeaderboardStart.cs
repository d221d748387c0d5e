namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// A constant that indicates where the leaderboard score collection
    /// should begin in the UI.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Start at the top score.
        /// </summary>
        TopScores = 1,
        /// <summary>
        /// Start at the player's score.
        /// </summary>
        PlayerCentered = 2
    }
}
