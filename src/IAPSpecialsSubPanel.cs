/*
 * Drives the specials tab: which deals and whether the starter pack are visible, whether the list
 * can scroll, and a live countdown for the starter offer. SetupSpecials feeds server data into
 * each special, OnShow refreshes visibility and resets the scroll each time the tab opens, and
 * Update hides the starter pack once it becomes locked.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class IAPSpecialsSubPanel : TabSubPanel {

    [SerializeField]
    private TMPro.TMP_Text starterPackTime_TMP = null;
    [SerializeField]
    private GameObject starterPackGO = null;
    [SerializeField]
    private GameObject nothingAvailableGO = null;
    [SerializeField]
    private ScrollRect scrollRect = null;
    [SerializeField]
    private RectTransform contentTransform = null;

    [SerializeField]
    private IAPSpecial[] IAPSpecials = null;

    protected override void OnShow()
    {
        base.OnShow();

        starterPackTime_TMP.gameObject.SetActive(Singleton<MasterController>.Instance.UnlockManager.IsStarterOfferInPeriod);
        bool starterPackAvailable = Singleton<MasterController>.Instance.UnlockManager.IsStarterPackOfferLocked == false;
        starterPackGO.SetActive(starterPackAvailable);

        bool anyDealActive = false;
        foreach(IAPSpecial iap in IAPSpecials)
        {
            if (iap.gameObject.activeSelf)
            {
                anyDealActive = true;
                iap.OnShow();
            }
        }

        // Scrolling is enabled only when the starter pack and at least one deal are both visible.
        scrollRect.enabled = starterPackAvailable && anyDealActive;

        // Moves the content back to the top on each show while keeping its x and z positions.
        contentTransform.localPosition = new Vector3(contentTransform.localPosition.x, 0, contentTransform.localPosition.z);

        nothingAvailableGO.SetActive(starterPackAvailable == false && anyDealActive == false);
    }

    public void SetupSpecials(string[] specialsData)
    {
        // Each special takes the line at its own index, so specialsData needs at least as many
        // entries as there are IAPSpecials.
        for(int i = 0; i < IAPSpecials.Length; i++)
        {
            IAPSpecials[i].Initialise(specialsData[i]);
        }

        bool anyDealActive = false;
        foreach (IAPSpecial iap in IAPSpecials)
        {
            if (iap.gameObject.activeSelf)
            {
                anyDealActive = true;
            }
        }

        // Here scrolling depends only on the deals, not on the starter pack.
        scrollRect.enabled = anyDealActive;
    }

    void Update()
    {
        if (Singleton<MasterController>.Instance.UnlockManager.IsStarterPackOfferLocked)
        {
            starterPackGO.SetActive(false);
            scrollRect.enabled = false;
            // Snaps the scroll view to its top-right normalized position while scrolling is
            // disabled.
            scrollRect.normalizedPosition = new Vector2(1, 1);
        }
        else if(starterPackTime_TMP != null)
        {
            // Each frame while the pack is unlocked, appends the time left to the localized
            // limited-offer label.
            starterPackTime_TMP.text = ScriptLocalization.Get("IAPPanel/LimitedOffer") + Singleton<MasterController>.Instance.UnlockManager.StarterPackTimeLeft;
        }
    }
}
