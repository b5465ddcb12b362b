/*
 * Runs the bag-opening screen. Taps are rate-limited by tapAllowed: every accepted tap clears it,
 * and EnableTap sets it again after a delay. The first two taps play shake animations, the third
 * opens the bag and reveals insideBag, and every tap after that reports completion to
 * ShopkinUnlockController. UpdateShopkinDetails fills in the revealed item's image, name, colour,
 * repeat count and rarity badge, loading the texture asynchronously, and OnDisable unloads it.
 * CloseBlindBag plays the children's close animations, then hides the bag and its parent and
 * resets the tap state.
 */
using I2.Loc;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using Callarix.Constants.UI;
using System.Collections.Generic;
using TMPro;

public class UI_OpenBlindbag : MonoBehaviour
{
	/// <summary>
	/// Seconds before the next tap is accepted; shake taps wait only half of this.
	/// </summary>
	private const float TAP_DELAY = 0.5f;
	public delegate void OnCompleteDelegate();

	public GameObject insideBag;
	[SerializeField]
	private AudioClip _audioBagReveal;
	[SerializeField] private AudioClip bagSound;
	[SerializeField] private AudioClip bagInsideSound;
	[SerializeField] private Texture2D transparentImage;
	[SerializeField] private BasicTextUpdater shopkinNameBasicText;
	[SerializeField] private BasicTextUpdater blindBagRepeatBasicText;

	[SerializeField] private TextMeshProUGUI blindBagRepeatText;

	[SerializeField] private GameObject blindBagRepeatHolder;
	[SerializeField] private Image blindBagBackground;

	private Animator anim;

	private Texture2D imageTexture;

	private bool _groupUnlock;
	OnCompleteDelegate OnComplete;

	private bool tapAllowed;
	private bool bagOpened;
	private int tapCount;
	/// <summary>
	/// With 3, taps 1 and 2 fire the triggers TapBag1 and TapBag2, and tap 3 opens the bag.
	/// </summary>
	private int tapRequiredForOpen = 3;

	private void Start()
	{
		anim = GetComponent<Animator>();
		insideBag.SetActive(false);
	}

	private IEnumerator EnableTap(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		tapAllowed = true;
	}

	public void CloseBlindBag()
	{
		StopAllCoroutines();
		StartCoroutine(HideInsideBag());
		// Runs at once while HideInsideBag is still waiting, so taps stay blocked during the
		// closing animation.
		ResetStates();
	}

	IEnumerator HideInsideBag()
	{
		Animator[] anims = insideBag.GetComponentsInChildren<Animator>();
		foreach (Animator a in anims)
		{
			a.SetTrigger("CloseMe");
		}

		// The 0.6 s delay lets the CloseMe animations play before the objects are deactivated.
		yield return new WaitForSeconds(0.6f);
		insideBag.SetActive(false);
		transform.parent.gameObject.SetActive(false);
	}

	private void ResetStates()
	{
		tapCount = 0;
		tapAllowed = false;
		bagOpened = false;
		// Restores unit scale so the bag starts at normal size next time.
		anim.transform.localScale = Vector3.one;
	}

	public void TapBag()
	{
		if (!tapAllowed)
		{
			return;
		}
		// Cleared before anything else so that quick repeat taps are ignored until EnableTap sets
		// it again.
		tapAllowed = false;
		tapCount++;

		// Once the bag is open, every tap reports completion and plays the inside sound.
		if (bagOpened)
		{
			ShopkinUnlockController.Instance.CompletedUnlockingShopkin();
			AudioController.Instance.PlayOneShotClip(bagInsideSound, false);
			// The last figure closes the bag, which clears bagOpened: taps stay off then.
			if (bagOpened)
			{
				StartCoroutine(EnableTap(TAP_DELAY));
			}

		}
		else if (tapCount == tapRequiredForOpen)
		{
			ShopkinUnlockController.Instance.CompletedBlindBagOpen();
			OpenBag();
			bagOpened = true;
			StartCoroutine(EnableTap(TAP_DELAY));
		}
		else
		{
			AudioController.Instance.PlayOneShotClip(bagSound, false);
			anim.SetTrigger("TapBag" + tapCount);
			StartCoroutine(EnableTap(TAP_DELAY/2f));
		}
	}

	private void OpenBag()
	{
		anim.SetTrigger("OpenBag");
		insideBag.SetActive(true);

		AudioController.Instance.PlayOneShotClip(_audioBagReveal, false);
	}

