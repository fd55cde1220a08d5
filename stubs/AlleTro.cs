// Stand-in for the native bridge to the phone (AlleTro): analytics, the share sheet, the store, game services and
// native dialogs print their calls. The store is connected and loaded, and has nothing to restore. Sign-in succeeds;
// the player's leaderboard scores are kept in PlayerPrefs as leaderboard.<id>, the best score reported.

using System;
using System.Collections.Generic;
using UnityEngine;

namespace AlleTro
{
    public static class Bridge
    {
        public static event Action onPlayerAuthenticated;
        public static event Action<int> onPlayerScoreLoaded;

        public static bool IsConnected => true;
        public static bool IsStoreLoaded => true;

        private static void Print(string call) => Console.WriteLine("[bridge] " + call);

        public static void logScreenGoogleAnalytics(string screen) => Print($"logScreenGoogleAnalytics({screen})");

        public static void logEventGoogleAnalytics(string category, string action, string label) =>
            Print($"logEventGoogleAnalytics({category}, {action}, {label})");

        public static void startShareIntent(string subject, string text) => Print($"startShareIntent({subject}, {text})");

        public static void UnlockAchievement(string id) => Print($"UnlockAchievement({id})");

        public static void showLeaderboard(string id) => Print($"showLeaderboard({id})");

        public static void restorePurchases() => Print("restorePurchases()");

        public static void reportScore(int score, string id)
        {
            Print($"reportScore({score}, {id})");
            if (score > PlayerPrefs.GetInt("leaderboard." + id))
                PlayerPrefs.SetInt("leaderboard." + id, score);
        }

        public static void initGameCenterManager()
        {
            Print("initGameCenterManager()");
            onPlayerAuthenticated?.Invoke();
        }

        public static void loadPlayerScore(string id)
        {
            Print($"loadPlayerScore({id})");
            onPlayerScoreLoaded?.Invoke(PlayerPrefs.GetInt("leaderboard." + id));
        }
    }

    public class Dialog
    {
        private static readonly List<Dialog> open = new List<Dialog>();

        public event Action<bool> OnComplete;

        public static Dialog Create(string title, string message, string yes, string no)
        {
            Console.WriteLine($"[dialog] {title}: {message} ({yes}/{no})");
            var dialog = new Dialog();
            open.Add(dialog);
            return dialog;
        }

        /// <summary>The player's answer to the oldest open dialog; false when none is open.</summary>
        public static bool AnswerOldest(bool yes)
        {
            if (open.Count == 0)
                return false;
            var dialog = open[0];
            open.RemoveAt(0);
            dialog.OnComplete?.Invoke(yes);
            return true;
        }
    }
}
