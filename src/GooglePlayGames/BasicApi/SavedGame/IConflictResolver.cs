namespace GooglePlayGames.BasicApi.SavedGame
{
    using GooglePlayGames.BasicApi.SavedGame;

    /// <summary>
    /// Conflict resolver used when manual conflict resolution has been requested.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Chooses the metadata to to resolve the conflict on.
        /// </summary>
        /// <param name="chosenMetadata">Chosen metadata.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);

        /// <summary>
        /// Resolves the conflict using the chosen metadata, meta data update
        /// and the updated binary data.
        /// </summary>
        /// <param name="chosenMetadata">Chosen metadata.</param>
        /// <param name="metadataUpdate">Metadata update.</param>
        /// <param name="updatedData">Updated data.</param>
        void ResolveConflict(
            ISavedGameMetadata chosenMetadata,
            SavedGameMetadataUpdate metadataUpdate,
            byte[] updatedData);
    }
}
