/*
 * Builds the shared parameter set for cloud-function calls and invokes the named function
 * asynchronously, returning its task. Both overloads send the game version and a platform tag; one
 * also sends the last check date and the other sends a language.
 */
using Parse;
using Callarix.Constants;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class ParseUtil : MonoBehaviour {

    //Common functionality put in one place - calling parse routines should go through here
    public static Task<T> GetRoutine<T>(DateTime lastCheckDate, string routine)
    {
        // Any platform other than Android, including the editor and desktop builds, is reported as
        // ios.
        string platform = "ios";
        if (Application.platform == RuntimePlatform.Android)
        {
            platform = "android";
        }

        IDictionary<string, object> parameters = new Dictionary<string, object>
        {
            {"version", Callarix.Constants.General.CurrentGameVersion },
            {"lastDateChecked", lastCheckDate },
            {"platform", platform }
        };

        // Nothing waits here; callers poll or await the returned task and handle failures
        // themselves.
        return ParseCloud.CallFunctionAsync<T>(routine, parameters);
    }

    //Overloaded with language instead of lastDateChecked for IAP specials
    public static Task<T> GetRoutine<T>(string language, string routine)
    {
        string platform = "ios";
        if (Application.platform == RuntimePlatform.Android)
        {
            platform = "android";
        }

        IDictionary<string, object> parameters = new Dictionary<string, object>
        {
            {"version", Callarix.Constants.General.CurrentGameVersion },
            {"platform", platform },
            {"language", language }
        };

        return ParseCloud.CallFunctionAsync<T>(routine, parameters);
    }
} 
