/// <summary>
/// Gathers ten achievement identifiers and one leaderboard identifier as string constants, so
/// callers refer to each one by field name. Because they are const, the compiler copies each value
/// into every calling assembly, so changing one means rebuilding those callers.
/// </summary>
public static class GPGSIds
{
    public const string achievement_madman = "<ACHIEVEMENT_MADMAN_ID>";
    public const string achievement_amateur_of_the_horizontal_bar = "<ACHIEVEMENT_AMATEUR_OF_THE_HORIZONTAL_BAR_ID>";
    public const string achievement_faster_than_the_wind = "<ACHIEVEMENT_FASTER_THAN_THE_WIND_ID>";
    public const string achievement_amateur = "<ACHIEVEMENT_AMATEUR_ID>";
    public const string achievement_seasoned = "<ACHIEVEMENT_SEASONED_ID>";
    public const string achievement_experienced = "<ACHIEVEMENT_EXPERIENCED_ID>";
    public const string achievement_amateur_of_rotation = "<ACHIEVEMENT_AMATEUR_OF_ROTATION_ID>";
    public const string achievement_master = "<ACHIEVEMENT_MASTER_ID>";
    public const string achievement_newbie = "<ACHIEVEMENT_NEWBIE_ID>";
    public const string leaderboard_best_scores = "<LEADERBOARD_BEST_SCORES_ID>";
    public const string achievement_jumper = "<ACHIEVEMENT_JUMPER_ID>";
}
