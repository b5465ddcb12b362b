/*
 * Fetches from the server the newest announcement (news text) and the newest game alert (a
 * cross-promotion, disclaimer or limited offer) that the player has not seen, and shows them when
 * the hub asks. Each is asked for with the date of the last one shown, so every item is shown once.
 * Without a connection nothing is ready and the hub goes on to its next popup.
 */
using System;
using System.Threading.Tasks;
using Callarix.Constants;
using Callarix.Constants.Parse;
using Parse;
using TorvaRa;
using UnityEngine;

public class AnnouncementManager : MonoBehaviour
{
    public const string LastAnnouncementDateKey = "AnnouncementManager_LastAnnouncementDate";
    public const string LastGameAlertDateKey = "AnnouncementManager_LastGameAlertDate";

    /// <summary>
    /// The screen that shows a cross-promotion alert.
    /// </summary>
    [SerializeField]
    private UI_Game_Announcement_Screen gameAnnouncementScreen;

    private Task<POAnnouncement> announcementTask;
    private Task<PONotification> gameAlertTask;
    private POAnnouncement announcement;
    private PONotification gameAlert;

    private void Start()
    {
        GetAnnouncement();
        GetGameAlert();
    }

    /// <summary>
    /// Asks the server for an announcement newer than the last one shown.
    /// </summary>
    public void GetAnnouncement()
    {
        announcement = null;
        announcementTask = null;
        if (!General.InternetStatus())
        {
            return;
        }

        ParseObject.RegisterSubclass<POAnnouncement>();
        announcementTask = POAnnouncement.GetLatestAnnouncement(MKPlayerPrefs.GetDate(LastAnnouncementDateKey, DateTime.MinValue));
    }

    /// <summary>
    /// Asks the server for a game alert newer than the last one shown.
    /// </summary>
    public void GetGameAlert()
    {
        gameAlert = null;
        gameAlertTask = null;
        if (!General.InternetStatus())
        {
            return;
        }

        ParseObject.RegisterSubclass<PONotification>();
        gameAlertTask = ParseUtil.GetRoutine<PONotification>(MKPlayerPrefs.GetDate(LastGameAlertDateKey, DateTime.MinValue), CloudCode.CheckGameAlerts);
    }

    public bool IsAnnouncementReady()
    {
        if (announcement == null)
        {
            announcement = Collect(announcementTask);
        }
        return announcement != null && !string.IsNullOrEmpty(announcement.Announcement);
    }

    /// <summary>
    /// Ready when an alert came back and, if it gives a promotion period, today is inside it.
    /// </summary>
    public bool IsAlertReady()
    {
        if (gameAlert == null)
        {
            gameAlert = Collect(gameAlertTask);
        }
        if (gameAlert == null)
        {
            return false;
        }

        DateTime now = DateTime.Now;
        DateTime start = gameAlert.PromotionStartDate;
        DateTime end = gameAlert.PromotionEndDate;
        bool started = start == default(DateTime) || start <= now;
        bool notEnded = end == default(DateTime) || now <= end;
        return started && notEnded;
    }

    public void ShowAnnouncement()
    {
        if (!IsAnnouncementReady())
        {
            return;
        }

        POAnnouncement shown = announcement;
        announcement = null;
        announcementTask = null;
        MarkShown(LastAnnouncementDateKey, shown.CreatedAt);

        Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(shown.Title ?? string.Empty, shown.Announcement);
    }

    /// <summary>
    /// A cross-promotion opens the game announcement screen; other alerts are shown as a message.
    /// </summary>
    public void ShowGameAlert()
    {
        if (!IsAlertReady())
        {
            return;
        }

        PONotification shown = gameAlert;
        gameAlert = null;
        gameAlertTask = null;
        MarkShown(LastGameAlertDateKey, shown.CreatedAt);

        if (shown.GetType() == PONotification.NotificationType.CrossPromotion && gameAnnouncementScreen != null)
        {
            gameAnnouncementScreen.ShowGameAnnouncementScreen(shown);
        }
        else
        {
            Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(shown.Title ?? string.Empty, shown.Message ?? string.Empty);
        }
    }

    /// <summary>
    /// The answer of a finished call, or null while it runs or when it failed (no new item, no
    /// connection).
    /// </summary>
    private static T Collect<T>(Task<T> task) where T : class
    {
        if (task == null || !task.IsCompleted)
        {
            return null;
        }
        if (task.IsFaulted || task.IsCanceled)
        {
            return null;
        }
        return task.Result;
    }

    private static void MarkShown(string key, DateTime? createdAt)
    {
        MKPlayerPrefs.SetDate(key, createdAt ?? DateTime.Now);
        MKPlayerPrefs.Save();
    }
}
