namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Delegate for handling a conflict between the two versions of a saved game..
    /// </summary>
    public delegate void ConflictCallback(
        IConflictResolver resolver,
        ISavedGameMetadata original,
        byte[] originalData,
        ISavedGameMetadata unmerged,
        byte[] unmergedData);
}
