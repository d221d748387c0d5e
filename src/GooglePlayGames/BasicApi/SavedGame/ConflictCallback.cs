namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Callback used to resolve conflicts when opening a saved game.
    /// </summary>
    /// <param name="resolver">A conflict resolver.</param>
    /// <param name="original">Metadata for saved game.</param>
    /// <param name="originalData">Saved game contents.</param>
    /// <param name="unmerged">Unmerged metadata for saved game.</param>
    /// <param name="unmergedData">Unmerged saved game contents.</param>
    public delegate void ConflictCallback(
        IConflictResolver resolver,
        ISavedGameMetadata original,
        byte[] originalData,
        ISavedGameMetadata unmerged,
        byte[] unmergedData);
}
