/*
 * Manages a time-limited quest event. Start registers the POEvent subclass and starts CheckParse.
 * After a two-second wait, CheckParse fetches the event record, keeps the event disabled while the
 * request is pending, and then copies the dates, quest count, ID and store from the result.
 * InitEvent builds per-event preference keys from the ID, then picks Over, BuyOut or Active and
 * enables or disables the event slot, quest holder and event store to match. UnlockEventReward
 * shows the final furniture gift. Its callback, UnlockComplete, marks the event as purchased and
 * runs InitEvent again, which then switches the event off.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class that stores and manages information about current event.
/// </summary>
public class EventController : Singleton<EventController>
{
    /// <summary>Base price for buying out the last event quest.</summary>
    private const int _basePrice = 1500;

    /// <summary>Number of event quests required to unlock the prize.</summary>
    [SerializeField]
    public int MaxEventLevel = 14;

    /// <summary>Current level / amount of completed quest for this event.</summary>
    public int EventLevel
    {
        get
        {
            // Reads 0 until InitEvent has created the preference, which happens only after a
            // non-empty event ID arrives.
            return eventLevel == null ? default(int) : eventLevel;
        }
        set
        {
            eventLevel.Value = value;
            eventLevel.Save();
        }
    }


    public int MissedEventQuests
    {
        get
        {
            return missedEventQuests == null ? 0 : missedEventQuests;
        }

        set
        {
            // Writes made before InitEvent creates the preference are dropped without any error.
            if (missedEventQuests == null)
            {
                return;
            }

            missedEventQuests.Value = value;
            missedEventQuests.Save();
        }
    }


    /// <summary>Current state of the event.</summary>
    public EventState EventState { get; private set; }

    /// <summary>Event ID of the current event.</summary>
    public string EventID { get; private set; }

    public ObjectiveCharacter ObjectiveCharacter
    {
        get
        {
            return character;
        }
    }

    /// <summary>Date/time that the event will end.</summary>
    private DateTime endDate;
    private DateTime startDate;
    private DateTime contingencyDate;

    /// <summary>Number of event quests the player has completed.</summary>
    private ObservablePrefInt eventLevel;
    private ObservablePrefInt missedEventQuests;
    [SerializeField]
    private ObjectiveCharacter character;

    /// <summary>The quest holder.</summary>
    public QuestHolder EventQuestHolder;

    /// <summary>Store used when buying items for the event.</summary>
    private Scenes eventStore;

    /// <summary>The IDs of the furniture the player can receive for completing the final event quest.</summary>
    [SerializeField]
    private string[] FinalRewardFurnitureIDs;

    private ObservablePrefBool purchasedEvent;
    public bool IsInEventPeriod
    {
        get
        {
            // The start is exclusive and the end inclusive; both are compared against the current
            // local time.
            return DateTime.Now > startDate && DateTime.Now <= endDate;
        }
    }

    private bool completed_this_session;
    private bool purchased;

    public Action onEventInit;

    /// <summary>
    /// Check the Parse server for event data for this season.
    /// </summary>
    /// <returns>IEnumerator.</returns>
    private IEnumerator CheckParse()
    {
        yield return new WaitForSeconds(2f);
        var eventTask = POEvent.GetEventRoutine();
        Debug.Log("Got event, waiting for response.");
        // Marks the event as over and turns it off without the end-of-event message, so nothing
        // stays enabled while the request is pending or if it never finishes.
        EventState = EventState.Over;
        DisableEvent(false);

        while (!eventTask.IsCompleted)
        {
            yield return null;
        }

        if (eventTask.IsFaulted || eventTask.IsCanceled)
        {
            Debug.Log("Failed to get event.");
            EventState = EventState.Over;
            // With checkDisabled set, a player whose event was on in an earlier run sees the
            // end-of-event message once.
            DisableEvent(true);
        }
        else
        {



            this.startDate = eventTask.Result.StartDate;
            this.endDate = eventTask.Result.EndDate;
            this.contingencyDate = eventTask.Result.ContingencyDate;
            MaxEventLevel = eventTask.Result.NumEventQuests;
            EventID = eventTask.Result.ObjectId;
            Debug.Log("Got event ID: " + EventID);

            string eventStoreName = eventTask.Result.EventStore;

            Debug.Log("Got event.");
            // try to convert the store name to the Scene enum:
            if (Enum.IsDefined(typeof(Scenes), eventStoreName))
            {
                this.eventStore = (Scenes)Enum.Parse(typeof(Scenes), eventStoreName);
            }
            else
            {
                this.eventStore = Scenes.None;
                Debug.LogError("Invalid event store: " + eventStoreName);
            }

            this.InitEvent();
        }

    }

    private void InitEvent()
    {

        if (string.IsNullOrEmpty(EventID))
        {
            eventLevel = null;
        }
        else
        {
            // The keys include the event ID, so a new event starts with zero level, zero missed
            // quests and not purchased.
            eventLevel = new ObservablePrefInt(EventID + "_EVENT_LEVEL", 0);
            missedEventQuests = new ObservablePrefInt(EventID + "_MissedEventQuests", 0);
            purchasedEvent = new ObservablePrefBool(("PurchasedEvent_" + EventID), false);



        }




        var currentDate = DateTime.Today;
        DateTime finalEventQuestDate = endDate.AddDays(-1);
        // An event that is already purchased counts as over, even during its dates.
        if (currentDate >= endDate || purchasedEvent)
        {
            DisableEvent(true);
            EventState = EventState.Over;
        }
        else if (currentDate < startDate)
        {
            DisableEvent(true);
            EventState = EventState.Over;
        }
        else if (currentDate == finalEventQuestDate || (currentDate > contingencyDate && (finalEventQuestDate - currentDate).Days < (MaxEventLevel - EventLevel)))
        {
            EnableEvent();
            EventState = EventState.BuyOut;
        }
        else
        {
            EnableEvent();
            EventState = EventState.Active;
        }


    }

    /// <summary>
    /// Enables the event.
    /// </summary>
    private void EnableEvent()
    {
        if (onEventInit != null) onEventInit.Invoke();
        Debug.Log("Enabling event");
        // The saved EventWasOn flag lets a later DisableEvent(true) know the event had been
        // running, so it can show the end message.
        TorvaRa.MKPlayerPrefs.SetBool("EventWasOn", true);
        TorvaRa.MKPlayerPrefs.SetInt("EventShop", (int)this.eventStore);
        TorvaRa.MKPlayerPrefs.Save(true);
        Singleton<StoreSettingsController>.Instance.SetUnlockedForEvent(true, this.eventStore);
        Singleton<QuestController>.Instance.GetEventSlot().DisableSlot = false;
        if (EventQuestHolder != null) EventQuestHolder.gameObject.SetActive(true);
    }

    /// <summary>
    /// Disables the event.
    /// </summary>
    private void DisableEvent(bool checkDisabled = false)
    {
        if (Singleton<QuestController>.Instance.GetEventSlot() != null)
        {
            Singleton<QuestController>.Instance.GetEventSlot().DisableSlot = true;
        }

        if (EventQuestHolder != null) EventQuestHolder.gameObject.SetActive(false);

        // The message is skipped if the player finished the event in this session, because
        // UnlockComplete triggers this path itself.
        if (checkDisabled && TorvaRa.MKPlayerPrefs.GetBool("EventWasOn", false) == true)
        {
            var events = new string[] {
                "EventOver/Text1",
                "EventOver/Text2"
            };

            if (!completed_this_session)
            {
                Singleton<PanelManager>.Instance.GetPanel<SpeechBubblePanel>().ShowMultipleMessages(events, ShopkinRendererController.RendererCharacter.Poppette, null);
            }
        }

        if (checkDisabled)
        {
            // Clearing the flag stops the end message from showing again in later sessions.
            TorvaRa.MKPlayerPrefs.SetBool("EventWasOn", false);
        }

        TorvaRa.MKPlayerPrefs.Save(true);
        Singleton<StoreSettingsController>.Instance.SetUnlockedForEvent(false, this.eventStore);
    }

    private void Start()
    {
        // The POEvent subclass must be registered before CheckParse queries for events.
        Parse.ParseObject.RegisterSubclass<POEvent>();
        if (!IsInEventPeriod) EventState = EventState.Over;

        UnityEngine.Debug.Log("Checking parse");
        StartCoroutine(this.CheckParse());

    }

    /// <summary>
    /// Gets the buy out price for the final quest.
    /// </summary>
    /// <returns>int.</returns>
    public int GetBuyOutPrice()
    {
        // Each completed quest lowers the price by 50. Example: level 14 gives 1500 - 700 = 800.
        return _basePrice - 50 * EventLevel;
    }

    public TimeSpan GetTimeRemainingBeforeLock()
    {
        // Becomes negative once the end time has passed.
        return endDate - DateTime.Now;
    }

    /// <summary>
    /// Makes the player get the final event quest reward.
    /// </summary>
    public void UnlockEventReward(bool purchased = true)
    {
        // Guards against granting the reward twice.
        if (purchasedEvent) return;
        Singleton<PanelManager>.Instance.GetPanel<QuestPanel>().Hide(true);
        Singleton<PanelManager>.Instance.GetPanel<FurnitureGiftPanel>().ShowGift(UnlockComplete, this.FinalRewardFurnitureIDs);

        // Kept in a field so that UnlockComplete, which runs later from the gift panel, knows
        // whether to report a purchase.
        this.purchased = purchased;
    }

    private void UnlockComplete()
    {
        if (purchased)
        {
            CallarixAnalytics.EventBought();
        }

        purchasedEvent.Value = true;
        purchasedEvent.Save();
        completed_this_session = true;
        // Running InitEvent again with purchasedEvent now true moves the event to Over and
        // disables it.
        InitEvent();

        foreach (string id in this.FinalRewardFurnitureIDs)
        {
            Singleton<FurnitureManager>.Instance.UnlockFurniture(id);
        }
    }
}
