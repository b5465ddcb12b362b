using TorvaRa;
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GiftController : Singleton<GiftController>
{
    private const string LAST_GIFT_TIME = "LastGiftTime";

    public enum GiftState { Hidden, Disabled, Enabled }

    [SerializeField]
    private BetterButton giftButton;
    private Animator giftButtonAnimator;

    [SerializeField]
    private TextMeshProUGUI giftTimeText;
    private DateTime lastGiftTime;

    [SerializeField, Header("Testing Tools")]
    private bool testGiftReady;

    private bool lockButtonPress = false;
    private GiftState giftState = GiftState.Hidden;
    private bool claimingGift;

    public BetterButton GiftButton { get { return giftButton; } }

    protected override void Initialize()
    {
        base.Initialize();

        // With no saved value, a year 2000 default is used, so the first gift is ready.
        lastGiftTime = MKPlayerPrefs.GetDate(LAST_GIFT_TIME, DateTime.Parse("2000-01-01T01:00:00.000"));
        giftButtonAnimator = giftButton.GetComponent<Animator>();
    }

    private void Start()
    {
        // fix an occasional problem where this is true when we return to Shopville or a shopkin street
        if(IsGiftReady())
        {
            claimingGift = false;
        }
    }

    private void Update()
    {
        // This runs every frame, so the interactable state, pulse and countdown follow the clock
        // without a timer.
        ConfigureGift(IsGiftReady());
    }

    /// <summary>
    /// For the Gift, it's not like other cases where we can call Stop, and Start, etc since it's not an standard Coroutine.
    /// You can use MKSchedule to make this pseudostopping more elegant, but this is fine.
    /// </summary>
    public void ResetGiftTime()
    {
        lastGiftTime = DateTime.Parse("2000-01-01T01:00:00.000");
    }

    /// <summary>
    /// Sets the state of the gift button, including the pulsing, and time remaining text.
    /// </summary>
    /// <param name="giftIsReady"></param>
    private void ConfigureGift(bool giftIsReady)
    {
        if (giftButton.gameObject.activeSelf)
        {
            giftButton.Interactable = giftIsReady;
            // While a claim is in progress the button stays interactable but does not pulse.
            giftButton.Pulsing = giftIsReady && ! claimingGift;
        }

        if (!giftIsReady)
        {
            giftTimeText.SetText(HowLongUntilGift());
        }

        // The countdown is only visible while the gift is not ready.
        giftTimeText.gameObject.SetActive(!giftIsReady);
    }

    /// <summary>
    /// Returns the time remaining since the last gift time with all time objects
    /// </summary>
    /// <returns></returns>
    private string HowLongUntilGift()
    {
        // The remaining time is last gift time + GiftWaitMins - now. For example, a 60 minute wait
        // with a claim 45 minutes ago shows 15 minutes; the 2 is passed through to TimeFormatter.
        return TimeFormatter.GetString(lastGiftTime.AddMinutes(Singleton<MasterController>.Instance.GlobalSettings.GiftWaitMins).Subtract(DateTime.Now), 2);
    }

    ///<summary>
    /// Determines if the gift is ready to claim, used elsewhere.
    /// </summary>
    public bool IsGiftReady()
    {
        // they might be using an old cached master data version for the gift, so just default if we don't have anything
        if(Singleton<MasterController>.Instance == null || Singleton<MasterController>.Instance.GlobalSettings == null)
        {
            // Without master settings the gift is never ready.
            return false;
        }

        // The check is strictly greater than the wait, so at exactly GiftWaitMins the gift is not
        // yet ready.
        if (DateTime.Now.Subtract(lastGiftTime).TotalMinutes > Singleton<MasterController>.Instance.GlobalSettings.GiftWaitMins)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// If the gift is the ready, it claims it when you press this button.
    /// </summary>
    public void GiftButtonPressed()
    {
        if(lockButtonPress)
        {
            return;
        }

        // The lock is set before the claim, so a second press within 3s does nothing even when no
        // gift was ready.
        lockButtonPress = true;

        if (IsGiftReady())
        {
            ClaimGift();
        }

        // prevents multiple button presses
        StartCoroutine(UnlockGiftButtonIE());
    }

    private IEnumerator UnlockGiftButtonIE()
    {
        yield return new WaitForSeconds(3f);

        lockButtonPress = false;
    }

    private void ClaimGift()
    {
        Singleton<NotificationManager>.Instance.ScheduleNotification(NotificationId.GiftBox);
        Singleton<QuestController>.Instance.AddProgress(ObjectiveType.Common_OpenGift);

        //turn the pulsing off since we are claiming it, will come back on as part of SetNextGiftUnlock() which will fire off as a callback after the panel
        claimingGift = true;

        // SetNextGiftUnlock runs only when the panel calls back; until then, lastGiftTime is
        // unchanged and nothing is saved.
        Singleton<PanelManager>.Instance.GetPanel<GiftOpenPanel>().ShowGift(SetNextGiftUnlock, GiftOpenPanel.GiftType.Coins, 0, 0, 0, false);

        // now hide it
        StartCoroutine(HideGiftButtonDelayed());

    }

    /// <summary>
    /// used for claiming gift, both animates the button and hides it after a short delay
    /// </summary>
    /// <returns></returns>
    private IEnumerator HideGiftButtonDelayed()
    {
        HideGiftButton();

        // Closes the Button
        yield return new WaitForSeconds(0.3f);

        giftButtonAnimator.ResetTrigger("ClickButton");
        giftButtonAnimator.SetTrigger("CloseMe");
    }

    public void HideGiftButton()
    {
        giftButton.gameObject.SetActive(false);
    }

    public void ShowGiftButton()
    {
        if(!giftButton.gameObject.activeInHierarchy)
        {
            giftButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// This is called from where ever our overworld is and checks if the gift button should be visible
    /// </summary>
    public void CheckForShowGiftIcon()
    {
        if(Singleton<TutorialManager>.Instance.IsTutorialActive)
        {
            HideGiftButton();
        }
        else
        {
            ShowGiftButton();
        }
    }

    /// <summary>
    /// Sets the next interval of time available for a gift. Here we are also handling the timing and state of the Gift Color.
    /// </summary>
    private void SetNextGiftUnlock()
    {
        lastGiftTime = DateTime.Now;

        // The time is stored as culture-free text, which Initialize reads back with GetDate.
        MKPlayerPrefs.SetDate(LAST_GIFT_TIME, lastGiftTime);
        MKPlayerPrefs.Save(true);

        // this is used to pulse the button, we want it to start pulsing now that we can watch again
        claimingGift = false;

        // show the notification we have a present
        Singleton<NotificationManager>.Instance.ScheduleNotification(NotificationId.GiftBox);

    }
}
