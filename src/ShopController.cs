/*
 * Runs the in-game shop screen. On enable it builds a layout chosen by the current game, disables
 * touches on the sticker picker and effect list, and subscribes to store purchase events. On
 * disable it undoes each of these. BuildShopLayout fills two rows with purchasable items. When a
 * purchase completes, OnItemPurchased maps the product id to an unlock or to the sticker gift bag,
 * reports it to analytics, then refreshes every item's price label. The gift bag shows random
 * party stickers and closes itself 1.5 seconds after it is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;

using Callarix.StationeryShop;

public class ShopController : MonoBehaviour
{
    /// <summary>
    /// Product ids shared with StoreController; OnItemPurchased matches them exactly.
    /// </summary>
    private const string VIPPack = "vipcode";

    private const string TwoBlindBagsIAP = "blindbagpack_01";
    private const string TenBlindBagsIAP = "blindbagpack_02";
    private const string UltraRareIAP = "blindbagpack_03";
    private const string LimitedEditionIAP = "blindbagpack_05";
    private const string AllCreativeIAP = "creative_all";
    private const string DoublerIAP = "doubler";

    public enum LayoutType
    {
        /// <summary>
        /// None is the starting value, so the first SetLayoutFor call with a real layout always
        /// builds.
        /// </summary>
        None = -1,
        Collection,
        StationeryShop,
    }

    public Transform shopContentParent;
    public ShopListRow shopListRowPrefab;
    public ShopListItem blindBagItemPrefab;
    public ShopListItem blindBagItemAltPrefab;
    public ShopListItem creativePackItemPrefab;
    public ShopListItem largeItemPrefab;
    public ShopListItem doublerItemPrefab;

    public Sprite[] creativePackStickers;  // This isn't used anymore

    public GameObject storeGiftBag;
    public GameObject storeGiftBagInside;
    public ParticleSystem storeGiftBagParticles;
    public Animator storeGiftBagAnimator;
    public RawImage[] storeGiftBagImages;

    /// <summary>
    /// Also passed to analytics as the place where a purchase happened.
    /// </summary>
    protected LayoutType currentLayout = LayoutType.None;

    protected void OnEnable()
    {
        // For any other game the layout is left as it was, so nothing is built unless a previous
        // enable built it.
        if (MasterController.Instance.currentGame == Scenes.Shopville) {
            SetLayoutFor(LayoutType.Collection);
        } else if (MasterController.Instance.currentGame == Scenes.StationeryShop) {
            SetLayoutFor(LayoutType.StationeryShop);
        }
        
        if (StickerPicker.Instance) {
            StickerPicker.Instance.DisableTouches();
        }
        if (EffectListManager.Instance) {
            EffectListManager.Instance.DisableTouches();
        }
        // Must be paired with the Remove in OnDisable, or the handler would stay registered while
        // the shop is hidden.
        StoreController.ITEM_PURCHASED_EVENT.Add(OnItemPurchased);
    }

    protected void OnDisable()
    {
        if (StickerPicker.Instance) {
            StickerPicker.Instance.EnableTouches();
        }
        if (EffectListManager.Instance) {
            EffectListManager.Instance.EnableTouches();
        }
        StoreController.ITEM_PURCHASED_EVENT.Remove(OnItemPurchased);
    }

    public void SetLayoutFor(LayoutType layout)
    {
        // Re-enabling in the same game keeps the existing items instead of destroying and
        // rebuilding them.
        if (currentLayout == layout) {
            return;
        }
        BuildShopLayout(layout);
        currentLayout = layout;
    }

    private void OnItemPurchased(string itemId)
    {
        Debug.Log("On item purchased " + itemId);
        if (itemId == TwoBlindBagsIAP) {
            ShopkinUnlockController.Instance.UnlockCallarixIAPBlindBagPack(2);
        } else if (itemId == TenBlindBagsIAP) {
            ShopkinUnlockController.Instance.UnlockCallarixIAPBlindBagPack(10);
        } else if (itemId == UltraRareIAP) {
            ShopkinUnlockController.Instance.UnlockCallarixIAPUltraRare();
        } else if (itemId == LimitedEditionIAP) {
            ShopkinUnlockController.Instance.UnlockCallarixIAPLimitedEdition();
        } else if (itemId == VIPPack) {
            Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.VIPIAP, null, BlindBoxOpenPanel.StoreUnlockType.None);
        } else {  // AllCreativeIAP or DoublerIAP
            ShowStoreGiftBag(itemId);
        }
        CallarixAnalytics.MakePurchase(itemId, currentLayout.ToString());
        // Re-queries the store so the item just bought shows its purchased label.
        RefreshButtons();
    }

    /// <summary>
    /// Fills each image with a different sticker by drawing from a copy of the party collection
    /// without replacement. Once the pool is empty, later images draw with repeats. Example: with 3
    /// stickers and 5 images, the first 3 images differ and the last 2 are random picks from all 3.
    /// </summary>
    public void ShowStoreGiftBag(string iapID)
    {
        storeGiftBag.SetActive(true);
        // The inside stays hidden until the bag is pressed.
        storeGiftBagInside.SetActive(false);

        StickerCollection allStickers = Resources.Load<StickerCollection>( string.Format ("EmotePacks/Stickers_Party") );
        List<StickerDef> unusedStickers = new List<StickerDef>();
        unusedStickers.AddRange( allStickers.stickers );

        foreach( RawImage r in storeGiftBagImages )
        {
            StickerDef sticker;
            if (unusedStickers.Count > 0) {
                // Get another sticker from the shuffled collection
                sticker = unusedStickers[Random.Range(0, unusedStickers.Count)];
                unusedStickers.Remove(sticker);
            } else {
                // Randomly get any sticker
                sticker = allStickers.stickers[Random.Range(0, allStickers.stickers.Length)];
            }
            r.texture = (Resources.Load( sticker.GetPath(allStickers) ) as Texture);
        }
    }

    public void OnStoreGiftBagPressed()
    {
        StartCoroutine( OnStoreGiftBagPressedRoutine() );
    }

    protected IEnumerator OnStoreGiftBagPressedRoutine()
    {
        // The inside and particles appear while the open animation plays. After 1.5 seconds both
        // the inside and the bag are hidden.
        storeGiftBagAnimator.SetTrigger("OpenBag");

        storeGiftBagInside.SetActive(true);
        storeGiftBagParticles.Play();
        yield return new WaitForSeconds(1.5f);

        storeGiftBagInside.SetActive(false);
        storeGiftBag.SetActive(false);
    }

    /// <summary>
    /// Chooses the plain or alternate prefab and writes the bag count as TextMeshPro rich text with
    /// a smaller x. Example: 10 gives the text "&lt;size=70&gt;x&lt;/size&gt;10".
    /// </summary>
    protected ShopListItem MakeBlindBagItem(string iapName, int numberOfBags, bool useAlt)
    {
        ShopListItem blindbagItem = Instantiate( (useAlt ? blindBagItemAltPrefab : blindBagItemPrefab) );
        TextMeshProUGUI bagText = blindbagItem.bagText;
        bagText.text = string.Format("<size=70>x</size>{0}", numberOfBags);
        return blindbagItem;
    }

    protected void BuildShopLayout(LayoutType layout)
    {
        // Clear existing elements
        foreach (Transform child in shopContentParent.transform) {
            // Destroy takes effect at the end of the frame, so the old rows still exist while the
            // new ones are added.
            Destroy(child.gameObject);
        }

        ShopListRow row = Instantiate(shopListRowPrefab);
        // Passing false keeps the row's local values, so it takes its place in the content
        // parent's layout.
        row.transform.SetParent(shopContentParent, false);
        // The third slot swaps by layout. The stationery shop puts the all-creative pack in row
        // one and the doubler in row two, and other layouts do the reverse, so each layout shows
        // both products once.
        row.AddItemToRow(MakeBlindBagItem(string.Empty, 5, false), UltraRareIAP, BadgeType.UltraRare);
        row.AddItemToRow(MakeBlindBagItem(string.Empty, 10, true), TenBlindBagsIAP, BadgeType.BestValue);
        if (layout != LayoutType.StationeryShop) {
            row.AddItemToRow(Instantiate(doublerItemPrefab), DoublerIAP, BadgeType.None);
        }
        else {
            row.AddItemToRow(Instantiate(largeItemPrefab), AllCreativeIAP, BadgeType.None);
        }
        row.UpdateLayout();

        row = Instantiate(shopListRowPrefab);
        row.AddItemToRow(MakeBlindBagItem(string.Empty, 8, false), LimitedEditionIAP, BadgeType.LimitedEdition);
        row.AddItemToRow(MakeBlindBagItem(string.Empty, 2, true), TwoBlindBagsIAP, BadgeType.None);
        if (layout != LayoutType.StationeryShop) {
            row.AddItemToRow(Instantiate(largeItemPrefab), AllCreativeIAP, BadgeType.None);
        } else {
            row.AddItemToRow(Instantiate(doublerItemPrefab), DoublerIAP, BadgeType.None);
        }
        row.transform.SetParent(shopContentParent, false);
        row.UpdateLayout();
    }

    protected void RefreshButtons()
    {
        // Only active items are found, so an item that is disabled at this moment is refreshed
        // later by its own OnEnable.
        ShopListItem[] items = GetComponentsInChildren<ShopListItem>();
        foreach (ShopListItem item in items) {
            item.RefreshPurchasedState();
        }
    }
}
