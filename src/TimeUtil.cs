/*
 * Formats a number of seconds as a two-digit hours, minutes and seconds string.
 */
using System;
using UnityEngine;

public class TimeUtil : MonoBehaviour
{
    public static string SecondsToHMS(float seconds)
    {
        var t = TimeSpan.FromSeconds(seconds);
        // Whole days are dropped because Hours is 0 to 23, so 90000 seconds (25 hours) prints as
        // 01:00:00.
        return String.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
    }
}
