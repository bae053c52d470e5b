// Stand-in of the Play Games sign-in and scores service: the player signs in at once, scores and
// achievement progress are kept here and printed; no server is reached.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        readonly LocalUser user = new LocalUser();
        /// <summary>The player's best score on each leaderboard.</summary>
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        /// <summary>Each achievement's progress, in percent.</summary>
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        /// <summary>
        /// The configuration is ignored here, while the plug-in builds its client from it.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(); }

        public static PlayGamesPlatform Activate()
        {
            if (instance == null) instance = new PlayGamesPlatform();
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!scores.TryGetValue(board, out long best) || score > best) scores[board] = score;
            Console.WriteLine("score reported: " + score + " to " + board);
            // The callback runs at once with true, before this method returns; the plug-in calls
            // it later, after the server answers.
            callback(true);
        }

        public void ReportProgress(string achievementID, double percent, Action<bool> callback)
        {
            progress[achievementID] = percent;
            Console.WriteLine("achievement reported: " + achievementID + " " + percent + "%");
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("leaderboard shown:");
            foreach (var pair in scores) Console.WriteLine("  " + pair.Key + ": " + pair.Value);
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Console.WriteLine("signed in");
                callback(true);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}
