namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Resolve conflicts in saved games.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Resolve the given metadata conflicts with the selected metadata.
        /// </summary>
        /// <param name="chosenMetadata">Chosen metadata.</param>
        void ChooseMetadata(
            ISavedGameMetadata chosenMetadata);

        /// <summary>
        /// Resolve the given metadata conflicts with the selected metadata and contents.
        /// </summary>
        /// <param name="chosenMetadata">Chosen metadata.</param>
        /// <param name="metadataUpdate">Delta change between chosenMetadata and merged metadata.</param>
        /// <param name="updatedData">Replacement saved game contents to use.</param>
        void ResolveConflict(
            ISavedGameMetadata chosenMetadata,
            SavedGameMetadataUpdate metadataUpdate,
            byte[] updatedData);
    }
}
