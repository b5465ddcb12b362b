/*
 * Parse object for the "Events" class. It exposes start, end and contingency dates, a count of
 * event quests, a store name and a debug version as typed properties, each reading and writing its
 * named field through GetProperty and SetProperty. GetEventRoutine calls a cloud function with the
 * current game version and returns a task that resolves to a POEvent. It does not wait for the
 * call itself, so callers must await or continue the task to get the event and to see any failure.
 */
using System;
using Parse;
using System.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;
using Callarix.Constants;

[ParseClassName ("Events")]
public class POEvent : ParseObject
{
    [ParseFieldName ("StartDate")]
    public DateTime StartDate
    {
        get
        {
            return
            GetProperty<DateTime> ("StartDate");
        }
        set
        {
            SetProperty<DateTime> (value, "StartDate");
        }
    }

    [ParseFieldName ("EndDate")]
    public DateTime EndDate
    {
        get
        {
            return
            GetProperty<DateTime> ("EndDate");
        }
        set
        {
            SetProperty<DateTime> (value, "EndDate");
        }
    }

    [ParseFieldName ("ContingencyDate")]
    public DateTime ContingencyDate
    {
        get
        {
            return
            GetProperty<DateTime> ("ContingencyDate");
        }
        set
        {
            SetProperty<DateTime> (value, "ContingencyDate");
        }
    }

    [ParseFieldName ("NumEventQuests")]
    public int NumEventQuests
    {
        get
        {
            return
            GetProperty<int> ("NumEventQuests");
        }
        set
        {
            SetProperty<int> (value, "NumEventQuests");
        }
    }

    [ParseFieldName ("EventStore")]
    public string EventStore
    {
        get
        {
            return
            GetProperty<string> ("EventStore");
        }
        set
        {
            SetProperty<string> (value, "EventStore");
        }
    }

    [ParseFieldName ("Debug_Version")]
    public string Debug_Version
    {
        get
        {
            return
            GetProperty<string> ("Debug_Version");
        }
        set
        {
            SetProperty<string> (value, "Debug_Version");
        }
    }

    public static Task<POEvent> GetEventRoutine ()
    {
        Debug.Log ("Requeting event with version: " + General.CurrentGameVersion);
        // The game version is the only parameter sent to the cloud function.
        IDictionary<string, object> parameters = new Dictionary<string, object>
        {
            { "version", General.CurrentGameVersion }
        };

        // The cloud function name comes from the shared constants, and the result is typed as
        // POEvent.
        return ParseCloud.CallFunctionAsync<POEvent> (Callarix.Constants.Parse.CloudCode.CheckEvents, parameters);
    }
}
