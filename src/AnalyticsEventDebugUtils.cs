/*
 * Formats analytics event parameters for log lines.
 */
using System.Collections.Generic;
using System.Text;

public static class AnalyticsEventDebugUtils
{
    /// <summary>
    /// Gives "{key: value, key: value}" in the dictionary's order; null gives "{}".
    /// </summary>
    public static string EventParametersToString(Dictionary<string, object> eventParameters)
    {
        StringBuilder text = new StringBuilder("{");
        if (eventParameters != null)
        {
            bool first = true;
            foreach (KeyValuePair<string, object> pair in eventParameters)
            {
                if (!first)
                    text.Append(", ");
                text.Append(pair.Key).Append(": ").Append(pair.Value == null ? "null" : pair.Value.ToString());
                first = false;
            }
        }
        text.Append("}");
        return text.ToString();
    }
}
