/*
 * Runs the blind-bag reveal. An UnlockCallarix overload chooses the toys, and OpenBlindBags
 * records them as owned and saves before the panel shows. Each tap plays the bag animation and
 * then walks the list through the details panel, whose callback moves on to the next toy. After
 * the last toy, an earned bag may give a bonus toy: automatically if the doubler was bought,
 * otherwise through an optional rewarded ad. Close re-enables the blind box and runs the stored
 * completion action once.
 */
using TorvaRa;
using TMPro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BlindBoxOpenPanel : Panel
{	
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
		Vending,
		Newsletter
	}

	public enum StoreUnlockType
	{
		None,
		IAPUltraRare,
		IAPLimitedEdition,
		IAPEverything,
		IAPTrio
	}

	[Header("Blind Box Open Panel")]
	[SerializeField] private Animator blindBoxAnimator = default;

	[SerializeField] private AudioClip revealSound = default;
	[SerializeField] private AudioClip tapBoxSound = default;

	private ShopkinDetailsPanel _detailsPanel;
	private List<Shopkin> callarix;
	private ShopkinUnlockSources unlockSource;
	private System.Action	onCompleteAction;

	private int tapCount = 0;
	private int tapsRequired = 1;
	private bool tapAllowed = false;

	/// <summary>
	/// Index of the next toy to show; ConfigurePanel resets it to 0.
	/// </summary>
	private int shopkinIndex = 0;

	/// <summary>
	/// Set when an ad is requested. It blocks repeat requests and makes cancel do nothing until a
	/// failed video clears it.
	/// </summary>
	private bool videoRequested;
	/// <summary>
	/// Invoked after every hide of this panel, not only the final one.
	/// </summary>
	public System.Action OnHidden;

	[SerializeField]
	private List<Object> uILockExclusions = default;
	public List<Object> UILockExclusions
	{
		get
		{
			return uILockExclusions;
		}
	}

	#region Unity Methods
	public override void Close ()
	{		
		base.Close ();

		Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().DisableBlindBoxInteractable(false);

		if (onCompleteAction != null)
		{
			// The action is cleared before it is invoked, so it runs only once even if it leads to
			// Close being called again.
			var temp = onCompleteAction;
			onCompleteAction = null;
			temp();
		}
	}
	#endregion

	protected override void OnHide()
	{
		base.OnHide();
		if(OnHidden != null){
			OnHidden();
		}
	}

	public void OpenBlindBags(List<Shopkin> callarixToUnlock, ShopkinUnlockSources source, System.Action completeAction)
	{
		// A null or empty list shows the restore-failure message instead of opening the panel.
		if (callarixToUnlock == null || callarixToUnlock.Count == 0)
		{
			Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog("", I2.Loc.ScriptLocalization.Get("StoreController/IAP/RestoreFailure"));
			return;
		}

		ConfigurePanel(callarixToUnlock, source, completeAction);
		Show();
	}

	private void ConfigurePanel(List<Shopkin> callarixToUnlock, ShopkinUnlockSources source, System.Action completeAction)
	{
		callarix = callarixToUnlock;
		unlockSource = source;
		onCompleteAction = completeAction;

		tapCount = 0;
		tapAllowed = true;
		shopkinIndex = 0;

		int preUnlockCount = MasterController.Instance.ShopkinManager.GetShopkinUnlockCount();

		foreach (Shopkin shopkin in callarixToUnlock)
		{
			// Unlocks are recorded and saved before any animation, so the toys are owned even if
			// the reveal is cut short.
			MasterController.Instance.ShopkinManager.AddUnlockToShopkin (shopkin);
		}
		
		MasterController.Instance.ShopkinManager.SaveOwnedCallarix ();

		int postUnlockCount = MasterController.Instance.ShopkinManager.GetShopkinUnlockCount() - preUnlockCount;
	}

	protected override void OnShow()
	{
		base.OnShow ();
		StartCoroutine(EnableTap());

		_detailsPanel= Singleton<PanelManager>.Instance.GetPanel<ShopkinDetailsPanel> ();

		Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel> ().DisableBlindBoxInteractable (true);

		// For Store and Doubler sources, the ForceOpen animator trigger fires as soon as the panel
		// shows.
		if (unlockSource == ShopkinUnlockSources.Store || unlockSource == ShopkinUnlockSources.Doubler)
		{
			blindBoxAnimator.SetTrigger ("ForceOpen");
		}
	}

	public void TapBlindBox()
	{
		if (!tapAllowed)
		{
			return;
		}

		// Restarts the one-second lock before opening, so taps made during the animation are
		// ignored.
		StartCoroutine(EnableTap());

		MKAudioManager.Play(tapBoxSound, false);

		OpenBlindBox();
	}

	IEnumerator EnableTap()
	{			
		tapAllowed = false;
		if (_detailsPanel != null) 
		{
			_detailsPanel.LockButtons (true);
		}
		yield return new WaitForSeconds(1f);
		if (_detailsPanel != null) 
		{
			_detailsPanel.LockButtons (false);
		}

		tapAllowed = true;
	}
		
	void OpenBlindBox()
	{
		StartCoroutine(OpenBlindBoxIE());
	}

	IEnumerator OpenBlindBoxIE()
	{		
		blindBoxAnimator.SetTrigger("OpenBag");	

		MKAudioManager.Play(revealSound, false);	

		// Gives the open animation 0.6 seconds of scaled time before the first toy appears.
		yield return new WaitForSeconds(0.6f);

		ShowNextShopkin();
	}

	protected void ShowNextShopkin()
	{
		StartCoroutine(EnableTap());

		// Example with 3 toys: indexes 0 and 1 pass ShowNextShopkin as the details panel's
		// callback and then advance, and index 2 passes CompleteOpening. A single toy goes
		// straight to CompleteOpening. The list must hold at least one toy.
		if(shopkinIndex < callarix.Count - 1)
		{
			_detailsPanel.Show(callarix[shopkinIndex], ShowNextShopkin, true);
			shopkinIndex++;
		}
		else
		{
			_detailsPanel.Show(callarix[shopkinIndex], CompleteOpening, true);
		}
	}

	public void CompleteOpening()
	{
		// Bonus offers apply only to earned bags while showAds is on; every other source closes
		// straight away.
		if (unlockSource == ShopkinUnlockSources.BlindBoxEarned && Singleton<TutorialManager>.Instance.showAds)
		{
			if(MKIAPManager.HasPurchasedItem("doubler"))
			{
				// Owners of the doubler get the bonus toy through the CupcakeQueen panel, with no
				// ad.
				Singleton<PanelManager>.Instance.GetPanel<CupcakeQueenPanel>().ShowCupcakeQueen(PermaDoubleReward, null, CupcakeQueenPanel.ParticleType.BlindBox);
			}
			else
			{
				videoRequested = false;

				// If no ad is ready, the offer is skipped and the reveal closes.
				if(MKAdManager.AdAvailable())
				 	Singleton<PanelManager>.Instance.GetPanel<DoubleShopkinPanel>().Show(ShowAd, CancelButtonPressed);
				else
					Close();
			}
		}
		else
		{
			Close();
		}
	}

	private void PermaDoubleReward()
	{
		AwardBonusShopkin(ShopkinUnlockSources.Doubler);
	}
	
	private void AwardBonusShopkin(ShopkinUnlockSources source)
	{	
		// Draws one new toy and reuses the original completion action, so that action still fires
		// when the bonus closes. The source becomes Doubler or Video, so CompleteOpening then
		// closes instead of offering another bonus.
		List<Shopkin> callarix = MasterController.Instance.UnlockManager.GetCallarixBasedOnBlindBoxUnlockCount (1, false);
		ConfigurePanel(callarix, source, onCompleteAction);
		ShowNextShopkin();
	}
	
	private void ShowAd()
	{
		ParentGateComplete ();
	}
	
	public void ParentGateComplete()
	{
		if (!videoRequested)
		{
			videoRequested = true;
			Singleton<PanelManager>.Instance.GetPanel<DoubleShopkinPanel>().CloseForAdShow();
			MKAdManager.ShowAd("FreeCoins", VideoComplete, VideoFail);
		}
	}
	
	public void VideoComplete ()
	{
		MKAnalytics.AdComplete("ExtraShopkin", string.Empty);
		AwardBonusShopkin(ShopkinUnlockSources.Video);
	}
	
	public void VideoFail (string error)
	{
		// Any failure shows the no-internet message. Its tick clears the request flag and then
		// cancels, which closes the reveal.
		Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog("", I2.Loc.ScriptLocalization.Get("Parse/VIP/Error/NoInternet"), () => { videoRequested = false; CancelButtonPressed();});
	}
	
	public void CancelButtonPressed()
	{
		// While an ad is pending, cancel is ignored, so closing the offer panel to show the ad
		// does not end the reveal.
		if (videoRequested)
		{
			return;
		}

		Debug.Log ("Free Shopkin Offer Cancelled");
		Close();
	}
	
	#region Shopkin List Getters
	public void UnlockCallarix(ShopkinUnlockSources source, System.Action completeAction = null, StoreUnlockType specialUnlockType = StoreUnlockType.None)
	{
		List<Shopkin> callarixToShow = null;		
		// Only Store, VIPIAP and VIPCode are handled. Any other source leaves the list null and
		// nothing opens.
		switch(source)
		{
		case ShopkinUnlockSources.Store:
			callarixToShow = GetCallarixForStorePurchase(specialUnlockType);			
			break;
			
		case ShopkinUnlockSources.VIPIAP:
			// VIPIAP opens the VIP panel instead, and completeAction is not used.
			Singleton<PanelManager>.Instance.GetPanel<EnterVIPanel>().ShowPanel(true);	
			return;			
			
		case ShopkinUnlockSources.VIPCode:
			callarixToShow = MasterController.Instance.UnlockManager.GetCallarixForVIPCode(Singleton<PanelManager>.Instance.GetPanel<EnterVIPanel>().SelectedBrireza);
			break;
		}
		
		if(callarixToShow != null && callarixToShow.Count > 0)
		{
			OpenBlindBags(callarixToShow, source, completeAction);
		}
		else
		{
			Debug.Log("No Callarix to Unlock");
		}
	}
	
	public void UnlockCallarix(ShopkinUnlockSources source, System.Action completeAction = null, int numberToUnlock = 0, string teamName = "", int season = 0, string rarity = "")
	{
		if(numberToUnlock < 1)
			return;
		
		// The draw is written straight into the callarix field. OpenBlindBags assigns it again
		// through ConfigurePanel, or shows the failure message if the draw is empty.
		callarix = MasterController.Instance.UnlockManager.GetCallarixBasedOnTeamSeasonRarity(numberToUnlock, teamName, season, rarity);
		
		OpenBlindBags(callarix, source, completeAction);
	}
	
	public void UnlockCallarix(ShopkinUnlockSources source, System.Action completeAction, int numberToUnlock)
	{
		if(numberToUnlock < 1)
			return;
		
		List<Shopkin> callarix = MasterController.Instance.UnlockManager.GetCallarixBasedOnBlindBoxUnlockCount (numberToUnlock, false);  
		
		OpenBlindBags(callarix, source, completeAction);
	}
	
	private List<Shopkin> GetCallarixForStorePurchase(StoreUnlockType specialUnlockType)
	{
		List<Shopkin> callarix = null;		
		switch(specialUnlockType)
		{
		case StoreUnlockType.IAPUltraRare:
			// The Ultra Rare pack gives 2 Ultra Rare toys plus 3 from the blind-bag draw, 5 in
			// all. Limited Edition gives 1 plus 7, 8 in all. Any other type returns null.
			callarix = GetCallarixForRarityPack("Ultra Rare", 2, 3);
			break;
			
		case StoreUnlockType.IAPLimitedEdition:
			callarix = GetCallarixForRarityPack("Limited Edition", 1, 7);
			break;

		case StoreUnlockType.IAPEverything:
			// One toy of every blind-bag rarity, five in all.
			callarix = GetOneCallarixForEachRarity(Shopkin.RARITY_COMMON, Shopkin.RARITY_RARE, Shopkin.RARITY_ULTRA_RARE, Shopkin.RARITY_SPECIAL_EDITION, Shopkin.RARITY_LIMITED_EDITION);
			break;

		case StoreUnlockType.IAPTrio:
			// One toy of each of the three rarest blind-bag rarities.
			callarix = GetOneCallarixForEachRarity(Shopkin.RARITY_ULTRA_RARE, Shopkin.RARITY_SPECIAL_EDITION, Shopkin.RARITY_LIMITED_EDITION);
			break;
		}
		
		return callarix;
	}

	/// <summary>
	/// Draws one toy per rarity, an unowned one when there is one; a rarity with no toys is
	/// skipped.
	/// </summary>
	private List<Shopkin> GetOneCallarixForEachRarity(params string[] rarities)
	{
		List<Shopkin> callarixList = new List<Shopkin>();

		foreach (string rarity in rarities)
		{
			Shopkin shopkin = MasterController.Instance.UnlockManager.GetRandomShopkinFromShopkinList(
				Singleton<MasterController>.Instance.ShopkinManager.GetCallarixForRarity(rarity),
				-1);

			if (shopkin != null)
			{
				callarixList.Add(shopkin);
			}
		}

		return callarixList;
	}
	
	private List<Shopkin> GetCallarixForRarityPack(string rarity, int rarityCount, int uniqueCount)
	{
		List<Shopkin> callarixList = new List<Shopkin>();
		
		for(int i = 0; i < rarityCount; i ++)
		{
			// Each of the rarityCount draws picks again from the full list for that rarity.
			Shopkin shopkin = MasterController.Instance.UnlockManager.GetRandomShopkinFromShopkinList(
				Singleton<MasterController>.Instance.ShopkinManager.GetCallarixForRarity(rarity), 
				-1);

			callarixList.Add(shopkin);
		}
		
		// This draw passes true, while earned bags and bonus toys pass false.
		callarixList.AddRange(MasterController.Instance.UnlockManager.GetCallarixBasedOnBlindBoxUnlockCount(uniqueCount, true));
		
		return callarixList;
	}
	#endregion
}
