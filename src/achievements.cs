/*
 * Uses Unity's Social API with Google Play Games as the backing platform. The first Awake
 * configures and activates the platform. Static helpers sign the user in, report a leaderboard
 * score, unlock achievements and open the leaderboard. Most of these do nothing while no user is
 * authenticated; showGCLeaderboard authenticates first instead.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class achievements : MonoBehaviour
{
    /// <summary>
    /// The flag is static, so the platform is activated once per run even if this component is
    /// created again or appears twice.
    /// </summary>
    private static bool isInitialized = false;

    void Awake()
    {
        if (!isInitialized)
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(config);
            // Activate the Google Play Games platform
            PlayGamesPlatform.Activate();
            isInitialized = true;
        }
    }

    public static void logIn()
    {
        if (!Social.localUser.authenticated)
            Social.localUser.Authenticate((bool call) =>
            {
            });
    }

    public static void sendScore()
    {
        if (Social.localUser.authenticated)
        {
            long goldScore = 0;
            // The score is the sum of bestScore over the first levelCount levels. For example,
            // best scores of 10, 20 and 30 report 60.
            for (int i = 0; i < globalManager.levelCount; i++)
            {
                goldScore += globalManager.pkflightData.levels[i].bestScore;
            }

            Social.ReportScore(goldScore, "LEADERBOARD_ID_PLACEHOLDER", (bool callbackSendGK) =>
            {
            });
        }
    }

    public static void setAchievement(string achievementID)
    {

        if (Social.localUser.authenticated)
        {
            // GetInt returns 0 for a missing key. The achievement ID is used as the key and set to
            // 1 only after a successful report, so a failed report is tried again on the next
            // call.
            if (PlayerPrefs.GetInt(achievementID) != 1)
                Social.ReportProgress(achievementID, 100, (bool result) =>
                {

                    if (result)
                    {
                        PlayerPrefs.SetInt(achievementID, 1);
                    }

                });
        }
    }




    public static void showGCLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            Social.localUser.Authenticate((bool call) =>
            {

                // The leaderboard opens only if authentication succeeds.
                if (call)
                {
                    Social.ShowLeaderboardUI();
                }

            });
        }
    }
}
