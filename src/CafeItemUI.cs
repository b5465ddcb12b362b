/*
 * Shows one store entry for a cafe item: its localized name, gem price, unlock level and one of
 * three status overlays. Setting Status records the requested value but shows Locked while the
 * player's level is below the requirement. OnEnable reapplies the requested value and reloads the
 * sprite from its Resources path, and OnDisable unloads it. PurchaseWithGems opens a confirmation
 * dialog, and confirming it either sends the player to the gem shop or spends the gems and records
 * ownership.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CafeItemUI : MonoBehaviour
{
    [SerializeField] private string name = default;
    [SerializeField] private TMP_Text name_TMP = default;

    private string id;

    [SerializeField]
    private GameObject locked = default;
    [SerializeField]
    private GameObject owned = default;
    [SerializeField]
    private GameObject notOwned = default;

    [SerializeField]
    private Image itemImage = default;
    [SerializeField]
    private TMP_Text purchase_TMP = default;
    [SerializeField]
    private TMP_Text level_TMP = default;

    private Sprite sprite;
    private string sprite_path;

    private CafeItemStatus status;

    private CafeItemStatus requestedStatus;

    private int levelRequirement;

    private int gemCost;

    public CafeItemStatus Status
    {
        get => status;
        set
        {

            // The requested value is kept separately so OnEnable can re-evaluate it later, for
            // example after the player has levelled up while the entry was hidden.
            requestedStatus = value;
            // Example: a requirement of 5 at current level 3 shows Locked even when Owned was
            // requested. At level 5 or higher the requested status shows.
            if (levelRequirement > PlayerLevelController.Instance.CurrentLevel)
            {
                status = CafeItemStatus.Locked;
            }
            else
            {
                status = value;
            }

            locked.SetActive(status == CafeItemStatus.Locked);
            owned.SetActive(status == CafeItemStatus.Owned);
            notOwned.SetActive(status == CafeItemStatus.NotOwned);
        }
    }

    public int LeveLRequirement { get => levelRequirement; set => levelRequirement = value; }
    public int GemCost { get => gemCost; set => gemCost = value; }

    public void Initialise(string itemID, CafeItemStatus itemStatus, string sprite_path, int cost, int requirement, bool load)
    {
        name = ScriptLocalization.Get("Furniture/" + itemID);
        // The text is prefixed with a TextMeshPro rich-text tag that tightens the line spacing of
        // the name.
        name_TMP.text = "<line-height=90%>" + name;
        gameObject.name = name;
        id = itemID;
        gemCost = cost;
        purchase_TMP.text = "<sprite name=Gem> " + cost.ToString();
        this.sprite_path = sprite_path;
        // The store passes true only for tables. Other entries get their sprite the next time
        // OnEnable runs with sprite_path set.
        if (load)
        {
            sprite = Resources.Load<Sprite>(sprite_path);
            itemImage.sprite = sprite;
        }
        LeveLRequirement = requirement;
        level_TMP.text = string.Format(ScriptLocalization.CafeItemStorePanel.UnlocksAtLevel, requirement.ToString());
        Status = itemStatus;
    }

    /// <summary>
    /// Unlike the other overload, this one does not set sprite_path, so OnEnable and OnDisable
    /// leave its sprite alone.
    /// </summary>
    public void Initialise(string itemName, string itemID, CafeItemStatus itemStatus, Sprite sprite, int cost, int requirement)
    {
        name = itemName;
        name_TMP.text = itemName;
        gameObject.name = itemName;
        id = itemID;
        itemImage.sprite = sprite;
        gemCost = cost;
        purchase_TMP.text = "<sprite name=Gem> " + cost.ToString();
        LeveLRequirement = requirement;
        level_TMP.text = string.Format(ScriptLocalization.CafeItemStorePanel.UnlocksAtLevel, requirement.ToString());
        Status = itemStatus;
    }

    private void OnEnable()
    {
        // The id is empty until Initialise runs, and an entry can be enabled when it is
        // instantiated, before Initialise. In that case the text refresh is skipped.
        if (!string.IsNullOrEmpty(id))
        {
            name = ScriptLocalization.Get("Furniture/" + id);
            name_TMP.text = "<line-height=90%>" + name;
            level_TMP.text = string.Format(ScriptLocalization.CafeItemStorePanel.UnlocksAtLevel, LeveLRequirement.ToString());
            Status = requestedStatus;
        }

        if (sprite_path == null)
        {
            return;
        }

        sprite = Resources.Load<Sprite>(sprite_path);
        itemImage.sprite = sprite;
    }

    private void OnDisable()
    {
        if (sprite_path == null)
        {
            return;
        }

        itemImage.sprite = null;
        // Pairs with the load in OnEnable, so a hidden entry keeps no sprite loaded. The image
        // reference is cleared first.
        Resources.UnloadAsset(sprite);
    }

    public void PurchaseWithGems()
    {
        string message = string.Format(ScriptLocalization.General_Cafe.PurchaseWithGemsBody, name, gemCost);
        PanelManager.Instance.GetPanel<DialogPanel>()
            .ShowDialog(ScriptLocalization.General_Cafe.PurchaseWithGemsTitle, message,
            PurchaseSuccesful, null, Panel.PanelShowType.Modal, TextAlignmentOptions.Center, true);

    }

    private void PurchaseSuccesful()
    {
        //Give player cafe item.
        if (PlayerCurrency.Instance.Gems < gemCost)
        {
            PanelManager.Instance.GetPanel<IAPPanel>().ShowPanel<IAPGemSubPanel>();
        }
        else
        {
            CallarixAnalytics.FurniturePurchased(name, levelRequirement);
            PlayerCurrency.Instance.SpendGems(new GemsSpentData(gemCost, "furniture"));
            Status = CafeItemStatus.Owned;
            // Both the entry's own status and the cafe controller are updated.
            FindObjectOfType<CafeController>().PurchaseFurniture(id);
        }
    }
}
