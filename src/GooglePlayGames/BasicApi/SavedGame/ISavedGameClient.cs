namespace GooglePlayGames.BasicApi.SavedGame
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Saved game client used to load / write save files to the cloud.
    /// </summary>
    public interface ISavedGameClient
    {
        /// <summary>
        /// Opens the file with the given name if it exists.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <param name="source">Data source determining platform cache use.
        /// </param>
        /// <param name="resolutionStrategy">Resolution strategy to use should a
        /// conflict arise.</param>
        /// <param name="callback">Callback for the result.</param>
        void OpenWithAutomaticConflictResolution(
            string filename,
            DataSource source,
            ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Opens the given file with manual conflict resolution.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <param name="source">Data source determining platform cache use.
        /// </param>
        /// <param name="prefetchDataOnConflict">If set to <c>true</c>
        /// the binary data of the conflicting files will be sent to the
        /// ConflictCallback.</param>
        /// <param name="conflictCallback">Callback for handling unmerged
        /// file conflicts.</param>
        /// <param name="completedCallback">Callback informing the call has been
        /// handled.</param>
        void OpenWithManualConflictResolution(
            string filename,
            DataSource source,
            bool prefetchDataOnConflict,
            ConflictCallback conflictCallback,
            Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

        /// <summary>
        /// Reads the binary data of the specified ISavedGameMetadata.
        /// </summary>
        /// <param name="metadata">metadata for the saved file.</param>
        /// <param name="completedCallback">Callback for handling complete.
        /// </param>
        void ReadBinaryData(
            ISavedGameMetadata metadata,
            Action<SavedGameRequestStatus, byte[]> completedCallback);

        /// <summary>
        /// Shows a user interface allowing the user to select a specific
        /// saved game to work with or to allow the user to create a new
        /// save file.
        /// </summary>
        /// <param name="uiTitle">UI title to display to the user</param>
        /// <param name="maxDisplayedSavedGames">Max displayed saved games.</param>
        /// <param name="showCreateSaveUI">Setting to show a create save user
        /// interface.</param>
        /// <param name="showDeleteSaveUI">Setting to show a delete save user
        /// interface.</param>
        /// <param name="callback">Callback for triggering action from user
        /// operation on the UI.</param>
        void ShowSelectSavedGameUI(
            string uiTitle,
            uint maxDisplayedSavedGames,
            bool showCreateSaveUI,
            bool showDeleteSaveUI,
            Action<SelectUIStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Commits the specified metadata, metadata update, and updated binary data.
        /// </summary>
        /// <param name="metadata">Metadata to commit.</param>
        /// <param name="updateForMetadata">Metadata updates for the provided metadata.</param>
        /// <param name="updatedBinaryData">Updated binary data for the provided metadata.</param>
        /// <param name="callback">Callback reporting the committed metadata.</param>
        void CommitUpdate(
            ISavedGameMetadata metadata,
            SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        /// <summary>
        /// Fetchs the metadata for all the saved games the local player has.
        /// </summary>
        /// <param name="source">Data source determining platform cache use</param>
        /// <param name="callback">Callback triggered with the metadata.</param>
        void FetchAllSavedGames(
            DataSource source,
            Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);

        /// <summary>
        /// Specified the save game located by the provided metadata should be deleted.
        /// </summary>
        /// <param name="metadata">Metadata.</param>
        void Delete(ISavedGameMetadata metadata);
    }
}
