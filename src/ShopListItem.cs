/*
 * One purchasable tile in the shop grid. It holds a store product id and derives its localized
 * title and description terms from that id. It shows either the store price or a localized
 * purchased or unavailable label. A click plays the Clicked animation and then either starts the
 * purchase or shows an already-purchased message.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using TMPro;

public class ShopListItem : MonoBehaviour
{
    private ShopListRow listRow;
    private LayoutElement layoutElement;
    private string iapId;
    private Animator animController;

    public Text priceText;
    public BasicTextUpdater itemTitleText;
    public BasicTextUpdater itemDescriptionText;
    public GameObject bestValueBadge;
    public TextMeshProUGUI bagText;

    private bool hasPurchased = false;

    private void Awake()
    {
        layoutElement = GetComponentInChildren<LayoutElement>();
        animController = GetComponentInChildren<Animator>();

        // Gives the tile a default product id, so its labels are filled until SetIapId is called
        // with another id.
        SetIapId("stickers_01");
    }

    private void OnEnable()
    {
        RefreshPurchasedState();
    }

    /// <summary>
    /// Re-caches the owning row whenever the tile is reparented, such as when a row takes it.
    /// </summary>
    private void OnTransformParentChanged()
    {
        listRow = GetComponentInParent<ShopListRow>();
    }

    public void OnItemClicked()
    {
        animController.SetTrigger("Clicked");

        if (hasPurchased) {
            // Show an error message
            MasterUIController.Instance.ShowGeneralMessageTerm("IAP/AlreadyPurchased");

        } else {
            // Take them to the purchase page
            StoreController.Instance.PurchaseItem(iapId);
        }
    }

    /// <summary>
    /// Terms follow the pattern IAP/&lt;id&gt;_title and IAP/&lt;id&gt;_desc. Example:
    /// "blindbagpack_02" gives "IAP/blindbagpack_02_title".
    /// </summary>
    public void SetIapId(string id)
    {
        iapId = id;
        RefreshPurchasedState();

        string termStart = "IAP/" + id;

        string title = termStart + "_title";
        string desc = termStart + "_desc";

        itemTitleText.SetTerm(title);
        itemDescriptionText.SetTerm(desc);
    }

    public void EnableBadge(BadgeType badgeEnabled)
    {
        // Leaves the badge untouched when there is no badge object or it has no Localize
        // component.
        if (bestValueBadge == null) {
            return;
        }

        Localize bestValueBadgeText = bestValueBadge.GetComponent<Localize>();
        if (bestValueBadgeText == null) {
            return;
        }

        // Any type other than None shows the badge; the switch below only chooses its text.
        bestValueBadge.SetActive(badgeEnabled != BadgeType.None);
        switch (badgeEnabled) {
            case BadgeType.BestValue:
                // Nothing to do - term for best value is set in the editor
                break;
            case BadgeType.UltraRare:
                bestValueBadgeText.SetTerm("UltraRareBadge");
                break;
            case BadgeType.LimitedEdition:
                bestValueBadgeText.SetTerm("LimitedEditionBadge");
                break;
            default:
                break;
        }
    }

    public void RefreshPurchasedState()
    {
        hasPurchased = StoreController.Instance.IsItemUnlocked(iapId);
        string price = StoreController.Instance.GetPriceForItem(iapId);

        // The store's "Unavailable" price wins over purchased state; otherwise an owned item shows
        // Purchased instead of its price.
        if (price == "Unavailable") {
            priceText.text = LocalizationManager.GetTermTranslation("Unavailable");
        } else if (hasPurchased) {
            priceText.text = LocalizationManager.GetTermTranslation("Purchased");
        } else {
            priceText.text = price;
        }
    }
}
