/*
 * Shows one collected toy: Show stores the completion callback, fills the UI through SetDetails,
 * UpdateDetails, SetRarity and LoadImage, then opens the panel. The favourite flag and owned count
 * come from MasterController's ShopkinManager, and toggling the heart writes the flag back and
 * saves it at once. SetDetails must run before the base Show, because OnShow closes the panel if
 * no toy is set. lockButtons gates Close: it starts locked when shown for an unlock, LockButtons
 * can change it, and each close that goes through locks it again.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopkinDetailsPanel : Panel
{
    [Header("Shopkin Details Panel Data")]
    [SerializeField] private TextMeshProUGUI duplicateText;
    [SerializeField] private TextMeshProUGUI nameText;
    [SerializeField] private Image panelBackground;
	[SerializeField] private RawImage shopkinImage;
	[SerializeField] private Texture2D transparentImage;
	[SerializeField] private SelectedDot favouritedDot;

    private Texture2D imageTexture;
	private string imagePath = string.Empty;
	private Shopkin displayedShopkin;
	private int unlockCount;
    private bool isUnlocking;
    private bool lockButtons;
	private bool favourited;

    [SerializeField]
    private List<UnityEngine.Object> uILockExclusions;
    public List<UnityEngine.Object> UILockExclusions
    {
        get { return uILockExclusions; }
    }

	[SerializeField]
	[Header("Rarity Panel Backgrounds")]
	private Sprite panelBGRarityCommon;
	[SerializeField] private Sprite panelBGRarityRare;
	[SerializeField] private Sprite panelBGRarityUltraRare;
	[SerializeField] private Sprite panelBGRarityLimitedEdition;
	[SerializeField] private Sprite panelBGRaritySpecialEdition;
	[SerializeField] private Sprite panelBGRarityBrirezaExclusive;
	
	[SerializeField]
	[Header("Rarity Badges")]
	private GameObject rarityBadgeCommon;
	[SerializeField] private GameObject rarityBadgeRare;
	[SerializeField] private GameObject rarityBadgeUltraRare;
	[SerializeField] private GameObject rarityBadgeLimitedEdition;
	[SerializeField] private GameObject rarityBadgeSpecialEdition;
	[SerializeField] private GameObject rarityBadgeBrirezaExclusive;

	/// <summary>
	/// The callback goes into hideAction, inherited from Panel. lockButtons is set after SetDetails
	/// but before the panel opens.
	/// </summary>
	public void Show(Shopkin shopkin, Action onComplete = null, bool isUnlocking = false)
	{
		hideAction = onComplete;
		SetDetails(shopkin, isUnlocking);
        lockButtons = isUnlocking;
		Show();
	}

	/// <summary>
	/// Relies on displayedShopkin having been set by an earlier Show; every click saves straight
	/// away before the dot is updated.
	/// </summary>
	public void OnFavouriteHeartClicked()
	{
		favourited = !favourited;
		MasterController.Instance.ShopkinManager.SetShopkinFavourited(displayedShopkin, favourited);
		MasterController.Instance.ShopkinManager.SaveFavouriteCallarix();
		favouritedDot.SetSelected(favourited);
	}

	protected override void OnShow()
	{
		base.OnShow();

		// Guards against the parameterless Show being called directly without any toy details.
		if (displayedShopkin == null)
		{
			Debug.Log("Shopkin Details not set");
			Close();
		}
		
	}

	private void SetDetails(Shopkin shopkin, bool isUnlocking)
	{
		displayedShopkin = shopkin;
		imagePath = shopkin.DiscoveredImagePath(Shopkin.ImageSize.Large);

        this.isUnlocking = isUnlocking;

		favourited = MasterController.Instance.ShopkinManager.IsShopkinFavourited(shopkin);
		favouritedDot.SetSelected(favourited);

		UpdateDetails();
	}


	private void UpdateDetails()
	{
		nameText.text = displayedShopkin.Name;
		SetRarity(displayedShopkin.Rarity);
		unlockCount = MasterController.Instance.ShopkinManager.GetUnlockCountForShopkin(displayedShopkin);

        // Example: when unlocking a first copy (count 1), the localized New label is shown; a
        // second unlock shows "X 2"; when only browsing, "X 1" is shown even for a single copy.
        if (isUnlocking && unlockCount == 1)
        {
            duplicateText.text = I2.Loc.ScriptLocalization.MyCollectionPanel.New;
        }
        else
        {
            duplicateText.text = string.Format("X {0}", unlockCount);
        }
		LoadImage(imagePath);
	}

    public void LockButtons(bool state)
    {
        lockButtons = state;
    }

	private void SetRarity(string rarity)
	{

		// Every badge is cleared first so only the matching one stays active. Matching is an
		// exact, case-sensitive string compare, and an unknown rarity leaves no badge and a null
		// background sprite.
		rarityBadgeCommon.SetActive(false);
		rarityBadgeRare.SetActive(false);
		rarityBadgeUltraRare.SetActive(false);
		rarityBadgeLimitedEdition.SetActive(false);
		rarityBadgeSpecialEdition.SetActive(false);
		rarityBadgeBrirezaExclusive.SetActive(false);
		bool bFound = true;
		switch (rarity)
		{

			case "Common":
				panelBackground.sprite = panelBGRarityCommon;
			rarityBadgeCommon.SetActive(true);
			break;

			case "Rare":
				panelBackground.sprite = panelBGRarityRare;
			rarityBadgeRare.SetActive(true);
			break;


			case "Ultra Rare":
				panelBackground.sprite = panelBGRarityUltraRare;
			rarityBadgeUltraRare.SetActive(true);
			break;


			case "Limited Edition":
				panelBackground.sprite = panelBGRarityLimitedEdition;
			rarityBadgeLimitedEdition.SetActive(true);
			break;


			case "Special Edition":
				panelBackground.sprite = panelBGRaritySpecialEdition;
			rarityBadgeSpecialEdition.SetActive(true);
			break;


			case "Brireza Exclusive":
				panelBackground.sprite = panelBGRarityBrirezaExclusive;
			rarityBadgeBrirezaExclusive.SetActive(true);
			break;

			default:
			{
				Debug.Log("rarity unknown");
				panelBackground.sprite = null;
				bFound = false;
			}
			break;
		}

	}

	
	private void LoadImage(string path)
	{
		imageTexture = Resources.Load<Texture2D>(imagePath);
		// If the asset is missing, the transparent texture is shown, so the previous toy's picture
		// never stays on screen.
		if (imageTexture != null)
			shopkinImage.texture = imageTexture;
		else
		{
			shopkinImage.texture = transparentImage;
			Debug.LogError("Unable to load image " + imagePath);
		}
	}

	public override void Close()
	{
        // While locked, a close request does nothing, and the panel stays open.
        if (lockButtons)
        {
            return;
        }

        lockButtons = true;
        
		base.Close();
	}
}
