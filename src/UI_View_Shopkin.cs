/*
 * Displays one Shopkin figure: its large image loaded from Resources, its name tinted with the
 * rarity color, a repeat or NEW badge, a rarity-colored background and at most one rarity badge.
 * UpdateShopkinDetails unloads the previous texture before loading the next, and OnDisable unloads
 * it as well. OnEnable redraws the figure set through SetShopkin, and a null figure leaves the
 * view unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;
using I2.Loc;

public class UI_View_Shopkin : MonoBehaviour 
{
	[SerializeField]
	protected Texture2D transparentImage;
   
	[Header("Shopkin")]
	[SerializeField]
	protected TextMeshProUGUI shopkinNameText;
	[SerializeField]
	protected RawImage shopkinImage;
	
	[Header("Repeat Badge")]
	[SerializeField]
	protected GameObject blindBagRepeatHolder;
	[SerializeField]
	protected BasicTextUpdater blindBagRepeatBasicText;    
    [SerializeField]
    protected UnityEngine.UI.Image blindBagBackground;
    
	[Header("Rarity Badges")]
    [SerializeField]
	protected GameObject commonBadge;
	[SerializeField]
	protected GameObject rareBadge;
	[SerializeField]
	protected GameObject ultraRareBadge;	
	[SerializeField]
	protected GameObject specialEditionBadge;
	[SerializeField]
	protected GameObject limitedEditionBadge;
    [SerializeField]
	protected GameObject brirezaExclusiveBadge;
	
	/// <summary>
	/// Set only by SetShopkin and used by OnEnable. UpdateShopkinDetails does not change it.
	/// </summary>
	protected Shopkin shopkin;
	protected Texture2D imageTexture;

	private void OnEnable()
	{			
		UpdateShopkinDetails(shopkin);	
	}
	
	private void OnDisable()
    {
		DisposeOfImage();
    }

    private void DisposeOfImage()
    {
        Resources.UnloadAsset(imageTexture);
        shopkinImage.texture = null;
    }
	
	public void SetShopkin(Shopkin shopkin)
	{
		this.shopkin = shopkin;
	}

	/// <summary>
	/// Toggling the GameObject triggers either OnEnable's redraw or OnDisable's texture unload.
	/// </summary>
	public void Show(bool show)
	{
		gameObject.SetActive(show);
	}
	
	public virtual void UpdateShopkinDetails(Shopkin shopkin,bool showNewBadge = false)
	{
		if (shopkin == null)
		{
			return;
		}

		// Unloads the previous texture first, so repeated reveals do not keep every image loaded.
		DisposeOfImage();
		string imagePath = shopkin.DiscoveredImagePath(Shopkin.ImageSize.Large);

		LoadImage(imagePath);

		shopkinNameText.color = shopkin.GetRarityColor();
		shopkinNameText.text = shopkin.Name;

		if (blindBagRepeatHolder != null)
		{
			int count = Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(shopkin);
			// The badge shows for figures unlocked more than once, e.g. a count of 3 shows "x3",
			// or for a first unlock when NEW is requested.
			blindBagRepeatHolder.SetActive(count > 1 || showNewBadge);
			// Only the NEW branch calls UpdateText after SetText.
			if (count <= 1 && showNewBadge)
			{
				blindBagRepeatBasicText.ForceEnglish(true);
				blindBagRepeatBasicText.SetText(LocalizationManager.GetTermTranslation("NEW"));
				blindBagRepeatBasicText.UpdateText();
			}
			else
			{   
				blindBagRepeatBasicText.ForceEnglish(true);
				blindBagRepeatBasicText.SetText("x" + count);
			}
		}
		blindBagBackground.color = shopkin.GetRarityColor();
		UpdateRarity(shopkin.Rarity);
	}

	private void LoadImage(string imagePath)
	{
		// A missing asset, or one that is not a Texture2D, falls back to the transparent image and
		// logs the path.
		imageTexture = Resources.Load(imagePath) as Texture2D;

		if (imageTexture != null)
		{
			shopkinImage.texture = imageTexture;
		}
		else
		{
			shopkinImage.texture = transparentImage;
			Debug.LogError("Unable to load image " + imagePath);
		}
	}

	private void UpdateRarity(string rarity)
	{
		// Every badge is cleared first, so a rarity string matching no case leaves no badge shown.
		commonBadge.SetActive(value: false);
		rareBadge.SetActive(value: false);
		ultraRareBadge.SetActive(value: false);
		specialEditionBadge.SetActive(value: false);
		limitedEditionBadge.SetActive(value: false);
        brirezaExclusiveBadge.SetActive(value: false);

        switch (rarity)
		{
			case "Common":
				commonBadge.SetActive(true);
				break;
			case "Rare":
				rareBadge.SetActive(true);
				break;
			case "Ultra Rare":
				ultraRareBadge.SetActive(true);
				break;
			case "Special Edition":
				specialEditionBadge.SetActive(true);
				break;
            case "Limited Edition":
                limitedEditionBadge.SetActive(true);
                break;
            case "Brireza Exclusive":
                brirezaExclusiveBadge.SetActive(true);
                break;
        }
	}
}
