// Stand-in for VoxelBusters Native Plugins (GameServices): a local player; achievements and scores kept in memory.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eLeaderboardTimeScope
    {
        ALL_TIME
    }

    public static class Achievement
    {
        public delegate void ReportProgressCompletion(bool _success, string _error);
    }

    public static class Score
    {
        public delegate void ReportScoreCompletion(bool _success, string _error);
    }

    public class LocalUser
    {
        public delegate void AuthenticationCompletion(bool _success, string _error);
        public delegate void SignOutCompletion(bool _success, string _error);

        public bool IsAuthenticated { get; private set; }

        public void Authenticate(AuthenticationCompletion _onCompletion)
        {
            // Sign-in always succeeds at once, with no native UI or failure path.
            IsAuthenticated = true;
            if (_onCompletion != null)
            {
                _onCompletion(true, null);
            }
        }

        public void SignOut(SignOutCompletion _onCompletion)
        {
            IsAuthenticated = false;
            if (_onCompletion != null)
            {
                _onCompletion(true, null);
            }
        }

        public override string ToString()
        {
            return "Local Player (authenticated: " + IsAuthenticated + ")";
        }
    }

    public class GameServices
    {
        public delegate void GameServiceViewClosed(string _error);

        public static Dictionary<string, double> AchievementProgress = new Dictionary<string, double>();
        public static Dictionary<string, long> Scores = new Dictionary<string, long>();

        public LocalUser LocalUser { get; } = new LocalUser();

        public bool IsAvailable()
        {
            return true;
        }

        public int GetNoOfStepsForCompletingAchievement(string _achievementGID)
        {
            // Every achievement needs one step here, whatever it is.
            return 1;
        }

        public void ReportProgressWithGlobalID(string _achievementGID, double _progressPercentage, Achievement.ReportProgressCompletion _onCompletion)
        {
            AchievementProgress[_achievementGID] = _progressPercentage;
            if (_onCompletion != null)
            {
                _onCompletion(true, null);
            }
        }

        public void ReportScoreWithGlobalID(string _leaderboardGID, long _value, Score.ReportScoreCompletion _onCompletion)
        {
            Scores[_leaderboardGID] = _value;
            if (_onCompletion != null)
            {
                _onCompletion(true, null);
            }
        }

        public void ShowAchievementsUI(GameServiceViewClosed _onCompletion)
        {
            // The achievements are printed, not shown in a native view, and the view counts as
            // closed without error right away.
            Debug.Log("Achievements:" + string.Concat(AchievementProgress.Select(a => "\n  " + a.Key + ": " + a.Value.ToString("0.#") + "%")));
            if (_onCompletion != null)
            {
                _onCompletion(null);
            }
        }

        public void ShowLeaderboardUIWithGlobalID(string _leaderboardGID, eLeaderboardTimeScope _timeScope, GameServiceViewClosed _onCompletion)
        {
            Debug.Log("Leaderboard " + _leaderboardGID + ": " + (Scores.TryGetValue(_leaderboardGID, out long score) ? score.ToString() : "no score"));
            if (_onCompletion != null)
            {
                _onCompletion(null);
            }
        }
    }
}
