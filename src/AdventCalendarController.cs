/*
 * Runs a daily reward calendar: a reward can be claimed at most once per calendar day, starting
 * once the tutorial is complete, until a fixed cutoff day, and while unclaimed entries remain.
 * CheckAventCalendar decides whether to open the calendar panel. ClaimReward hands the next reward
 * to Reward.Claim and only advances the saved progress from that reward's completion callback.
 * After the last reward it also grants a piece of furniture. Progress is kept in two
 * preference-backed observables, the last claim time and the claim count, which Initialize
 * creates.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Class that manages the Advent Calendar event for Christmas 2017.
/// </summary>
public class AdventCalendarController : PersistentSingleton<AdventCalendarController>
{
    /// <summary>
    /// Preference keys for the saved progress; renaming either one makes existing players start the
    /// calendar again from zero.
    /// </summary>
    public const string LAST_UNLOCK_DATE = "advent_calendar_last_unlock_date";
    public const string UNLOCK_COUNT = "advent_calendar_unlock_count";
    private Observable<DateTime> lastUnlockDate;
    private Observable<int> unlockCount;

    /// <summary>
    /// Calendar entries in claim order; the saved claim count is the index of the next reward to
    /// give out.
    /// </summary>
    [SerializeField]
    private Reward[] rewards;
    [SerializeField]

    private string calendarFurnitureId;



    public int UnlockCount
    {
        get
        {
            return unlockCount.Value;
        }
    }

    public Reward[] Rewards
    {
        get
        {
            return rewards;
        }
    }



    protected override void Initialize()
    {
        base.Initialize();

        // With the default of DateTime.MinValue, a player who has never claimed passes the
        // once-per-day test on the first check.
        lastUnlockDate = new ObservablePrefDateTime(LAST_UNLOCK_DATE, DateTime.MinValue);
        unlockCount = new ObservablePrefInt(UNLOCK_COUNT, 0);
    }

    /// <summary>
    /// Opens the panel and returns true only when four things hold: the tutorial is complete, today
    /// is a later calendar day than the last claim, today is before the cutoff, and rewards are
    /// left; otherwise it returns false without side effects.
    /// </summary>
    public bool CheckAventCalendar()
    {
        if (Singleton<TutorialManager>.Instance.IsTutorialComplete)
        {
            if (DateTime.Now.Date > lastUnlockDate.Value.Date)
            {
                if (DateTime.Now.Date < new DateTime(2018, 01, 10))
                {
                    if (unlockCount.Value < rewards.Length)
                    {
                        Singleton<PanelManager>.Instance.ShowPanel<AdventCalendarPanel>();
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public void ClaimReward()
    {
        // Example: with 24 rewards and 23 claimed, 23 + 1 >= 24, so this is the final reward and
        // the furniture gift follows it.
        if ((unlockCount + 1) >= rewards.Length)
        {
            rewards[UnlockCount].Claim(() =>
            {
                MarkRewardClaimed();
                FinishedAdvent();
            });
        }
        else
        {
            rewards[unlockCount].Claim(MarkRewardClaimed);
        }
    }

    /// <summary>
    /// Stores the time of the claim and moves the index on; CheckAventCalendar compares only the
    /// date part of this time.
    /// </summary>
    private void MarkRewardClaimed()
    {
        lastUnlockDate.Value = DateTime.Now;
        unlockCount.Value++;
    }

    public void FinishedAdvent()
    {
        // The furniture is unlocked only after the gift panel calls back, not when the gift is
        // first shown.
        Singleton<PanelManager>.Instance.GetPanel<FurnitureGiftPanel>().ShowGift(() =>
        {
            Singleton<FurnitureManager>.Instance.UnlockFurniture(calendarFurnitureId);
        }, new string[] { calendarFurnitureId });
    }

    [SerializeField]
	private string[] christmasTextKeys;

	public void ShowEventSpeechBubble()
	{
		// Shows the configured text keys one after another as messages from Poppette, then opens
		// the event sub-panel of the quest panel.
		Singleton<PanelManager>.Instance.GetPanel<SpeechBubblePanel>().ShowMultipleMessages(christmasTextKeys, ShopkinRendererController.RendererCharacter.Poppette, ()=>{Singleton<PanelManager>.Instance.GetPanel<QuestPanel>().ShowPanel<EventSubPanel>();});
	}
}

/// <summary>
/// One calendar entry with a type and an amount, both set in the inspector.
/// </summary>
[Serializable]
public class Reward
{
    [SerializeField]
    private RewardType rewardType;
    [SerializeField]
    private int rewardAmount;

    public RewardType Type
    {
        get
        {
            return rewardType;
        }
    }

    public int Amount
    {
        get
        {
            return rewardAmount;
        }
    }

    /// <summary>
    /// Each branch shows an opening panel and runs onComplete from that panel's callback. Gems and
    /// keys are added to the player's currency before onComplete runs. A null onComplete is
    /// allowed.
    /// </summary>
    public void Claim(Action onComplete = null)
    {
        switch (rewardType)
        {
            case RewardType.Gem:
                Singleton<PanelManager>.Instance.GetPanel<GiftOpenPanel>().ShowGift(() =>
                {
                    Singleton<PlayerCurrency>.Instance.AddGems(rewardAmount);
                    if (onComplete != null) onComplete();
                }, GiftOpenPanel.GiftType.Gems, rewardAmount);
                break;
            case RewardType.Coin:
                Singleton<PanelManager>.Instance.GetPanel<GiftOpenPanel>().ShowGift(() =>
                {
                    if (onComplete != null) onComplete();
                }, GiftOpenPanel.GiftType.Coins, rewardAmount);
                break;
            case RewardType.Key:
                Singleton<PanelManager>.Instance.GetPanel<GiftOpenPanel>().ShowGift(() =>
                {
                    Singleton<PlayerCurrency>.Instance.AddKeys(rewardAmount);
                    if (onComplete != null) onComplete();
                }, GiftOpenPanel.GiftType.Keys, rewardAmount);
                break;
            case RewardType.BlindBox:
                Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.Christmas, () =>
                {
                    if (onComplete != null) onComplete();
                }, rewardAmount);
                break;
        }
    }

    /// <summary>
    /// Only Gem and Coin map to an inline sprite tag; every other type gives an empty string, so
    /// GetFullString then ends with a trailing space.
    /// </summary>
    public string GetIconString()
    {
        switch (rewardType)
        {
            case RewardType.Gem:
                return "<sprite name=Gem>";
            case RewardType.Coin:
                return "<sprite name=Coin>";
            default:
                return string.Empty;
        }
    }

    public string GetAmountString()
    {
        return Amount.ToString();
    }

    /// <summary>
    /// Example: a Gem reward of 50 gives "50 &lt;sprite name=Gem&gt;".
    /// </summary>
    public string GetFullString()
    {
        return GetAmountString() + " " + GetIconString();
    }
}
