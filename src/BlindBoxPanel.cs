/*
 * Shows the player's coin progress toward the next blind bag as "current/threshold" text, animates
 * coins flying into it, and hands completed bags to BlindBoxOpenPanel. Public entry points store a
 * pending showType and its arguments, then call ShowBlindBox; OnShow runs the matching routine
 * once and resets the mode to None. Every coin path updates PlayerController progress, plays
 * RunCoinAdd, then runs BagAnimation through SetBlindBoxBar, which fills the text and, when bags
 * were earned, passes the completion callback to UnlockCallarix. The flags blindBoxIsAnimating,
 * blindBoxIsShowingInGame and blindBoxInteractableDisabled are read every frame by Update to block
 * input. After a round with no unlock, the callback may instead be held by the rewarded-video
 * offer until it ends.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using TorvaRa;
using TMPro;
using I2.Loc;
using DG.Tweening.Plugins.Core.PathCore;
using System.Collections.Generic;
using UnityEngine.UI;
using Callarix;
using System.Linq;


public class BlindBoxPanel : Panel
{

    [Header("Blind Box Details")]
    [SerializeField] TextMeshProUGUI blindBoxCoinText;
    [SerializeField] Animator blindBagContainerAnimator;
    [SerializeField] Transform blindBoxTransform;
    /// <summary>
    /// Fetched in Start; Update enables it exactly while blindBoxIsAnimating is true.
    /// </summary>
    Touchable inputBlocker;
    [SerializeField] BetterButton blindBoxButton;

    [Header("Coin Animation Details")]
    [SerializeField] GameObject coinPrefab;
    [SerializeField] Transform coinParent;
    [SerializeField] AudioClip coinSound;
    /// <summary>
    /// Set from outside through SetUnlockBlindBoxCount. BagAnimation uses it as the number of fill
    /// passes (capped at 5) and the count given to UnlockCallarix, then resets it to 0.
    /// </summary>
    int blindBoxUnlockCount = 0;
    /// <summary>
    /// Written by BagAnimation on every run. EndOfRoundCoinAnimationIE reads it to learn whether
    /// UnlockCallarix already owns the completion callback.
    /// </summary>
    bool blindBoxUnlocked = false;
    /// <summary>
    /// Seconds for one pass of the text from start value to target.
    /// </summary>
    const float FILL_DURATION = 0.5f;

    /// <summary>
    /// Suffix appended to the "InGame" animator trigger; cleared once OnShow_BlindBoxInGame has
    /// consumed it.
    /// </summary>
    string blindBoxAnimType = string.Empty;

    public enum ShowType
    {
        None,
        BlindBagInGame,
        CoinAnimation,
        Hidden
    }
    bool blindBoxIsShowingInGame;
    bool blindBoxIsAnimating;
    bool blindBoxInteractableDisabled;

    /// <summary>
    /// Completion callback held by CheckFreeCoinOffer while the video offer is open. It is invoked
    /// on cancel, or after the reward coins have been shown.
    /// </summary>
    System.Action onFreeCoinOfferComplete;

    RectTransform _rectTransform;

    [Header("Free Coin Details")]
    [SerializeField] int roundsUntilNextOffer = 0;
    /// <summary>
    /// 2 when the "AdWatcher" pref is true, otherwise 3. It must be set before StartTimer reads it,
    /// which is why Start orders them this way.
    /// </summary>
    int gamesBetweenOffers = 0;
    int minTimeBetweenOffers = 5; // 5 minutes

    #region Unity Functions

    private void Start() 
    {
        SetBlindBoxText(PlayerController.Instance.Progress);
        // StartTimer below copies gamesBetweenOffers, so this assignment has to come first.
        gamesBetweenOffers = MKPlayerPrefs.GetBool("AdWatcher", false) ? 2 : 3;
        StartTimer();
        inputBlocker = GetComponent<Touchable>();
    }

    void Update() 
    {
        inputBlocker.enabled = blindBoxIsAnimating;

        // Any one of the three flags disables the button; SetInteractableSilently is applied every
        // frame.
        bool disableBlindBoxButton = blindBoxIsAnimating || blindBoxIsShowingInGame || blindBoxInteractableDisabled;
        blindBoxButton.SetInteractableSilently(!disableBlindBoxButton);
    }

    #endregion

    #region Functionality
    /// <summary>
    /// Passing true sets the disable flag, so Update turns the button off; passing false lets it
    /// return once no animation or in-game show is running.
    /// </summary>
    public void DisableBlindBoxInteractable(bool disabled)
    {
        blindBoxInteractableDisabled = disabled;
    }

    /// <summary>
    /// Pending display mode set by the public entry points. OnShow resets it to None after
    /// dispatching, so each request runs only once.
    /// </summary>
    ShowType showType;

    void ShowBlindBox()
    {
        // When the panel is already presented, OnShow is called directly instead of going through
        // Show again.
        if (isBeingPresented && gameObject.activeSelf)
        {
            // Stops any running fill, coin or in-game sequence. The flags those coroutines would
            // have cleared are therefore reset here, or the button and input blocker would stay
            // locked, and the coins still flying are destroyed.
            StopAllCoroutines();
            foreach (GameObject coin in flyingCoins)
            {
                Destroy(coin);
            }
            flyingCoins.Clear();
            if(showType == ShowType.CoinAnimation)
            {
                blindBagContainerAnimator.SetTrigger("Normal");
            }
            blindBoxIsShowingInGame = false;
            blindBoxIsAnimating = false;
            PlayerController.Instance.CheckBlindBoxProgress(false);
            OnShow();
        }
        else
        {
            // Cached here because OnShow_BlindBoxHidden positions the panel through it.
            _rectTransform = GetComponent<RectTransform>();
            Show();
        }
    }

    protected override void OnShow()
    {
        switch (showType)
        {
            case ShowType.None:
                blindBagContainerAnimator.SetTrigger("Normal");
                break;
            case ShowType.Hidden:
                OnShow_BlindBoxHidden();
                break;
            case ShowType.BlindBagInGame:
                OnShow_BlindBoxInGame();
                break;
            case ShowType.CoinAnimation:
                OnShow_EndOfRoundCoinAnimation();
                break;
        }
        showType = ShowType.None;
    }

    void OnShow_BlindBoxHidden()
    {
        _rectTransform.anchoredPosition = new Vector2(394f, 260f);
    }

    void OnShow_BlindBoxInGame()
    {
        if (StoreSettingsController.IsGame(Singleton<MasterController>.Instance.currentGame))
        {
            // Guards against starting a second in-game sequence while one is running. The
            // animation type is cleared in either case.
            if(!blindBoxIsShowingInGame)
            {
                blindBoxIsShowingInGame = true;
                StartCoroutine(ShowBlindBoxInGameIE(blindBoxAnimType));
            }
            blindBoxAnimType = string.Empty;
        }
        else
        {
            Debug.Log("Attempting to show in game blind bag in the hub!");
        }
    }

    /// <summary>
    /// Coin count for the next CoinAnimation show; consumed and zeroed by
    /// OnShow_EndOfRoundCoinAnimation.
    /// </summary>
    int coinAnimationScore = 0;
    /// <summary>
    /// Invoked once the coin fly-in finishes and before the bar fills, then cleared.
    /// </summary>
    Action onRunCoinAddComplete;
    /// <summary>
    /// Final callback of the end-of-round sequence, passed into EndOfRoundCoinAnimationIE.
    /// </summary>
    Action onCoinAdSequenceComplete;

    void OnShow_EndOfRoundCoinAnimation()
    {
        SetBlindBoxText(PlayerController.Instance.Progress);
        // The arguments are captured by the coroutine call, so the fields can be cleared on the
        // next lines without affecting the running sequence.
        StartCoroutine(EndOfRoundCoinAnimationIE(coinAnimationScore, onCoinAdSequenceComplete));
        coinAnimationScore = 0;
        onCoinAdSequenceComplete = null;
    }

    protected override void OnHide()
    {
        if (StoreSettingsController.IsGame(Singleton<MasterController>.Instance.currentGame))
            return; //don't do anything, game will fade ui out and back in
        else
            Debug.Log("Would have accidentally disabled UI");
    }

    public void BlindBoxButtonPressed()
    {
        // Presses are ignored while animating and inside a game, so the store panel only opens
        // from the hub.
        if (blindBoxIsAnimating || StoreSettingsController.IsGame(Singleton<MasterController>.Instance.currentGame)) 
        {
            return;
        }
        Singleton<PanelManager>.Instance.GetPanel<IAPPanel>().ShowPanel<IAPBlindBoxSubPanel>();
    }

    #region Animations

    /// <summary>
    /// Sets the progress on the coinbox for immediate feedback 
    /// </summary>
    /// <param name="progress"></param>
    void SetBlindBoxText(float progress)
    {
        // Shows progress times threshold, rounded to the nearest whole coin with halves rounded
        // down. With a threshold of 100: 0.505 gives ceil(50.0) = 50, 0.51 gives ceil(50.5) = 51,
        // and 0 gives 0.
        int total = Singleton<MasterController>.Instance.GlobalSettings.BlindBagUnlockThreshold;
        int progressWhole = Mathf.CeilToInt(total * (progress) - 0.5f);//math ceil took 50 coins to fill almost 51
        blindBoxCoinText.text = progressWhole + "/" + total;
    }

    /// <summary>
    /// Called from the IAP View Ad. Gets the bonus coins
    /// </summary>
    /// <param name="callaRixource"></param>
    /// <param name="completeAction"></param>
    /// <returns></returns>
    public Coroutine SetBlindBoxBar(BlindBoxOpenPanel.ShopkinUnlockSources callaRixource, Action completeAction = null)
    {
        // Returns the Coroutine so callers can yield on the whole fill-and-unlock sequence,
        // including its trailing wait.
        return StartCoroutine(BagAnimation(callaRixource, completeAction));
    }

    public void SetUnlockBlindBoxCount(int count)
    {
        blindBoxUnlockCount = count;
    }

    public void ShowBlindBagInGame(string specific = "", bool show = true)
    {
        // With show false the Hidden mode only repositions the panel and ignores specific.
        showType = show ? ShowType.BlindBagInGame : ShowType.Hidden;
        blindBoxAnimType = specific;
        ShowBlindBox();
    }

    IEnumerator BlindBagAnimation()
    {
        PlayerController playerController = PlayerController.Instance;
        // The text animates from previousProgress toward updatedProgress, both as fractions of the
        // threshold.
        float fillAmount = playerController.previousProgress;
        float realProgress = fillAmount;
        // When updatedProgress is not above previousProgress the bar wrapped past a full bag, so
        // the gained amount is taken as the distance to 1. Example: 0.8 to 0.2 gives 0.2.
        float progress = (playerController.updatedProgress > playerController.previousProgress ? playerController.updatedProgress : 1f) - playerController.previousProgress;
        int total = Singleton<MasterController>.Instance.GlobalSettings.BlindBagUnlockThreshold;

        //setup coin progress
        SetBlindBoxText(fillAmount);

        float fillTime = FILL_DURATION;

        float fillTarget = 1f;
        // Without an unlock the single pass stops at the new progress; with an unlock each pass
        // runs to full.
        if (!playerController.hasUnlockedBlindBox)
        {
            fillTarget = playerController.updatedProgress;         // don't fill the last bit if they have not unlocked a blind box
        }

        int repeatCount = 1;
        if (playerController.hasUnlockedBlindBox)      // animate multiple times if multiple boxes earned
        {
            // One pass per earned bag, capped at 5. If hasUnlockedBlindBox is set while the count
            // is 0, no pass runs and the text jumps straight to full.
            repeatCount = blindBoxUnlockCount;
            repeatCount = Mathf.Min(repeatCount, 5);   // don't let repeat count be over 5 - artificial limit, just so people don't break it - can be removed in the future - it's because of the -1 in the decrement for the animation
        }

        for (int i = 0; i < repeatCount; i++)
        {
            float startTime = Time.time;
            // Later passes restart from empty. Example: previous 0.8 with two bags shows 0.8→1,
            // then 0→1.
            if (i > 0) //reset for next loops
            {
                fillAmount = 0;
            }

            WaitForSeconds wait = new WaitForSeconds(0.1f);
            int runs = 0;

            while (Time.time < startTime + fillTime)
            {
                runs++;
                // Fraction of FILL_DURATION elapsed. At 0.1 s waits per step, this gives about
                // five text updates per pass.
                float lerpTime = (Time.time - startTime) / fillTime;           // set lerp value
                realProgress = Mathf.Lerp(fillAmount, fillTarget, lerpTime);  // lerp real progress bar
                SetBlindBoxText(realProgress);
                int progressWhole = Mathf.CeilToInt(total * (progress) - 0.5f);
                if (progressWhole != 0)
                {
                    yield return wait; //wait could make it faster on the first loop by like  tiny bit. oh well
                }
                else
                {
                    yield return null;
                }
            }

            Debug.Log("Runs: " + runs);
        }
        //set-down final coinbox progress if it was missed (just in case)
        SetBlindBoxText(fillTarget);

        if (PlayerController.Instance.hasUnlockedBlindBox)
        {
            yield return new WaitForSeconds(0.1f);   
        }
    }

    /// <summary>
    /// After a bag completes, counts the text up from 0 to the leftover updatedProgress over
    /// FILL_DURATION. With no unlock, or a leftover of exactly 0, it only sets the final value.
    /// </summary>
    IEnumerator BlindBoxUnlockAnimation()
    {
        float startTime = Time.time;
        PlayerController playerController = PlayerController.Instance;
        if (playerController.hasUnlockedBlindBox)    // check if it was unlocked
        {
            startTime = Time.time;
            
            yield return new WaitForSeconds(0.1f);
            if(PlayerController.Instance.updatedProgress != 0f)          // if we unlocked, but the last bit is less than 0, don't do the animation - instead just show the end amount
            {
                startTime = Time.time;
                while (Time.time < startTime + FILL_DURATION)
                {
                    float delta = (Time.time - startTime) / FILL_DURATION;
                    SetBlindBoxText(Mathf.Lerp(0f, PlayerController.Instance.updatedProgress, delta));
                    yield return null;
                }
            }
        }
        SetBlindBoxText(PlayerController.Instance.updatedProgress);
    }

    #endregion
    /// <summary>
    /// Sequence: fill to target, count up the remainder, then hand off to the unlock screen when
    /// bags were earned. The bare yields give each step its own frame.
    /// </summary>
    IEnumerator BagAnimation(BlindBoxOpenPanel.ShopkinUnlockSources callaRixource, Action completeAction)
    {
        yield return null;

        yield return StartCoroutine(BlindBagAnimation());

        yield return null;

        yield return StartCoroutine(BlindBoxUnlockAnimation());

        if (blindBoxUnlockCount > 0)    // If a user has completed it, open the bag for it
        {
            yield return null;
            yield return null;
            // UnlockCallarix receives completeAction here, so the caller must not also invoke it;
            // blindBoxUnlocked signals this.
            Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(callaRixource, completeAction, blindBoxUnlockCount);
            yield return null;
            blindBoxUnlockCount = 0;
            blindBoxUnlocked = true;   // hack to get around the fact that I don't know when the PlayerController.Instance.hasUnlockedBlindBox value actually goes back to false.
        }
        else
        {
            blindBoxUnlocked = false;
        }
        // Holds anyone yielding on SetBlindBoxBar for a further 0.7 s after the hand-off.
        yield return new WaitForSeconds(0.7f);
    }

    /// <summary>
    /// Plays the "InGame" animation with the current text, then starts the bar 0.45 s in without
    /// waiting for it. After about 2 s in total it clears the flag that OnShow_BlindBoxInGame
    /// checks.
    /// </summary>
    IEnumerator ShowBlindBoxInGameIE(string specific)
    {
        SetBlindBoxText(PlayerController.Instance.Progress);
        blindBagContainerAnimator.SetTrigger("InGame" + specific);
        blindBagContainerAnimator.SetTime(0.01f);
        yield return new WaitForSeconds(0.45f);
        MKAudioManager.Play(coinSound);
        PlayerController.Instance.CheckBlindBoxProgress(false);
        SetBlindBoxBar(BlindBoxOpenPanel.ShopkinUnlockSources.MiniGame);
        yield return new WaitForSeconds(1.55f);
        blindBoxAnimType = string.Empty;
        blindBoxIsShowingInGame = false;
    }


    /// <summary>
    /// Called when the tutorial struts in demanding coins from the lagoon
    /// </summary>
    /// <param name="coinScore"></param>
    /// <param name="onAnimationComplete"></param>
    /// <param name="onComplete"></param>
    public void DoTutorialCoinReward(int coinScore, Action onAnimationComplete, Action onComplete)
    {
        // Unlike ShowEndOfRoundCoinAnimation, an already presented panel starts the coin routine
        // directly. This skips ShowBlindBox's coroutine stop and flag reset.
        showType = ShowType.CoinAnimation;
        this.coinAnimationScore = coinScore;
        this.onRunCoinAddComplete = onAnimationComplete;
        this.onCoinAdSequenceComplete = onComplete;
        if (isBeingPresented)
        {
            OnShow_EndOfRoundCoinAnimation();
            // As OnShow does, so the next show of the panel does not run the coins again.
            showType = ShowType.None;
        }
        else
        {
            ShowBlindBox();
        }
    }

    public void ShowEndOfRoundCoinAnimation(int coinScore, Action onAnimationComplete, Action onComplete)
    {
        showType = ShowType.CoinAnimation;
        this.coinAnimationScore = coinScore;
        this.onRunCoinAddComplete = onAnimationComplete;
        this.onCoinAdSequenceComplete = onComplete;
        ShowBlindBox();
    }


    public void ShowLevelUpCoinAnimation(int coins)
    {
        // Sets no per-call callbacks. Inside a game the final callback hides the panel; in the hub
        // onCoinAdSequenceComplete keeps whatever value it had.
        showType = ShowType.CoinAnimation;
        coinAnimationScore = coins;
        if (StoreSettingsController.IsGame(Singleton<MasterController>.Instance.currentGame))
        {
            onCoinAdSequenceComplete = () => Hide(true);
        }

        ShowBlindBox();
    }

    IEnumerator EndOfRoundCoinAnimationIE(int coinScore, Action onComplete)
    {
        Action completeAction = onComplete;

        // Records previous progress before crediting coins, so BlindBagAnimation can animate from
        // the old value to the new one. The coins are credited before they visibly fly in.
        PlayerController.Instance.SetPreviousProgress();
        PlayerController.Instance.IncreaseTotalCoins(coinScore);
        PlayerController.Instance.CheckBlindBoxProgress(true);

        yield return RunCoinAdd(coinParent, coinScore);

        if (onRunCoinAddComplete != null)
        {
            onRunCoinAddComplete();
            onRunCoinAddComplete = null;
        }

        yield return SetBlindBoxBar(BlindBoxOpenPanel.ShopkinUnlockSources.BlindBoxEarned, completeAction);
        
        // Exactly one owner ends up calling completeAction: UnlockCallarix when a bag was
        // unlocked, the video offer when CheckFreeCoinOffer returns true, or this routine
        // otherwise.
        if (blindBoxUnlocked)     // if the user has unlocked a shop  skin, don't do anything, as the obralio unlock will call the complete action at the very end
        {
            yield break;
        }
        else
        {
            if (CheckFreeCoinOffer(completeAction) == true)       // show the free coin offer - return if true
            {
                yield break;
            }
            else                                                   // if we can't show the offer move on
            {
                if (completeAction != null)
                {
                    completeAction(); // Call the complete callback now that we've finished showing the free coin offer
                }
            }
        }

        yield break;
    }

    #endregion

    /// <summary>
    /// If the last offer is over minTimeBetweenOffers minutes ago, or none is stored, the next
    /// eligible check shows the offer. Otherwise it waits the full round gap. Example: an offer 3
    /// minutes ago with a gap of 3 means three eligible rounds.
    /// </summary>
    public void StartTimer()
    {
        DateTime lastOfferTime = MKPlayerPrefs.GetDate("FreeCoins:LastOfferTime", new DateTime(2000,1,1));
        TimeSpan difference = DateTime.Now - lastOfferTime;

        if(difference.TotalMinutes > minTimeBetweenOffers)
        {
            roundsUntilNextOffer = 1;
        }
        else
        {
            roundsUntilNextOffer = gamesBetweenOffers;          //reset the ad count 
        }
    }

    /// <summary>
    /// Returns true when it shows the offer and takes ownership of onComplete; on false the caller
    /// still owns it. The counter only moves when ads are allowed and one is available, so with a
    /// gap of 2 every second eligible round shows the offer.
    /// </summary>
    public bool CheckFreeCoinOffer(System.Action onComplete)
    {
        Debug.Log("Checking for ad offer");
        if (Singleton<TutorialManager>.Instance.showAds == false)
        {
            Debug.Log("NO offer, in tutorial");
            return false;
        }
        if (MKAdManager.AdAvailable() == false)
        {
            Debug.Log("No ad available");
            return false;
        }
        roundsUntilNextOffer--;
        if (roundsUntilNextOffer <= 0 && MKAdManager.AdAvailable())
        {
            MKPlayerPrefs.SetDate("FreeCoins:LastOfferTime", DateTime.Now);    //we're showing the ad now so reset the timer

            onFreeCoinOfferComplete = onComplete;
            roundsUntilNextOffer = gamesBetweenOffers;          //reset the ad count
            blindBoxIsAnimating = false;
            Singleton<PanelManager>.Instance.GetPanel<EndGamePanel>().Close();
            // DoubleCoinsPanel gets the accept and decline handlers; both eventually invoke or
            // pass on onFreeCoinOfferComplete.
            Singleton<PanelManager>.Instance.GetPanel<DoubleCoinsPanel>().Show(ShowAdForFreeCoins, CancelFreeCoinsAdOffer);
            return true;
        }
        return false;
    }

    void ShowAdForFreeCoins()
    {
        // The flag stops a repeated accept from starting a second ad, and keeps input blocked
        // while the ad plays.
        if (blindBoxIsAnimating == false)
        { 
            blindBoxIsAnimating = true;
            Singleton<PanelManager>.Instance.GetPanel<DoubleCoinsPanel>().CloseForAdShow();
            TorvaRa.MKAdManager.ShowAd("FreeCoins", FreeCoinsAdViewCompletedSuccessfully, this.VideoFail);
        }
    }

    public void FreeCoinsAdViewCompletedSuccessfully()
    {
        Debug.Log("Video complete in FreeCoinOffer " + onFreeCoinOfferComplete);
        blindBoxIsAnimating = false;
        // AdRewardCoinPanel later calls OnFreeCoinOfferComplete with the coin amount to grant.
        Singleton<PanelManager>.Instance.GetPanel<AdRewardCoinPanel>().ShowReward(OnFreeCoinOfferComplete);
        TorvaRa.MKAnalytics.AdComplete("FreeCoins");
    }

    private void VideoFail(string error)
    {
        // The offer is treated as declined only after the player dismisses the dialog.
        Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, ScriptLocalization.Get("Parse/VIP/Error/NoInternet"), () =>
        {
            blindBoxIsAnimating = false;
            CancelFreeCoinsAdOffer();
        });
    }

    public void CancelFreeCoinsAdOffer()            // called by the reward coin panel when the animation is complete
    {
        // A bag is ready to open, so the bar runs again and BlindBoxOpenPanel receives the held
        // callback instead of it being called here.
        if (PlayerController.Instance.unlockAvailable == true)
        {
            Debug.Log("On Free Coin Offer cancelled with unlock available");
            Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().SetBlindBoxBar(BlindBoxOpenPanel.ShopkinUnlockSources.BonusCoins, onFreeCoinOfferComplete);
        }
        else
        {
            if (onFreeCoinOfferComplete != null)
            {
                onFreeCoinOfferComplete();
            }
            Debug.Log("On Free Coin Offer cancelled with no unlock available");
        }
    }


    void OnFreeCoinOfferComplete(int freeCoinsToGive)
    {
        if (blindBoxIsAnimating)
        {
            Debug.Log("OnOfferComplete is being called while blindbox is already animating!");
        }
        // Set even when already animating; the overlap is only logged.
        blindBoxIsAnimating = true;
        StartCoroutine(OnFreeCoinOfferCompleteIE(freeCoinsToGive));
    }

    IEnumerator OnFreeCoinOfferCompleteIE(int freeCoinsToGive)
    {
        // The held callback goes to the bar and is used by the unlock screen only if a bag
        // completes.
        yield return DoCoinRewardRoutine(freeCoinsToGive, BlindBoxOpenPanel.ShopkinUnlockSources.BonusCoins, onFreeCoinOfferComplete);

        if (PlayerController.Instance.unlockAvailable == false)
        {
            Debug.Log("On offer complete with no unlock " + onFreeCoinOfferComplete);

            //Give the player a chance to see the empty blind box before continuing in the menu
            yield return new WaitForSeconds(1f);

            // Invoked at most once here because it is nulled right after. The trailing 2 s wait
            // only delays the coroutine's end.
            if (onFreeCoinOfferComplete != null)
            {
                onFreeCoinOfferComplete();
                onFreeCoinOfferComplete = null;
            }
        }
        else
        {
            Debug.Log("On offer complete with unlock");
        }
        yield return new WaitForSeconds(2f);

    }

    /// <summary>
    /// Coins fly in first, then progress is credited and the bar started without waiting. The flag
    /// is cleared immediately, so the fill overlaps the caller's 1 s pause.
    /// </summary>
    IEnumerator DoCoinRewardRoutine(int freeCoinsToGive, BlindBoxOpenPanel.ShopkinUnlockSources source, Action onComplete)
    {
        yield return RunCoinAdd(coinParent, freeCoinsToGive);
        PlayerController.Instance.SetPreviousProgress();
        PlayerController.Instance.IncreaseTotalCoins(freeCoinsToGive);
        PlayerController.Instance.CheckBlindBoxProgress(true);
        Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().SetBlindBoxBar(source, onComplete);
        blindBoxIsAnimating = false;
    }

    int Triangle(int n)
    {
        // nth triangular number: 0, 1, 3, 6 for n = 0 to 3.
        return (n * (n + 1)) / 2;
    }

    /// <summary>
    /// Coins spawned by RunCoinAdd that AnimateCoin has not destroyed yet.
    /// </summary>
    List<GameObject> flyingCoins = new List<GameObject>();

    IEnumerator RunCoinAdd(Transform parent, int count = 4)
    {
        // Always spawns 1 to 10 coins whatever the amount. Example: 0 gives 1 coin, 25 gives 10.
        int coinCount = Mathf.Clamp(count, 1, 10);
        GameObject[] coins = new GameObject[coinCount];

        for (int i = 0; i < coinCount; i++)
        {
            // Spawned at scale zero, so each coin stays invisible until its delay ends in
            // AnimateCoin.
            GameObject newCoin = Instantiate(coinPrefab, Vector3.zero, Quaternion.identity);
            newCoin.transform.SetParent(parent);
            newCoin.transform.localScale = Vector3.zero;
            coins[i] = newCoin;
            flyingCoins.Add(newCoin);

            // Delays grow by triangle numbers scaled to fit about half a second. For 4 coins
            // addTime is 0.03125, giving 0, 0.031, 0.094 and 0.1875 s; for 10 coins the last delay
            // is 45 × 0.005 = 0.225 s.
            float addTime = .5f / (coinCount * coinCount);
            StartCoroutine(AnimateCoin(newCoin, Triangle(i) * addTime));
        }

        // Returns after 0.7 s with the sound; later coins may still be animating.
        yield return new WaitForSeconds(0.7f);
        MKAudioManager.Play(coinSound);
    }

    /// <summary>
    /// Grows the coin to the prefab's scale, moves it to coinParent's position from 0.1 s, and
    /// starts shrinking it at 0.6 s, before the 0.6 s move ends. It is destroyed 0.75 s after its
    /// delay.
    /// </summary>
    IEnumerator AnimateCoin(GameObject coin, float delay)
    {
        yield return new WaitForSeconds(delay);
        Vector3 scale = coinPrefab.transform.localScale;
        coin.transform.localScale = Vector3.zero;
        iTween.ScaleTo(coin, scale, 0.2f);
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(coin, coinParent.position, 0.6f);
        yield return new WaitForSeconds(0.50f);
        iTween.ScaleTo(coin, Vector3.zero, 0.2f);
        yield return new WaitForSeconds(0.15f);

        flyingCoins.Remove(coin);
        Destroy(coin);
    }


    //Tokens
    public void OnGiftOfferComplete(int freeCoinsToGive, System.Action onComplete = null)
    {
        if (blindBoxIsAnimating)
        {
            Debug.Log("OnGiftOfferComplete is being called while blindbox is already animating!");
        }
        // Overlap with a running animation is only logged; the new reward still starts.
        blindBoxIsAnimating = true;
        StartCoroutine(GiftRewardRoutine(freeCoinsToGive, onComplete));
    }

    /// <summary>
    /// With no unlock the callback runs after a 1 s pause; otherwise BlindBoxOpenPanel receives it
    /// through the bar.
    /// </summary>
    IEnumerator GiftRewardRoutine(int freeCoinsToGive, System.Action onComplete = null)
    {
        yield return DoCoinRewardRoutine(freeCoinsToGive, BlindBoxOpenPanel.ShopkinUnlockSources.Gift, onComplete);
        if (PlayerController.Instance.unlockAvailable == false)
        {
            Debug.Log("On offer complete with no unlock " + onComplete);
            yield return new WaitForSeconds(1f);
            if (onComplete != null)
            {
                onComplete();
            }
        }
        else
        {
            Debug.Log("On offer complete with unlock");
        }
    }

    public void OnPlayerLevelUpComplete(int freeCoinsToGive, System.Action onComplete = null)
    {
        if (blindBoxIsAnimating)
        {
            Debug.Log("OnPlayerLevelUpComplete is being called while blindbox is already animating!");
        }
        // Overlap is only logged, as with gifts.
        blindBoxIsAnimating = true;
        // A level-up claimed over the quest panel finds this panel hidden with the HUD; the coins
        // fly in on it all the same.
        Show();
        StartCoroutine(PlayerLevelUpRewardRoutine(freeCoinsToGive, onComplete));
    }

    /// <summary>
    /// Same flow as GiftRewardRoutine, with LevelUp as the unlock source.
    /// </summary>
    IEnumerator PlayerLevelUpRewardRoutine(int freeCoinsToGive, System.Action onComplete = null)
    {
        yield return DoCoinRewardRoutine(freeCoinsToGive, BlindBoxOpenPanel.ShopkinUnlockSources.LevelUp, onComplete);
        if (PlayerController.Instance.unlockAvailable == false)
        {
            Debug.Log("On offer complete with no unlock " + onComplete);
            yield return new WaitForSeconds(1f);
            if (onComplete != null)
            {
                onComplete();
            }
        }
        else
        {
            Debug.Log("On offer complete with unlock");
        }
    }


}