	private IEnumerator LoadImage(Shopkin shopkin)
	{
		string imagePath = shopkin.DiscoveredImagePath(Shopkin.ImageSize.Large);
		var image = GetShopkinGO("UI_OpenBlindbag_Shopkin").GetComponent<RawImage>();

		// A blank texture shows while the load runs.
		image.texture = transparentImage;

		if (shopkin == null)
		{
			yield break;
		}

		// The coroutine resumes when the asynchronous load completes; a missing asset only logs an
		// error and keeps the blank image.
		ResourceRequest request = Resources.LoadAsync<Texture2D>(imagePath);
		yield return request;
		imageTexture = request.asset as Texture2D;

		if (imageTexture != null)
		{
			image.texture = imageTexture;
		}
		else
		{
			Debug.LogError("Unable to load image " + imagePath);
		}
	}

	/// <summary>
	/// Each time the screen is enabled, the image is blanked and taps are accepted after TAP_DELAY.
	/// </summary>
	private void OnEnable()
	{
		var image = GetShopkinGO("UI_OpenBlindbag_Shopkin").GetComponent<RawImage>();
		image.texture = transparentImage;
		StartCoroutine(EnableTap(TAP_DELAY));
	}

	private void OnDisable()
	{
		DisposeOfImage();
		insideBag.SetActive(false);
	}

	private void DisposeOfImage()
	{
		// Releases the texture from the previous reveal before the RawImage drops its reference.
		Resources.UnloadAsset(imageTexture);
		var image = GetShopkinGO("UI_OpenBlindbag_Shopkin").GetComponent<RawImage>();
		image.texture = null;
	}

	public void UpdateShopkinDetails(Shopkin shopkin)
	{
		if(shopkin == null)
		{
			return;
		}

		DisposeOfImage();

		StartCoroutine(LoadImage(shopkin));
		shopkinNameBasicText.ForceEnglish(false);
		shopkinNameBasicText.SetTerm("ShopkinName/" + shopkin.Name);
		// The name text and the background both take the rarity's colour from GetRarityColor.
		shopkinNameBasicText.tmp.color = shopkin.GetRarityColor();

		int count = MasterController.Instance.ShopkinManager.GetUnlockCountForShopkin(shopkin);
		// A count of 0 or 1 shows the localized NEW label; higher counts show x followed by the
		// count, so 4 gives x4.
		if (count <= 1)
		{
			blindBagRepeatText.text = LocalizationManager.GetTermTranslation("NEW");

			blindBagRepeatBasicText.ForceEnglish(true);
			blindBagRepeatBasicText.UpdateText();
		}
		else
		{
			blindBagRepeatText.text = "x" + count;
			blindBagRepeatText.ForceMeshUpdate();
			blindBagRepeatBasicText.ForceEnglish(true);
			blindBagRepeatBasicText.UpdateText();
		}
		blindBagBackground.color = shopkin.GetRarityColor();

		UpdateRarity(shopkin.Rarity);
	}

	/// <summary>
	/// Finds a direct child of insideBag by name; if no child has that name, reading gameObject
	/// throws.
	/// </summary>
	private GameObject GetShopkinGO(string childName)
	{
		return insideBag.transform.FindChild(childName).gameObject;
	}

	private void UpdateRarity(string rarity)
	{
		GameObject go = GetShopkinGO("UI_OpenBlindbag_Rarity");

		var commonRarity = go.transform.FindChild("UI_OpenBlindbag_Common").gameObject;
		var rareRarity = go.transform.FindChild("UI_OpenBlindbag_Rare").gameObject;
		var ultraRareRarity = go.transform.FindChild("UI_OpenBlindbag_UltraRare").gameObject;
		var specialEditionRarity = go.transform.FindChild("UI_OpenBlindbag_SpecialEdition").gameObject;
		var limitedEditionRarity = go.transform.FindChild("UI_OpenBlindbag_LimitedEdition").gameObject;
		var brirezaExclusiveRarity = go.transform.FindChild("UI_OpenBlindbag_BrirezaExclusive").gameObject;

		// All badges are hidden first so that only the matched one shows, and an unknown rarity
		// string leaves none visible.
		commonRarity.SetActive(false);
		rareRarity.SetActive(false);
		ultraRareRarity.SetActive(false);
		specialEditionRarity.SetActive(false);
		limitedEditionRarity.SetActive(false);
		brirezaExclusiveRarity.SetActive(false);

		// Matches exact strings, including spaces and case.
		switch (rarity)
		{
			case "Common":
				commonRarity.SetActive(true);
				break;
			case "Rare":
				rareRarity.SetActive(true);
				break;
			case "Ultra Rare":
				ultraRareRarity.SetActive(true);
				break;
			case "Special Edition":
				specialEditionRarity.SetActive(true);
				break;
			case "Limited Edition":
				limitedEditionRarity.SetActive(true);
				break;
			case "Brireza Exclusive":
				brirezaExclusiveRarity.SetActive(true);
				break;
			default:
				break;
		}
	}
}
