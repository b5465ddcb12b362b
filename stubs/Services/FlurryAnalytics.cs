// Stand-in for the KHD Flurry Analytics plugin (KHD.FlurryAnalytics): sessions and events are written to the log; nothing is sent.
using System.Collections.Generic;
using System.Linq;

namespace KHD
{
    public class FlurryAnalytics
    {
        private static readonly FlurryAnalytics instance = new FlurryAnalytics();

        public static FlurryAnalytics Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The API keys and the error flag are ignored and no session is opened, whereas the plugin
        /// starts the Flurry SDK with its platform's key.
        /// </summary>
        public void StartSession(string iOSApiKey, string androidApiKey, bool sendErrorsToFlurry)
        {
            StandIn.ServiceLog.Log("[Flurry] StartSession");
        }

        public void LogEvent(string eventName)
        {
            StandIn.ServiceLog.Log("[Flurry] " + eventName);
        }

        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
        {
            string details = parameters == null ? string.Empty : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
            StandIn.ServiceLog.Log("[Flurry] " + eventName + " {" + details + "}");
        }
    }
}
