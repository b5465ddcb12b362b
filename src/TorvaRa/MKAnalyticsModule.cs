/*
 * Abstract ScriptableObject contract for analytics backends: starting a session and reporting
 * named events, with or without detail values.
 */
using System.Collections.Generic;
using KHD;
using UnityEngine;

namespace TorvaRa
{
    public abstract class MKAnalyticsModule : ScriptableObject
    {
        public abstract void InitSession();
        
        public abstract void ReportEvent(string eventName);
        
        public abstract void ReportEvent(string eventName, Dictionary<string, object> eventDetails);
    }
}
