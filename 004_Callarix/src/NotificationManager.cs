/*
 * Local notifications: the gift-box reminder when the next gift is due and the daily quest
 * reminder. There is no device to show them here, so each scheduled notice is kept (one per id, a
 * new one replacing the old) and logged. Registering asks the device once for permission to notify
 * and remembers the answer.
 */
using System;
using System.Collections.Generic;
using TorvaRa;
using UnityEngine;

public class NotificationManager : Singleton<NotificationManager>
{
    public const string RegisteredKey = "NotificationManager_Registered";

    /// <summary>
    /// Hour of the day the daily quest reminder comes.
    /// </summary>
    [SerializeField]
    private int dailyQuestHour = 9;

    private readonly Dictionary<NotificationId, DateTime> scheduled = new Dictionary<NotificationId, DateTime>();

    public bool IsRegistered
    {
        get { return MKPlayerPrefs.GetBool(RegisteredKey, false); }
    }

    /// <summary>
    /// When each pending notification is due.
    /// </summary>
    public IDictionary<NotificationId, DateTime> Scheduled
    {
        get { return scheduled; }
    }

    /// <summary>
    /// Asks the device for permission to notify, once; later calls do nothing.
    /// </summary>
    public void CheckRegisterForNotifications()
    {
        if (IsRegistered)
        {
            return;
        }

        Debug.Log("[Notifications] registering for local notifications");
        MKPlayerPrefs.SetBool(RegisteredKey, true);
        MKPlayerPrefs.Save();
    }

    /// <summary>
    /// Schedules the notification of that id, replacing any pending one: the gift box when the gift
    /// wait is over, the daily quest at the set hour of the next day.
    /// </summary>
    public void ScheduleNotification(NotificationId id)
    {
        DateTime due;
        switch (id)
        {
            case NotificationId.GiftBox:
                GlobalSettings settings = Singleton<MasterController>.Instance != null ? Singleton<MasterController>.Instance.GlobalSettings : null;
                due = DateTime.Now.AddMinutes(settings != null ? settings.GiftWaitMins : 0);
                break;
            default:
                due = DateTime.Today.AddDays(1).AddHours(dailyQuestHour);
                break;
        }

        scheduled[id] = due;
        Debug.Log("[Notifications] " + id + " scheduled for " + due.ToString("yyyy-MM-dd HH:mm"));
    }

    public void CancelNotification(NotificationId id)
    {
        if (scheduled.Remove(id))
        {
            Debug.Log("[Notifications] " + id + " cancelled");
        }
    }
}
