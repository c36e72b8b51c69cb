// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi). No games service
// can be reached here: the local player signs in, scores and achievement progress are kept in
// memory, and the achievements and leaderboard screens are printed.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }

    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }

    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }

    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }

    public class LeaderboardScoreData
    {
        public IScore PlayerScore { get; internal set; }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesScore : IScore
    {
        public long value { get; internal set; }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds and calls back at once here, whereas the real service can
            // fail.
            authenticated = true;
            callback(true);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        internal static PlayGamesPlatform instance;
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        readonly SortedDictionary<string, long> scores = new SortedDictionary<string, long>();
        readonly SortedDictionary<string, double> achievements = new SortedDictionary<string, double>();

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null)
            {
                instance = new PlayGamesPlatform();
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback(user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                long best;
                scores[board] = scores.TryGetValue(board, out best) ? Math.Max(best, score) : score;
            }
            callback(user.authenticated);
        }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            long stored;
            // An unknown board gives 0, and start, rowCount, collection and timeSpan are ignored;
            // the real call sends them to the server.
            scores.TryGetValue(leaderboardId, out stored);
            LeaderboardScoreData data = new LeaderboardScoreData();
            data.PlayerScore = new PlayGamesScore { value = stored };
            callback(data);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements screen:");
            foreach (KeyValuePair<string, double> a in achievements)
            {
                Debug.Log("  " + a.Key + " " + a.Value + "%");
            }
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            long stored;
            scores.TryGetValue(leaderboardId, out stored);
            Debug.Log("Leaderboard " + leaderboardId + ": local player " + stored);
        }
    }
}
