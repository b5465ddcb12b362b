/*
 * Configures, as a Unity asset, a backend that forwards analytics to the Flurry singleton.
 * InitSession starts a session only when both platform keys are filled in, and ReportEvent passes
 * plain events straight through but turns detail values into strings first.
 */
using System.Collections.Generic;
using KHD;
using UnityEngine;

namespace TorvaRa
{
    [CreateAssetMenu(fileName = "FlurryModule", menuName = "TorvaRa/Analytics/Flurry")]
    public class FlurryAnalyticsModule : MKAnalyticsModule
    {
        [SerializeField] protected string iosKey;
        [SerializeField] protected string androidKey;
        
        public override void InitSession()
        {
            // Both keys must be set, even though a device runs only one platform; if either is
            // empty, an error is logged and no session is started.
            if (string.IsNullOrEmpty(iosKey) || string.IsNullOrEmpty(androidKey))
            {
                MKLog.LogError("Analytics Keys not set on Flurry Module", null);
                return;
            }
            FlurryAnalytics.Instance.StartSession(iosKey, androidKey, false);
        }

        public override void ReportEvent(string eventName)
        {
            FlurryAnalytics.Instance.LogEvent(eventName);
        }

        public override void ReportEvent(string eventName, Dictionary<string, object> eventDetails)
        {
            // Convert to Dictionary<string, string>
            var convertedParams = new Dictionary<string, string>();
            foreach (var key in eventDetails.Keys)
            {
                // Each value becomes its ToString text, so 42 becomes "42" and true becomes
                // "True".
                convertedParams[key] = eventDetails[key].ToString();
            }
            
            FlurryAnalytics.Instance.LogEventWithParameters(eventName, convertedParams);
        }
    }
}
