// Stand-in for the Unity engine: the Social API with a local sign-in. Scores and achievements are
// kept in memory; callbacks run at once; the leaderboard and achievement screens print what is stored.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public enum UserScope { Global, FriendsOnly }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string id { get; }
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        UserScope userScope { get; set; }
        IScore localUserScore { get; }
        void LoadScores(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
        DateTime lastReportedDate { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static readonly LocalUser _user = new LocalUser();
        private static readonly Dictionary<string, long> _scores = new Dictionary<string, long>();
        private static readonly Dictionary<string, Achievement> _achievements = new Dictionary<string, Achievement>();

        public static ILocalUser localUser { get { return _user; } }

        public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            _scores[board] = score;
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            _achievements[achievementID] = new Achievement { id = achievementID, percentCompleted = progress, lastReportedDate = DateTime.Now };
            callback?.Invoke(true);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback?.Invoke(new List<Achievement>(_achievements.Values).ToArray());
        }

        public static void ShowLeaderboardUI()
        {
            UnityHost.Print("Leaderboards:" + (_scores.Count == 0 ? " (none)" : ""));
            foreach (KeyValuePair<string, long> s in _scores) UnityHost.Print("  " + s.Key + ": " + s.Value);
        }

        public static void ShowAchievementsUI()
        {
            UnityHost.Print("Achievements:" + (_achievements.Count == 0 ? " (none)" : ""));
            foreach (Achievement a in _achievements.Values)
                UnityHost.Print("  " + a.id + ": " + a.percentCompleted.ToString(CultureInfo.InvariantCulture) + "%" + (a.completed ? " completed" : ""));
        }

        internal static void Clear()
        {
            _user.authenticated = false;
            _scores.Clear();
            _achievements.Clear();
        }

        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public string id { get { return "local"; } }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        private class Score : IScore
        {
            public string userID { get; set; }
            public long value { get; set; }
        }

        private class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
            public UserScope userScope { get; set; }
            public IScore localUserScore { get; private set; }

            public void LoadScores(Action<bool> callback)
            {
                _scores.TryGetValue(id ?? "", out long value);
                localUserScore = new Score { userID = _user.id, value = value };
                callback?.Invoke(true);
            }
        }

        private class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public bool completed { get { return percentCompleted >= 100.0; } }
            public DateTime lastReportedDate { get; set; }
        }
    }
}
