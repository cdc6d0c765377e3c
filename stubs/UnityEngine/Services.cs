// Stand-in for the Unity engine (UnityEngine): not Unity's code; plain behaviour for running the game outside Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed = 0, Skipped = 1, Finished = 2 }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    /// <summary>Stand-in for Unity Ads: every placement is ready, and every ad is watched to the end at once.</summary>
    public static class Advertisement
    {
        /// <summary>Placement ids shown since the scene was loaded, in order.</summary>
        public static readonly List<string> Shown = new List<string>();
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId) => Initialize(gameId, false);
        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }
        public static bool IsReady() => true;
        public static bool IsReady(string placementId) => true;

        public static void Show() => Show(null, null);
        public static void Show(string placementId) => Show(placementId, null);
        public static void Show(string placementId, ShowOptions options)
        {
            string id = placementId ?? "defaultZone";
            Shown.Add(id);
            Debug.Log($"Advertisement shown: {id}");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }

        internal static void Reset() { Shown.Clear(); isInitialized = false; }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok = 0, NotInitialized = 1, AnalyticsDisabled = 2, TooManyItems = 3, SizeLimitReached = 4,
        TooManyRequests = 5, InvalidData = 6, UnsupportedPlatform = 7
    }

    /// <summary>One custom event as the game sent it.</summary>
    public sealed class AnalyticsEvent
    {
        public string Name { get; }
        public IDictionary<string, object> Data { get; }
        public AnalyticsEvent(string name, IDictionary<string, object> data) { Name = name; Data = data; }
    }

    /// <summary>Stand-in for Unity Analytics: events are kept in memory and printed.</summary>
    public static class Analytics
    {
        /// <summary>Events sent since the scene was loaded, in order.</summary>
        public static readonly List<AnalyticsEvent> Events = new List<AnalyticsEvent>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Dictionary<string, object> copy = eventData != null ? new Dictionary<string, object>(eventData) : new Dictionary<string, object>();
            Events.Add(new AnalyticsEvent(customEventName, copy));
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, object> p in copy) parts.Add($"{p.Key}={p.Value}");
            Debug.Log($"Analytics event: {customEventName} {{{string.Join(", ", parts)}}}");
            return AnalyticsResult.Ok;
        }

        internal static void Reset() => Events.Clear();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
        bool hidden { get; }
        DateTime lastReportedDate { get; }
        void ReportProgress(Action<bool> callback);
    }
}
