/*
 * Values shared by the analytics events: the app_info text every event carries.
 */
using UnityEngine;

public static class AnalyticsUtils
{
    /// <summary>
    /// The build's version, platform and bundle id as a JSON object, for example
    /// {"app_version":"3.1.0","platform":"Android","bundle_id":"com.example.callarix"}.
    /// </summary>
    public static string AppInfoJsonString
    {
        get
        {
            return "{\"app_version\":\"" + Escape(Application.version) +
                "\",\"platform\":\"" + Application.platform +
                "\",\"bundle_id\":\"" + Escape(Application.identifier) + "\"}";
        }
    }

    private static string Escape(string text)
    {
        return (text ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
    }
}
