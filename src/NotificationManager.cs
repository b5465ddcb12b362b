/*
 * Local notifications: the gift-box reminder when the next gift is due and the daily quest
 * reminder, handed to the phone's scheduler (LocalNotifications), where a new one replaces the
 * pending one of its id. Registering asks the device once for permission to notify and remembers
 * that it was asked.
 */
using System;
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

    public bool IsRegistered
    {
        get { return MKPlayerPrefs.GetBool(RegisteredKey, false); }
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

        LocalNotifications.RequestPermission();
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

        LocalNotifications.Schedule(id.ToString(), due);
    }

    public void CancelNotification(NotificationId id)
    {
        LocalNotifications.Cancel(id.ToString());
    }
}
