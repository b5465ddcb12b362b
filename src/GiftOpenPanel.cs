/*
 * Shows a reward box, plays its opening, counts the reward amounts up on screen, optionally offers
 * to double a coin reward, and then closes and runs a completion callback. ShowGift picks the
 * visible contents and amounts and shows the panel. Taps through TapPanel advance a state machine
 * held in giftState, and coroutines and callbacks from the ad, dialog and cupcake queen panels
 * move it between steps. Coin gifts lock the blind box panel while open and report their final
 * coin amount to it; Close unlocks it again. startingCoins and itemAmount1 are shared between the
 * counting coroutine and both doubling paths.
 */
using TorvaRa;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GiftOpenPanel : Panel
{
    /// <summary>
    /// Steps of one gift showing. OpenGiftFinished compares states with &gt;=, so the declaration
    /// order matters: moving a member changes which states count as already past the coin reveal.
    /// </summary>
    private enum GiftStates
    {
        None,
        ShowingBox,
        OpeningBox,
        AnimatingCoins,
        ShowingCoins,
        LookingForOffer,
        ShowingAdOfferDouble,
        ShowingAd,
        ShowingPermaDouble,
        ClaimGiftSequence,
        ClaimingGift
    }

    public enum GiftType
    {
        Coins,
        Keys,
        Gems,
        GemAndKeys,
        KeyAndGems,
        VipBox,
        GemsKeysAndBoxes,
        Boxes,
        CollectorsBronze,
        CollectorsSilver,
        CollectorsGold
    }

    /// <summary>
    /// Stored by ShowGift after the contents switch; OnShow, the double offer and TapForCloseIE
    /// branch on whether it is Coins.
    /// </summary>
    private GiftType type;
    private GiftStates giftState;
    /// <summary>
    /// Amounts counted up in giftCoinText, giftCoinText2 and giftCoinText3. itemAmount1 is
    /// randomized when passed as zero and is doubled in place by both doubling paths, so after a
    /// double it holds the new total.
    /// </summary>
    private int itemAmount1;
    private int itemAmount2;
    private int itemAmount3;
    /// <summary>
    /// Run once by Close, then cleared.
    /// </summary>
    private System.Action onCompleteAction;

    [Header("Gift Open Panel Data")]
    [SerializeField] private TextMeshProUGUI giftCoinText;
    [SerializeField] private TextMeshProUGUI giftCoinText2;
    [SerializeField] private TextMeshProUGUI giftCoinText3;
    [SerializeField] private AudioClip giftRevealAudio;
    [SerializeField] private ParticleSystem doubleUpParticle;
    [SerializeField] private Animator animator;
    [SerializeField] private GameObject coins;
    [SerializeField] private GameObject gems;
    [SerializeField] private GameObject keys;
    [SerializeField] private GameObject gemAndKeys;
    [SerializeField] private GameObject keyAndGems;
    [SerializeField] private GameObject gemsKeysAndBoxes;
    [SerializeField] private GameObject boxes;
    [SerializeField] private GameObject bronze;
    [SerializeField] private GameObject silver;
    [SerializeField] private GameObject gold;

    private bool isSpecialPurchase;
    /// <summary>
    /// Value the coin counter starts from. It is 0 for the first reveal and is set to the old
    /// itemAmount1 just before a double, so the second count runs from the old total to the doubled
    /// one, e.g. 40 to 80.
    /// </summary>
    private int startingCoins = 0;
    /// <summary>
    /// Seconds PlayPermanentCoinDoublerIE waits, in scaled time, before doubling and showing the
    /// cupcake queen panel.
    /// </summary>
    float permaDoubleDelayForCupcakeAnimation = 1f;

    /// <summary>
    /// Hides every content root and both secondary counters, so each ShowGift starts from a blank
    /// panel and re-enables only what its gift type needs.
    /// </summary>
    private void DisableContents()
    {
        coins.SetActive(false);
        gems.SetActive(false);
        keys.SetActive(false);
        gemAndKeys.SetActive(false);
        keyAndGems.SetActive(false);
        gemsKeysAndBoxes.SetActive(false);
        boxes.SetActive(false);
        giftCoinText2.gameObject.SetActive(false);
        giftCoinText3.gameObject.SetActive(false);

        bronze.SetActive(false);
        silver.SetActive(false);
        gold.SetActive(false);
    }

    /// <summary>
    /// Hides all contents first, then the switch enables the root for the gift type and, for
    /// multi-item types, the extra counters. Which counters are visible later decides how many
    /// amounts OpenGiftFinishedIE counts.
    /// </summary>
    public void ShowGift(System.Action onComplete, GiftType type, int itemAmount1 = 0, int itemAmount2 = 0, int itemAmount3 = 0, bool isSpecialPurchase = false)
    {
        DisableContents();
        this.isSpecialPurchase = isSpecialPurchase;
        this.onCompleteAction = onComplete;

        switch (type)
        {
            // VipBox returns here: contents stay hidden, the panel is not shown, and giftState and
            // the amounts keep their previous values, though the callback was already stored.
            case GiftType.VipBox:
                return;

            case GiftType.Coins:
                coins.SetActive(true);
                break;

            case GiftType.Gems:
                gems.SetActive(true);
                break;

            case GiftType.Keys:
                keys.SetActive(true);
                break;

            case GiftType.GemAndKeys:
                gemAndKeys.SetActive(true);
                giftCoinText2.gameObject.SetActive(true);
                break;

            case GiftType.KeyAndGems:
                keyAndGems.SetActive(true);
                giftCoinText2.gameObject.SetActive(true);
                break;

            case GiftType.GemsKeysAndBoxes:
                gemsKeysAndBoxes.SetActive(true);
                giftCoinText2.gameObject.SetActive(true);
                giftCoinText3.gameObject.SetActive(true);

                // Replaces the caller's onComplete, so closing this gift unlocks itemAmount3 items
                // through BlindBoxOpenPanel instead. The lambda captures the parameter, not the
                // field.
                onCompleteAction = () =>
                {
                    Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.Store, null, itemAmount3);
                };
                break;

            case GiftType.Boxes:
                boxes.SetActive(true);

                // Same replacement for Boxes, using the first amount as the unlock count.
                onCompleteAction = () =>
                {
                    Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.Store, null, itemAmount1);
                };

                break;

            case GiftType.CollectorsBronze:
                bronze.SetActive(true);

                break;

            case GiftType.CollectorsSilver:

                silver.SetActive(true);

                break;

            case GiftType.CollectorsGold:

                gold.SetActive(true);

                break;
        }

        this.type = type;
        startingCoins = 0;
        this.itemAmount1 = itemAmount1;
        this.itemAmount2 = itemAmount2;
        this.itemAmount3 = itemAmount3;

        // A zero first amount means a random coin amount from global settings. Random.Range with
        // ints excludes its upper bound, hence the + 1: with a min of 10 and a max of 20 the
        // result is 10 to 20 inclusive.
        if (this.itemAmount1 == 0)
        {
            this.itemAmount1 = Random.Range(Singleton<MasterController>.Instance.GlobalSettings.GiftCoinsMin, Singleton<MasterController>.Instance.GlobalSettings.GiftCoinsMax + 1);
        }

        // All three counters start at 0, hidden ones included, so no amount from a previous gift
        // stays visible.
        SetCoinText(giftCoinText, startingCoins);
        SetCoinText(giftCoinText2, startingCoins);
        SetCoinText(giftCoinText3, startingCoins);

        giftState = GiftStates.ShowingBox;

        // Only coin gifts lock the blind box panel; Close unlocks it for every type.
        if (type == GiftType.Coins)
        {
            Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().DisableBlindBoxInteractable(true);
        }

        Debug.Log("Animator is " + animator.gameObject.activeSelf);
        Show();
    }

    protected override void OnShow()
    {
        // Set before base.OnShow so the animator already has the layout flag; it is false only for
        // coin gifts.
        animator.SetBool("ShowCenter", !(type == GiftType.Coins));

        base.OnShow();

        if (Singleton<TutorialManager>.Instance.IsTutorialActive)
        {
            Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnGiftBoxOpened);
        }
        Debug.Log("Show Gift Open Panel");
    }

    private bool ButtonPressLocked
    {
        get
        {
            Debug.Log("giftState: " + giftState.ToString());
            // Taps count only in the three waiting states. Every in-between state, including
            // opening, ad offer, ad playback and claiming, ignores them, so a double tap cannot
            // start two transitions.
            return !(giftState == GiftStates.ShowingBox || giftState == GiftStates.ShowingCoins || giftState == GiftStates.ClaimGiftSequence);
        }
    }

    public void TapPanel()
    {
        if (ButtonPressLocked)
        {
            return;
        }

        Debug.Log("TapPanel called");
        Debug.Log("TapPanel Activated: " + giftState.ToString());
        // The current state picks the action for the tap.
        switch (giftState)
        {
            case GiftStates.ShowingBox:
                OpenGift();
                break;
            case GiftStates.ShowingCoins:
                TapForOfferOrClose();
                break;
            case GiftStates.ClaimGiftSequence:
                TapForClose();
                break;
        }
    }

    private void OpenGift()
    {
        // Set before the trigger so further taps are ignored while the box opens.
        giftState = GiftStates.OpeningBox;
        panelAnimator.SetTrigger("Open");
        MKAudioManager.Play(giftRevealAudio);
    }

    public void OpenGiftFinished()
    {
        // Ignores a repeat call once giftState has reached ShowingCoins or any state declared
        // after it, so the counters are not restarted.
        if (giftState >= GiftStates.ShowingCoins) return; // just in case
        giftState = GiftStates.AnimatingCoins;

        StartCoroutine(OpenGiftFinishedIE());
    }

    IEnumerator OpenGiftFinishedIE()
    {
        // The visible counters choose the branch. Secondary counters run in parallel and only the
        // first is awaited; all take one second, so they finish together, and each ends by playing
        // doubleUpParticle.
        if (giftCoinText3.IsActive())
        {
            // With several counters the particle sits halfway between the first and second
            // counters.
            doubleUpParticle.transform.position = giftCoinText2.transform.position + 0.5f * (giftCoinText.transform.position - giftCoinText2.transform.position);
            StartCoroutine(RunCoinTextIncrementer(giftCoinText3, itemAmount3, 1.0f));
            StartCoroutine(RunCoinTextIncrementer(giftCoinText2, itemAmount2, 1.0f));
            yield return StartCoroutine(RunCoinTextIncrementer(giftCoinText, itemAmount1, 1.0f));
        }
        else if (giftCoinText2.IsActive())
        {
            doubleUpParticle.transform.position = giftCoinText2.transform.position + 0.5f * (giftCoinText.transform.position - giftCoinText2.transform.position);
            StartCoroutine(RunCoinTextIncrementer(giftCoinText2, itemAmount2, 1.0f));
            yield return StartCoroutine(RunCoinTextIncrementer(giftCoinText, itemAmount1, 1.0f));
        }
        else
        {
            doubleUpParticle.transform.position = giftCoinText.transform.position;
            yield return StartCoroutine(RunCoinTextIncrementer(giftCoinText, itemAmount1, 1.0f));
        }
        
        // Real-time wait, unaffected by Time.timeScale, before taps are accepted.
        yield return new WaitForSecondsRealtime(1.0f);

        giftState = GiftStates.ShowingCoins;
        // With the doubler purchased, a coin gift skips waiting for a tap and goes straight to the
        // double.
        if (MKIAPManager.HasPurchasedItem("doubler") && type == GiftType.Coins)
        {
            TapPanel();
        }
    }

    private void TapForOfferOrClose()
    {
        // Non-coin gifts, or showAds being false, go straight to claiming. Otherwise a purchased
        // doubler wins over an ad offer, and an unavailable ad also falls through to claiming.
        if (type != GiftType.Coins || !Singleton<TutorialManager>.Instance.showAds)
        {
            CancelDoubleOffer();
            return;
        }
        giftState = GiftStates.LookingForOffer;

        if (MKIAPManager.HasPurchasedItem("doubler"))
        {
            giftState = GiftStates.ShowingPermaDouble;
            StartCoroutine(PlayPermanentCoinDoublerIE());
        }
        else if (MKAdManager.AdAvailable())
        {
            giftState = GiftStates.ShowingAdOfferDouble;
            // DoubleGiftPanel gets ShowAd as its accept action and CancelDoubleOffer as its
            // decline action.
            Singleton<PanelManager>.Instance.GetPanel<DoubleGiftPanel>().Show(new System.Action(ShowAd), new System.Action(CancelDoubleOffer));
        }
        else
        {
            CancelDoubleOffer();
        }
    }

    private void CancelDoubleOffer()
    {
        // Passes through ClaimGiftSequence to ClaimingGift at once, so the claim runs without
        // another tap.
        CompleteCoinAnimation();
        TapForClose();
    }

    private void TapForClose()
    {
        giftState = GiftStates.ClaimingGift;
        StartCoroutine(TapForCloseIE());
    }

    IEnumerator TapForCloseIE()
    {
        // The final itemAmount1, doubled or not, goes to BlindBoxPanel before the scaled
        // half-second wait; Close, and with it onCompleteAction, runs after the wait.
        if (type == GiftType.Coins)
        {
            Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().OnGiftOfferComplete(itemAmount1);
        }

        yield return new WaitForSeconds(0.5f);

        if (type == GiftType.Coins)
        {
            Singleton<GiftController>.Instance.ShowGiftButton();
        }

        Close();
    }

    IEnumerator PlayPermanentCoinDoublerIE()
    {
        yield return new WaitForSeconds(permaDoubleDelayForCupcakeAnimation);
        // startingCoins takes the old amount before doubling so the next count resumes from it,
        // e.g. 25 becomes a count from 25 to 50. The cupcake queen panel gets the count-up and the
        // move to ClaimGiftSequence as its two callbacks.
        startingCoins = itemAmount1;
        itemAmount1 = itemAmount1 * 2;
        Singleton<PanelManager>.Instance.GetPanel<CupcakeQueenPanel>().ShowCupcakeQueen(AnimateCoinTextCallback, CompleteCoinAnimation, CupcakeQueenPanel.ParticleType.None);
    }

    private void SetCoinText(TextMeshProUGUI text, int coins)
    {
        text.text = string.Format("{0}", coins);
    }

    private void AnimateCoinTextCallback()
    {
        StartCoroutine(RunCoinTextIncrementer(giftCoinText, itemAmount1, 1.0f));
    }

    IEnumerator RunCoinTextIncrementer(TextMeshProUGUI text, int target, float time)
    {
        // waitTime is the time per coin. When it is shorter than a frame, the step grows to
        // deltaTime / waitTime, truncated, and the last step is clamped to target. Example: 0 to
        // 100 over 1 second gives waitTime 0.01; at deltaTime 0.033 each step adds 3. If target
        // equals startingCoins the loop body never runs, but the punch and particle still play.
        float waitTime = time / (target - startingCoins);

        for (int i = startingCoins; i < target;)
        {
            int increment = (int)(waitTime < Time.deltaTime ? Time.deltaTime / waitTime : 1.0f);
            i += increment;
            if (i > target)
            {
                i = target;
            }

            SetCoinText(text, i);
            yield return new WaitForSeconds(waitTime);
        }

        // A short pause, a scale punch on the text, then the particle, after the count ends.
        yield return new WaitForSeconds(0.3f);
        iTween.PunchScale(text.gameObject, new Vector3(2, 2, 2), 1);
        yield return new WaitForSeconds(0.5f);

        doubleUpParticle.Play();
    }

    private void CompleteCoinAnimation()
    {
        giftState = GiftStates.ClaimGiftSequence;
    }

    private void ShowAd()
    {
        // Accepting the double offer goes straight to ParentGateComplete.
        ParentGateComplete();
    }

    public void ParentGateComplete()
    {
        // The ShowingAd guard makes repeat calls during playback do nothing. The offer panel is
        // closed before the ad is requested.
        if (giftState != GiftStates.ShowingAd)
        {
            giftState = GiftStates.ShowingAd;

            Singleton<PanelManager>.Instance.GetPanel<DoubleGiftPanel>().CloseForAdShow();
            MKAdManager.ShowAd("FreeCoins", new System.Action(VideoComplete), new System.Action<string>(VideoFail));
        }
    }

    private void VideoComplete()
    {
        // Same doubling as the purchased path: count from the old amount to twice it, e.g. 30 to
        // 60.
        startingCoins = itemAmount1;
        itemAmount1 = itemAmount1 * 2;
        StartCoroutine(RunAdDoubleCoinAnimation());
    }

    private void VideoFail(string error)
    {
        // The callback passed to the dialog is CancelDoubleOffer, so after a failed ad the
        // undoubled amount is claimed and the panel closes.
        Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, I2.Loc.ScriptLocalization.Get("Parse/VIP/Error/NoInternet"), CancelDoubleOffer,
            null, Panel.PanelShowType.Modal, TextAlignmentOptions.Center, true, false, false);
    }

    IEnumerator RunAdDoubleCoinAnimation()
    {
        yield return StartCoroutine(RunCoinTextIncrementer(giftCoinText, itemAmount1, 1.0f));
        // After the doubled count, Open fires again and the state becomes ClaimGiftSequence, so
        // the next tap closes.
        panelAnimator.SetTrigger("Open");
        CompleteCoinAnimation();
    }

    protected override void OnHide()
    {
        base.OnHide();

        coins.SetActive(false);
        gems.SetActive(false);
        gemAndKeys.SetActive(false);
        keyAndGems.SetActive(false);
        gemsKeysAndBoxes.SetActive(false);
        keys.SetActive(false);
        giftCoinText2.gameObject.SetActive(false);
        giftCoinText3.gameObject.SetActive(false);

        // An active tutorial is told the box closed, matching the opened trigger sent from OnShow.
        if (Singleton<TutorialManager>.Instance.IsTutorialActive)
        {
            Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnGiftBoxClosed);
        }
    }
    public override void Close()
    {
        base.Close();
        // Resets giftState and unlocks the blind box panel for every gift type.
        giftState = GiftStates.None;
        Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().DisableBlindBoxInteractable(false);

        if (onCompleteAction != null)
        {
            // The callback is copied and cleared before it runs. A callback that starts another
            // gift through ShowGift keeps the new callback that call stores, and a repeat Close
            // does not run the old one twice.
            System.Action a = onCompleteAction;
            onCompleteAction = null;
            a();
        }
    }
}
