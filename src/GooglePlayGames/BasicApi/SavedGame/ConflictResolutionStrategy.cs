namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Describes how to resolve conflicts when opening a saved game.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Resolve the conflict by choosing the saved game with the greatest total play time.
        /// Usually the saved game with the most progress in the game.
        /// </summary>
        UseLongestPlaytime = 0,

        /// <summary>
        /// Resolve the conflict by choosing the 'original' saved game.
        /// </summary>
        UseOriginal = 1,

        /// <summary>
        /// Resolve the conflict by choosing the 'unmerged' saved game.
        /// </summary>
        UseUnmerged = 2,

        /// <summary>
        /// Resolve the conflict manually with the provided ConflictCallback.
        /// </summary>
        UseManual = 3,

        /// <summary>
        /// Resolve the conflict using the last known good saved game available.
        /// </summary>
        UseLastKnownGood = 4,

        /// <summary>
        /// Resolve the conflict using the most recently saved saved game.
        /// </summary>
        UseMostRecentlySaved = 5,
    }
}
