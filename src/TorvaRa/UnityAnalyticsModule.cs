/*
 * Unity Analytics back end for the TorvaRa analytics system, creatable as an asset from the
 * TorvaRa/Analytics/Unity menu. Both ReportEvent overloads log the event to the console and
 * forward it as Analytics.CustomEvent, but only when StandardEventNames says the name is not
 * standard. Standard names are neither logged nor sent by this module.
 */
using UnityEngine;
using UnityEngine.Analytics;

namespace TorvaRa
{	
	[CreateAssetMenu(fileName = "UnityModule", menuName = "TorvaRa/Analytics/Unity")]	
	public class UnityAnalyticsModule : MKAnalyticsModule
	{	
		public override void InitSession()
		{
			
		}

        public override void ReportEvent(string eventName)
		{
			if (StandardEventNames.IsStandardEvent(eventName) == false)
			{	
				UnityEngine.Debug.Log("[Analytics Event]" + eventName);
				UnityEngine.Analytics.Analytics.CustomEvent(eventName);
			}

		}

        public override void ReportEvent(string eventName, System.Collections.Generic.Dictionary<string, object> eventDetails)
		{
			if (StandardEventNames.IsStandardEvent(eventName) == false)
			{	
                UnityEngine.Debug.Log("[Analytics Event]" + eventName + ": " + AnalyticsEventDebugUtils.EventParametersToString(eventDetails));
				UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventDetails);
			}

		}
	}
}
