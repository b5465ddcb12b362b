// Stand-in for Unity Analytics (UnityEngine.Analytics): events are written to the log; nothing is sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        NotInitialized,
        AnalyticsDisabled,
        TooManyItems,
        SizeLimitReached,
        TooManyRequests,
        InvalidData,
        UnsupportedPlatform
    }

    public enum AcquisitionType
    {
        Soft,
        Premium
    }

    public enum AcquisitionSource
    {
        None,
        Store,
        Earned,
        Promotion,
        Gift,
        RewardedAd,
        TimedReward,
        SocialReward,
        Other
    }

    public static class Analytics
    {
        /// <summary>
        /// Always returns Ok and only logs the event; Unity's can also return other results, such
        /// as AnalyticsDisabled when analytics is turned off.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName)
        {
            StandIn.ServiceLog.Log("[UnityAnalytics] " + customEventName);
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string details = eventData == null ? string.Empty
                : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            StandIn.ServiceLog.Log("[UnityAnalytics] " + customEventName + " {" + details + "}");
            return AnalyticsResult.Ok;
        }
    }

    /// <summary>Unity Analytics' tutorial A/B decision; the stand-in always picks the long tutorial.</summary>
    public static class TutorialManager
    {
        public static bool GetDecision()
        {
            return true;
        }
    }

    /// <summary>Dispatcher of the analytics state machine (its hooks are the project's StateSystemTypes.cs).</summary>
    public interface IFSMDispatcher
    {
    }

    /// <summary>Data store of the analytics state machine.</summary>
    public interface IDataStore
    {
    }
}

namespace UnityEngine.Analytics.Experimental
{
    public static class AnalyticsEvent
    {
        public static AnalyticsResult TutorialStart(string tutorialId = null, IDictionary<string, object> eventData = null)
        {
            return Analytics.CustomEvent("tutorial_start", With(eventData, "tutorial_id", tutorialId));
        }

        public static AnalyticsResult TutorialStep(int stepIndex, string tutorialId = null, IDictionary<string, object> eventData = null)
        {
            var data = With(eventData, "tutorial_id", tutorialId);
            data["step_index"] = stepIndex;
            return Analytics.CustomEvent("tutorial_step", data);
        }

        public static AnalyticsResult TutorialComplete(string tutorialId = null, IDictionary<string, object> eventData = null)
        {
            return Analytics.CustomEvent("tutorial_complete", With(eventData, "tutorial_id", tutorialId));
        }

        private static Dictionary<string, object> With(IDictionary<string, object> eventData, string key, object value)
        {
            var data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            if (value != null)
                data[key] = value;
            return data;
        }
    }
}
