/*
 * Reveals a list of newly collected figures one at a time after a bag-opening animation, then may
 * offer one bonus figure. OpenMiniPacks records every figure as owned and saves before the panel
 * appears. A tap, or the ForceOpen trigger for Store and Doubler sources, starts the open
 * animation. ShowNextShopkin then chains the details panel through the list, passing itself as the
 * callback until the last figure, which calls CompleteOpening. For BlindBoxEarned openings with
 * ads allowed, CompleteOpening awards a bonus for doubler owners or offers an ad; otherwise it
 * closes and runs the stored completion callback once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using I2.Loc;
using System.Collections.Generic;
using TMPro;
using System.Collections;
using TorvaRa;

public class MiniPackOpenPanel : Panel {

    public enum ShopkinUnlockSources
    {
        BlindBoxEarned,
        Store,
        VIPIAP,
        Gems,
        Video,
        Doubler,
        Gift,
        BonusCoins,
        Tutorial,
        MiniGame,
        LevelUp,
        Christmas,
        VIPCode,
        Vending
    }

    public enum StoreUnlockType
    {
        None,
        /// <summary>
        /// A unque pack of callarix including 2/3 ultra rares.
        /// </summary>
        IAPUltraRare,
        /// <summary>
        /// A unique pack of callarix with limited edtion.
        /// </summary>
        IAPLimitedEdition
    }

    /// <summary>
    /// The figures being revealed; shopkinIndex is the position of the next one to hand to the
    /// details panel.
    /// </summary>
    private List<Shopkin>       callarix;
    private ShopkinUnlockSources    unlockSource;
    private Action              onCompleteAction;
    private int                 tapCount;
    private int                 tapsRequired                    = 1;
    private bool                tapAllowed;
    private int                 tapLockRun;
    private int                 shopkinIndex;

    [Header("Blind Box Open Panel")]
    [SerializeField] private Animator   blindBoxAnimator;
    [SerializeField] private AudioClip  revealSound;
    [SerializeField] private AudioClip  tapBoxSound;
    [SerializeField] private Image      image;

    private ShopkinDetailsPanel         _detailsPanel; 

    public Action OnHidden;

    [SerializeField]
    private List<UnityEngine.Object> uILockExclusions;

    public List<UnityEngine.Object> UILockExclusions
    {
        get { return uILockExclusions; }
    }

    /// <summary>
    /// The callback is cleared before it is invoked, so it runs at most once even if it leads back
    /// into Close.
    /// </summary>
    public override void Close()
    {
        base.Close();

        if(onCompleteAction != null)
        {
            Action callback = onCompleteAction;
            onCompleteAction = null;
            callback();
        }
    }
    protected override void OnHide()
    {
        base.OnHide();

        if(OnHidden != null)
        {
            OnHidden();
        }
    }

    /// <summary>
    /// A null or empty list shows a failure dialog and never shows the panel, so completeAction is
    /// not invoked on that path; the sprite is assigned in both cases.
    /// </summary>
    public void OpenMiniPacks(List<Shopkin> callarixToUnlock, ShopkinUnlockSources source, Sprite sprite, Action completeAction)
    {
        image.sprite = sprite;
        
        if(callarixToUnlock == null || callarixToUnlock.Count == 0)
        {
            Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, ScriptLocalization.Get("StoreController/IAP/RestoreFailure"), null, null, PanelShowType.Modal);
        }
        else
        {
            ConfigurePanel(callarixToUnlock, source, completeAction);
            Show();
        }
    }

    /// <summary>
    /// Resets the reveal state and at once records every figure as unlocked and saves, so ownership
    /// is stored before anything is revealed and is kept if the panel closes early. A figure listed
    /// twice gets AddUnlockToShopkin twice.
    /// </summary>
    private void ConfigurePanel(List<Shopkin> callarixToUnlock, ShopkinUnlockSources source, Action completeAction)
    {
        callarix        = callarixToUnlock;
        unlockSource    = source;
        onCompleteAction= completeAction;
        tapCount        = 0;
        tapAllowed      = true;
        shopkinIndex    = 0;

        int unlockCountStart = Singleton<MasterController>.Instance.ShopkinManager.GetShopkinUnlockCount();

        foreach(var shopkin in callarixToUnlock)
        {
            Singleton<MasterController>.Instance.ShopkinManager.AddUnlockToShopkin(shopkin);
        }

        Singleton<MasterController>.Instance.ShopkinManager.SaveOwnedCallarix();

        int callarixUnlocked = Singleton<MasterController>.Instance.ShopkinManager.GetShopkinUnlockCount() - unlockCountStart;
    }

    protected override void OnShow ()
    {
        base.OnShow();

        StartCoroutine(EnableTap());

        _detailsPanel = Singleton<PanelManager>.Instance.GetPanel<ShopkinDetailsPanel>();

        Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().DisableBlindBoxInteractable(true);

        //If this is an instant unlock go straight through
        if(unlockSource == ShopkinUnlockSources.Store || unlockSource == ShopkinUnlockSources.Doubler)
        {
            blindBoxAnimator.SetTrigger("ForceOpen");
        }
    }

    /// <summary>
    /// Taps are ignored while tapAllowed is false, which lasts one second after each tap or reveal.
    /// </summary>
    public void TapBlindBox()
    {
        if(!tapAllowed) return;

            StartCoroutine(EnableTap());
            MKAudioManager.Play(tapBoxSound);
            OpenBlindBox();
    }
    
    /// <summary>
    /// Blocks taps and locks the details panel buttons for one second. Only the latest run releases
    /// the lock: with runs started at 0s and 0.6s, tapAllowed becomes true again at 1.6s.
    /// </summary>
    private IEnumerator EnableTap()
    {
        int run = ++tapLockRun;
        tapAllowed = false;
        if (_detailsPanel != null)
        {
            _detailsPanel.LockButtons(true);
        }
        yield return new WaitForSeconds(1f);
        if (run != tapLockRun) yield break;
        if (_detailsPanel != null)
        {
            _detailsPanel.LockButtons(false);
        }
        tapAllowed = true;
    }

    private void OpenBlindBox()
    {
        StartCoroutine(OpenBlindBoxIE());
    }

    /// <summary>
    /// The 0.6 second wait lets the open animation and reveal sound play before the first figure
    /// appears.
    /// </summary>
    private IEnumerator OpenBlindBoxIE()
    {
        // OPEN THE BOX. ACTIVE THE SHOPKIN
        blindBoxAnimator.SetTrigger("OpenBag");

        MKAudioManager.Play(revealSound);
        yield return new WaitForSeconds(0.6f);
        ShowNextShopkin();
    }

    /// <summary>
    /// With three figures, index 0 and then index 1 are shown with ShowNextShopkin as their
    /// callback, moving the index to 2. Index 2 is the last one, so it is shown with
    /// CompleteOpening. A single figure goes straight to CompleteOpening. The list must hold at
    /// least one entry.
    /// </summary>
    protected void ShowNextShopkin()
    {
        // Automatically shows end screen when the next shopkin is the last one

        StartCoroutine(EnableTap());

        if (shopkinIndex < callarix.Count - 1)
        {
            _detailsPanel.Show(callarix[shopkinIndex], ShowNextShopkin, true);
            shopkinIndex++;
        }
        else
        {
            _detailsPanel.Show(callarix[shopkinIndex], CompleteOpening, true);
        }
    }

    /// <summary>
    /// Only BlindBoxEarned openings with showAds set can lead to a bonus; every other source closes
    /// at once.
    /// </summary>
    public void CompleteOpening()
    {
        Debug.Log("Attempting to close panel");

        //Don't show ads if its not safe
        if (unlockSource == ShopkinUnlockSources.BlindBoxEarned && Singleton<TutorialManager>.Instance.showAds)
        {
            if (MKIAPManager.HasPurchasedItem("doubler"))
            {
                Singleton<PanelManager>.Instance.GetPanel<CupcakeQueenPanel>().ShowCupcakeQueen(PermaDoubleReward, null, CupcakeQueenPanel.ParticleType.BlindBox);
            }
            else
            {
                videoRequested = false;

                //Only show the day panel if there is a valid ad to play
                if(MKAdManager.AdAvailable())
                {
                    Singleton<PanelManager>.Instance.GetPanel<DoubleShopkinPanel>().Show(ShowAd, CancelButtonPressed);
                }
                else
                {
                    Close();
                }
            }
        }
        else
        {
            Debug.Log("Closing panel");
            Close();
        }
    }

    private void PermaDoubleReward()
    {
        AwardBonusShopkin(ShopkinUnlockSources.Doubler);
    }

    /// <summary>
    /// Draws one figure and reconfigures the panel with it, which saves it as owned. The existing
    /// completion callback is kept. The figure is revealed directly, without the bag animation.
    /// Because the source becomes Doubler or Video, this second CompleteOpening closes instead of
    /// offering another bonus.
    /// </summary>
    private void AwardBonusShopkin(ShopkinUnlockSources source)
    {
        List<Shopkin> shopkinForDisplaying = Singleton<MasterController>.Instance.UnlockManager.GetCallarixBasedOnBlindBoxUnlockCount(1);

        ConfigurePanel(shopkinForDisplaying, source, onCompleteAction);

        ShowNextShopkin();
    }

    private void ShowAd()
    {
        ParentGateComplete();
    }

    /// <summary>
    /// videoRequested stops a second ad request. The offer panel is closed before the "FreeCoins"
    /// ad is played.
    /// </summary>
    public void ParentGateComplete()
    {
        if (!videoRequested)
        {
            videoRequested = true;
            Singleton<PanelManager>.Instance.GetPanel<DoubleShopkinPanel>().CloseForAdShow();
            MKAdManager.ShowAd("FreeCoins", VideoComplete, VideoFail);
        }
    }

    public void VideoComplete()
    {
        MKAnalytics.AdComplete("ExtraShopkin", "");

        AwardBonusShopkin(ShopkinUnlockSources.Video);
    }

    /// <summary>
    /// When the dialog is dismissed, the flag must be cleared before CancelButtonPressed is called,
    /// or that call would return without closing.
    /// </summary>
    public void VideoFail(string error)
    {
        Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, ScriptLocalization.Get("Parse/VIP/Error/NoInternet"), () => 
        {
            videoRequested = false;
            CancelButtonPressed();
        });
    }

    /// <summary>
    /// Set from the ad request until a failure is dismissed; while it is true, CancelButtonPressed
    /// leaves the panel open.
    /// </summary>
    bool videoRequested;
    public void CancelButtonPressed()
    {
        if (videoRequested) return;

        Debug.Log("Free Shopkin Offer Cancelled");
        Close();
    }

    /// <summary>
    /// IAPUltraRare builds a pack of 2 Ultra Rare picks plus 3 from the blind-box draw.
    /// IAPLimitedEdition builds 1 Limited Edition pick plus 7. None returns null.
    /// </summary>
    private List<Shopkin> GetCallarixForStorePurchase(StoreUnlockType specialUnlockType)
    {
        List<Shopkin>   callarixForDisplaying = null;
        switch(specialUnlockType)
        {
            case StoreUnlockType.IAPUltraRare:
                callarixForDisplaying   = GetCallarixForRarityPack("Ultra Rare", 2, 3);
                break;
            case StoreUnlockType.IAPLimitedEdition:
                callarixForDisplaying   = GetCallarixForRarityPack("Limited Edition", 1, 7);
                break;
            default: break;
        }

        return callarixForDisplaying;
    }

    /// <summary>
    /// Makes rarityCount separate random picks from the figures of that rarity, then appends the
    /// blind-box draw for uniqueCount with its flag set to true, in that order.
    /// </summary>
    private List<Shopkin> GetCallarixForRarityPack(string rarity, int rarityCount, int uniqueCount)
    {
        List<Shopkin>           callarixForDisplaying   = new List<Shopkin>();
        Shopkin                 shopkinToUnlock;

        for(int i = 0 ; i < rarityCount ; i++)
        {
            shopkinToUnlock   = Singleton<MasterController>.Instance.UnlockManager.GetRandomShopkinFromShopkinList(Singleton<MasterController>.Instance.ShopkinManager.GetCallarixForRarity(rarity), -1);
            callarixForDisplaying.Add(shopkinToUnlock);
        }

        callarixForDisplaying.AddRange(Singleton<MasterController>.Instance.UnlockManager.GetCallarixBasedOnBlindBoxUnlockCount(uniqueCount, true));

        return callarixForDisplaying;
    }
}
