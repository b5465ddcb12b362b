/*
 * Drives the seasonal event tab. OnShow picks the active, buy-out or coming-soon view from the
 * event state and binds the event quest slot. FixedUpdate keeps the countdown and price texts
 * current. The buy-out button checks gems and asks for confirmation; once confirmed, it spends the
 * gems and unlocks the event reward.
 */
using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventSubPanel : TabSubPanel
{
    [SerializeField] private QuestCell _questCell;
    
    [SerializeField] private GameObject ActivePanel;
    [SerializeField] private GameObject ComingSoonPanel;
    [SerializeField] private GameObject BuyOutPanel;

    [SerializeField] private TextMeshProUGUI TimeRemainingBeforeLock;
    [SerializeField] private TextMeshProUGUI BuyOutTimeRemaining;
    [SerializeField] private TextMeshProUGUI BuyOutBodyText;
    [SerializeField] private TextMeshProUGUI BuyOutButtonText;

    private TimeSpan timeRemaining;

    private void FixedUpdate()
    {
        var  timeRemaining = Singleton<EventController>.Instance.GetTimeRemainingBeforeLock();
        TimeRemainingBeforeLock.text = $"{ScriptLocalization.ChristmasEventPanel.SubTitle} {TimeFormatter.GetString(timeRemaining, 4)}";
        // Each part is zero-padded to two digits, so 3 days, 5 hours, 7 minutes and 9 seconds fill
        // the format as 03, 05, 07 and 09.
        BuyOutTimeRemaining.text = string.Format(ScriptLocalization.EventQuestPanel.OfferExpired, timeRemaining.Days.ToString().PadLeft(2, '0'), timeRemaining.Hours.ToString().PadLeft(2, '0'),  timeRemaining.Minutes.ToString().PadLeft(2, '0'), timeRemaining.Seconds.ToString().PadLeft(2, '0'));
        // Formats the text's own placeholder with the price; after the first pass the placeholder
        // is gone, so later passes leave the text as it is.
        BuyOutBodyText.text = string.Format(BuyOutBodyText.text, Singleton<EventController>.Instance.GetBuyOutPrice());
    }

    public void SkipQuest()
    {
        Debug.Log("Skipping quest");
        _questCell.QuestSlot.Skip();
    }

    protected override void OnShow()
    {
        BuyOutButtonText.text = string.Format(BuyOutButtonText.text, Singleton<EventController>.Instance.GetBuyOutPrice());
        switch (Singleton<EventController>.Instance.EventState)
        {
            case EventState.Active: 
                ActivePanel.SetActive(true);
                ComingSoonPanel.SetActive(false);
                BuyOutPanel.SetActive(false);
                break;
            case EventState.BuyOut:
                ActivePanel.SetActive(false);
                ComingSoonPanel.SetActive(false);
                BuyOutPanel.SetActive(true);
                break;
            // Any other state shows the coming-soon view and returns before the quest cell is
            // initialised.
            default:
                ActivePanel.SetActive(false);
                ComingSoonPanel.SetActive(true);
                BuyOutPanel.SetActive(false);
                return;
        }
        
        QuestSlot slot = Singleton<QuestController>.Instance.GetEventSlot();
        _questCell.Initialize(slot);
    }

    public void BuyOutPressed()
    {
        string body = string.Format(ScriptLocalization.General_Cafe.PurchaseWithGemsBody,
            ScriptLocalization.CafeItemStorePanel.Furniture,
            Singleton<EventController>.Instance.GetBuyOutPrice());

        // Gems are cast to int before comparing; a player short of the price is sent to the gem
        // store and sees no confirmation dialog.
        if ((int)Singleton<PlayerCurrency>.Instance.Gems <
            Singleton<EventController>.Instance.GetBuyOutPrice())
        {
            Singleton<PanelManager>.Instance.GetPanel<IAPPanel>().ShowPanel<IAPGemSubPanel>();
            return;
        }

        Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(
            ScriptLocalization.General_Cafe.PurchaseWithGemsTitle,
            body,
            PurchaseSuccesful,
            null,
            Panel.PanelShowType.Modal,
            TextAlignmentOptions.Center,
            true,
            false,
            false);
    }

    public void PurchaseSuccesful()
    {
        // The price is read again at confirmation time, and gems are spent before the reward is
        // unlocked.
        Singleton<PlayerCurrency>.Instance.SpendGems(new GemsSpentData(Singleton<EventController>.Instance.GetBuyOutPrice(), "Christmas Furniture"));
        Singleton<EventController>.Instance.UnlockEventReward(true);
    }
}
