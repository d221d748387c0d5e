namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Describes the time span to be used in leaderboard scoring.
    ///
    /// <para>
    /// Leaderboard UI provides the ability to switch between different time spans for scoring -
    /// daily, weekly and all-time.  This constant describes the available options.
    ///</para>
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Show scores from today.
        /// </summary>
        Daily = 1,
        /// <summary>
        /// Show scores from this week.
        /// </summary>
        Weekly = 2,
        /// <summary>
        /// Show scores for all time.
        /// </summary>
        AllTime = 3
    }
}
