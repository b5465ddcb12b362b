/*
 * Runs one blind-bag unlock sequence at a time through a lazily found singleton. Each entry point
 * fills callarixToUnlock, sets numberToUnlock and completeAction, then calls ShowBlindBagOpen.
 * After that, CompletedBlindBagOpen shows and logs the figure at index numberUnlocked, and
 * CompletedUnlockingShopkin advances that index until it equals numberToUnlock. FinishUnlock then
 * either runs the complete action or starts one bonus round through the doubler or an ad offer,
 * with unlockingFreeShopkin marking that round. All counters and the list are shared fields, so a
 * second entry call before FinishUnlock would overwrite the sequence in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Callarix.Constants.UI;

public class ShopkinUnlockController : MonoBehaviour
{
    /// <summary>
    /// Cached on first access by searching the scene; stays null if no instance exists.
    /// </summary>
    private static ShopkinUnlockController _instance;

    private int numberToUnlock = 0;
    private int numberUnlocked = 0;
    /// <summary>
    /// True while the single bonus figure from the doubler or ad offer is being unlocked, so the
    /// next FinishUnlock runs the complete action instead of offering another bonus.
    /// </summary>
    private bool unlockingFreeShopkin = false;
    /// <summary>
    /// Only UnlockCallarix sets this, so the IAP and advent entry points keep the value from the
    /// last UnlockCallarix call.
    /// </summary>
    private bool allowFreeShopkinUnlock;
    private ShopkinUnlockType completeAction;
    private List<Shopkin> callarixToUnlock = new List<Shopkin>();

    [SerializeField]
    private GameObject openBlindBagParent;
    [SerializeField]
    private Animator openBlindBagAnimator;
    [SerializeField]
    private Animator cupcakeQueen;
    [SerializeField]
    private ParticleSystem permaDoubleUpParticle;
    [SerializeField]
    private GameObject[] hubUIElements;


    public UI_OpenBlindbag uiOpenBlindBag;

    /// <summary>
    /// Inspector toggle; Update clears it in the same frame, so each tick of the box starts exactly
    /// one HubCoin unlock.
    /// </summary>
    public bool testUnlock = false;

    public static ShopkinUnlockController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ShopkinUnlockController>();
            }
            return _instance;
        }
    }

    public void Update()
    {
        if (testUnlock)
        {
            testUnlock = false;
            UnlockCallarix(1, ShopkinUnlockType.HubCoin, true);
        }
    }

    public void UnlockCallarix(int numberToUnlock, ShopkinUnlockType completeAction, bool allowDoubleShopkinAd = true)
    {
        this.numberToUnlock = numberToUnlock;
        this.completeAction = completeAction;
        this.allowFreeShopkinUnlock = allowDoubleShopkinAd;
        // The VIP list comes from the code and ignores numberToUnlock, so the two can differ;
        // CompletedBlindBagOpen guards against the index running past the list.
        if (completeAction == ShopkinUnlockType.VIP)
        {
            callarixToUnlock = MasterController.Instance.UnlockManager.GetCallarixForVIPCode();
        }
        else
        {
            // Passes false as the last argument, where the IAP paths pass true.
            callarixToUnlock = MasterController.Instance.UnlockManager.GetCallarixBasedOnBlindBoxUnlockCount(
                numberToUnlock, false);
        }
        ShowBlindBagOpen();
    }

    public void UnlockCallarixIAPBlindBagPack(int numberToUnlock)
    {
        this.numberToUnlock = numberToUnlock;
        this.completeAction = ShopkinUnlockType.IAP;
        callarixToUnlock = MasterController.Instance.UnlockManager.GetCallarixBasedOnBlindBoxUnlockCount(
            numberToUnlock, true);
        ShowBlindBagOpen();
        // The shown IAP and advent paths save unlocks as soon as the bag starts; the level and VIP
        // path does not save here.
        MasterController.Instance.ShopkinManager.SaveOwnedCallarix();
    }

    public void UnlockCallarixIAPUltraRare()
    {
        // Five bags: two Ultra Rare picks from the loop plus three level picks, so numberToUnlock
        // matches the list length.
        numberToUnlock = 5;
        completeAction = ShopkinUnlockType.IAP;
        List<Shopkin> allCallarix = new List<Shopkin>();
        for (int i = 0; i < 2; i++)
        {
            Shopkin shoppy = MasterController.Instance.UnlockManager.GetRandomShopkinFromShopkinList(
                MasterController.Instance.ShopkinManager.GetCallarixForRarity("Ultra Rare"), -1);
            // Each random pick is recorded as unlocked immediately, before the reveal plays.
            MasterController.Instance.ShopkinManager.AddUnlockToShopkin(shoppy);
            allCallarix.Add(shoppy);
        }
        allCallarix.AddRange(MasterController.Instance.UnlockManager.GetCallarixBasedOnBlindBoxUnlockCount(3, true));

        callarixToUnlock = allCallarix;
        ShowBlindBagOpen();
        MasterController.Instance.ShopkinManager.SaveOwnedCallarix();
    }

    public void UnlockCallarixIAPLimitedEdition()
    {
        // Eight bags: one Limited Edition pick plus seven level picks.
        numberToUnlock = 8;
        completeAction = ShopkinUnlockType.IAP;
        List<Shopkin> allCallarix = new List<Shopkin>();
        for (int i = 0; i < 1; i++)
        {
            Shopkin shoppy = MasterController.Instance.UnlockManager.GetRandomShopkinFromShopkinList(
                MasterController.Instance.ShopkinManager.GetCallarixForRarity("Limited Edition"), -1);
            MasterController.Instance.ShopkinManager.AddUnlockToShopkin(shoppy);
            allCallarix.Add(shoppy);
        }
        allCallarix.AddRange(MasterController.Instance.UnlockManager.GetCallarixBasedOnBlindBoxUnlockCount(7, true));

        callarixToUnlock = allCallarix;
        ShowBlindBagOpen();
        MasterController.Instance.ShopkinManager.SaveOwnedCallarix();
    }

    public void UnlockCallarixAdventCalendar(string shopkinID)
    {
        numberToUnlock = 1;
        completeAction = ShopkinUnlockType.ChristmasGifts;

        Shopkin shoppy = MasterController.Instance.ShopkinManager.GetShopkinForId(shopkinID);

        // An already owned figure is swapped for a random one of the same rarity, taken from all
        // figures of that rarity. If that list is empty, the owned figure is kept.
        // Random.Range with ints excludes the upper bound, so the index stays within 0 to Count
        // minus 1.
        if (shoppy.IsUnlocked)
        {
            List<Shopkin> unlockedOnes = MasterController.Instance.ShopkinManager.GetCallarixForRarity(shoppy.Rarity);
            if (unlockedOnes.Count > 0)
            {
                shoppy = unlockedOnes[Random.Range(0, unlockedOnes.Count)];
            }
        }
        MasterController.Instance.ShopkinManager.AddUnlockToShopkin(shoppy);

        callarixToUnlock = new List<Shopkin>() { shoppy };
        ShowBlindBagOpen();
        MasterController.Instance.ShopkinManager.SaveOwnedCallarix();
    }

    private void ShowBlindBagOpen()
    {
        // The doubler animation plays only during a bonus round, when the bonus is allowed and
        // "doubler" is owned; otherwise the bag UI just appears.
        if(allowFreeShopkinUnlock && unlockingFreeShopkin && StoreController.Instance.IsItemUnlocked("doubler") )
        {
            StartCoroutine(RunPermaDoubleShopkinAnimation());
        }
        else
        {
            openBlindBagParent.SetActive(true);
        }
    }

    /// <summary>
    /// Timeline: the queen rises from y -10 to -3 over 0.7 s, triggers "double" at 0.5 s, and at
    /// 1.25 s the particles play and the bag force-opens. At 2.25 s she sinks over 0.4 s, and she
    /// is hidden at 2.76 s, just after that tween ends.
    /// </summary>
    private IEnumerator RunPermaDoubleShopkinAnimation()
    {
        cupcakeQueen.gameObject.SetActive(true);
        cupcakeQueen.transform.position = new Vector3(-5f, -10f, -5f);

        Hashtable args = new Hashtable();
        args.Add("position", new Vector3(-5f, -3f, -5f));
        args.Add("time", 0.7f);
        args.Add("easetype", "easeInOutSine");
        iTween.MoveTo(cupcakeQueen.gameObject, args);

        yield return new WaitForSeconds(0.5f);
        cupcakeQueen.SetTrigger("double");
        yield return new WaitForSeconds(0.75f);

        permaDoubleUpParticle.Play();
        openBlindBagParent.SetActive(true);
        openBlindBagAnimator.SetTrigger("ForceOpen");

        yield return new WaitForSeconds(1f);

        args = new Hashtable();
        args.Add("position", new Vector3(-5f, -10f, -5f));
        args.Add("time", 0.4f);
        args.Add("easetype", "easeInOutSine");
        iTween.MoveTo(cupcakeQueen.gameObject, args);

        yield return new WaitForSeconds(0.51f);
        cupcakeQueen.gameObject.SetActive(false);

    }

    public void CompletedBlindBagOpen()
    {
        // Stops a list index out of range when numberToUnlock exceeds the list, as a short VIP
        // list can cause.
        if (numberUnlocked >= callarixToUnlock.Count)
        {
            Debug.LogError("CallarixUnlock Mismatch count " + numberToUnlock + " unlocked vs " + callarixToUnlock.Count + " to unlock");
            return;
        }
        uiOpenBlindBag.UpdateShopkinDetails(callarixToUnlock[numberUnlocked]);
        MasterUIController.Instance.ScrollShopkin = callarixToUnlock[numberUnlocked];

        bool vip = completeAction == ShopkinUnlockType.VIP;
        // Analytics are skipped during the tutorial. Once the collection is complete,
        // UnlockedAllCallarix fires on every later reveal, not just once.
        if (!TutorialManager.Instance.IsTutorialActive)
        {
            if (MasterController.Instance.ShopkinManager.AreAllCallarixUnlocked())
            {
                CallarixAnalytics.UnlockedAllCallarix();
            }
            CallarixAnalytics.UnlockCharacter(callarixToUnlock[numberUnlocked].Name, vip, callarixToUnlock[numberUnlocked].Rarity);
        }
    }

    public void CompletedUnlockingShopkin()
    {
        // With numberToUnlock 3, the third call makes the count 3 and finishes; the first two
        // calls reveal indices 1 and 2.
        numberUnlocked++;
        if (numberUnlocked == numberToUnlock)
        {
            FinishUnlock();
        }
        else
        {
            CompletedBlindBagOpen();
        }
    }

    public void FinishUnlock()
    {
        uiOpenBlindBag.CloseBlindBag();
        // Only these four actions can earn a bonus round; IAP and VIP go straight to
        // RunCompleteAction.
        if ( (completeAction == ShopkinUnlockType.Restart || 
            completeAction == ShopkinUnlockType.ReturnToHub || 
            completeAction == ShopkinUnlockType.HubCoin || 
            completeAction == ShopkinUnlockType.ChristmasGifts) )
        {
            // Reset clears the list and counters but keeps completeAction, which PlayVideoComplete
            // reuses for the bonus bag.
            Reset();
            bool hasDoubler = StoreController.Instance.IsItemUnlocked("doubler");
            // Second pass, after the bonus figure: clear the flag and continue with the saved
            // action.
            if (unlockingFreeShopkin)
            {
                unlockingFreeShopkin = false;
                RunCompleteAction();
            }
            else if (allowFreeShopkinUnlock && hasDoubler)
            {
                // A doubler owner gets the bonus bag automatically after 0.5 s. Setting the flag
                // makes the next ShowBlindBagOpen play the queen animation.
                Invoke("PlayVideoComplete", 0.5f);
                unlockingFreeShopkin = true;
            }
            else if (allowFreeShopkinUnlock && TorvaRa.MKAdManager.AdAvailable() && TorvaRa.MKAdManager.AdsEnabled)
            {
                // With the flag set, PlayVideoComplete starts the bonus bag, while
                // SkipVideoPressed runs the complete action instead. The offer is today's
                // DoubleShopkinPanel; its tick shows the "ExtraShopkin" ad.
                DoubleShopkinPanel offer = Singleton<PanelManager>.Instance.GetPanel<DoubleShopkinPanel>();
                offer.Show(() => {
                    offer.CloseForAdShow();
                    TorvaRa.MKAdManager.ShowAd("ExtraShopkin", PlayVideoComplete, reason => SkipVideoPressed());
                }, SkipVideoPressed);
                unlockingFreeShopkin = true;
            }
            else
            {
                RunCompleteAction();
            }

        }
        else
        {
            RunCompleteAction();
        }
        // Hub elements are re-enabled on every finish, including when a bonus round is about to
        // start.
        foreach (GameObject ele in hubUIElements)
        {
            ele.SetActive(true);
        }
        MasterUIController.Instance.UpdateShopkinList();
    }

    private void Reset()
    {
        callarixToUnlock = new List<Shopkin>();
        numberToUnlock = 0;
        numberUnlocked = 0;
    }

    /// <summary>
    /// IAP, VIP and HubCoin have no branch here; for them only the tutorial check and Reset run.
    /// </summary>
    private void RunCompleteAction()
    {
        if (completeAction == ShopkinUnlockType.Restart)
        {
            MasterController.Instance.RestartScene();
        }
        else if (completeAction == ShopkinUnlockType.ReturnToHub)
        {
            MasterController.Instance.ReturnToHub();
        }
        else if (completeAction == ShopkinUnlockType.ChristmasGifts)
        {
            MasterUIController.Instance.AdventCalendarScreen.CheckAndShowBackgroundReward();
        }

        TutorialManager tutorialManager = TutorialManager.Instance;
        if (tutorialManager.IsTutorialActive)
        {
            // The old blind-bag check and collection screen have no counterpart: the current
            // tutorial state gets an empty trigger and decides itself.
            tutorialManager.TriggerTutorialStateUpdate();
        }

        // Clears the sequence so the next entry call starts from index 0.
        Reset();
    }

    public void PlayVideoComplete()
    {
        // Unlocks one bonus figure with the same completeAction. Because unlockingFreeShopkin is
        // already true, its FinishUnlock ends the round rather than offering another bonus.
        UnlockCallarix(1, completeAction, allowDoubleShopkinAd: true);
    }

    public void SkipVideoPressed()
    {
        unlockingFreeShopkin = false;
        RunCompleteAction();
    }
}
