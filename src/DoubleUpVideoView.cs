/*
 * Offers a rewarded video for double coins or an ExtraShopkin. ShowRewardedOffer checks that an ad
 * is available, stores the callbacks, sets the icon and text, and shows the view. Proceeding plays
 * the ad once and locks the buttons. Success grants the reward, and failure shows a no-internet
 * dialog whose close rejects the offer.
 */
using TorvaRa;
using System;
using UnityEngine;

public class DoubleUpVideoView : MonoBehaviour
{
	public enum RewardTypes
	{
		DoubleGiftCoins,
		ExtraShopkin
	}

	[SerializeField]
	private BasicTextUpdater text;

	[SerializeField]
	private GameObject bagIcon;

	[SerializeField]
	private GameObject coinIcon;

	private bool lockButtons;

	private RewardTypes rewardType;

	private Action onOfferAccepted;

	private Action onOfferRejected;

	public void ShowRewardedOffer(RewardTypes rewardType, Action offerAccepted, Action offerRejected)
	{
		// With no ad available the reject callback runs at once and the view stays hidden.
		if (!MKAdManager.AdAvailable())
		{
			if (offerRejected != null)
			{
				offerRejected();
			}
			return;
		}
		Debug.Log("show offer " + rewardType);
		onOfferAccepted = offerAccepted;
		onOfferRejected = offerRejected;
		this.rewardType = rewardType;
		if (rewardType == RewardTypes.ExtraShopkin)
		{
			bagIcon.SetActive(true);
			coinIcon.SetActive(false);
			text.SetTerm("Video for shopkin");
		}
		else if (rewardType == RewardTypes.DoubleGiftCoins)
		{
			bagIcon.SetActive(false);
			coinIcon.SetActive(true);
			text.SetTerm("Video for coins");
		}
		MKAnalytics.AdOffer(rewardType.ToString());
		base.gameObject.SetActive(true);
	}

	public void CancelButtonPressed()
	{
		if (!lockButtons)
		{
			onOfferRejected();
		}
	}

	public void ProceedButtonPressed()
	{
		ParentGateComplete();
	}

	public void ParentGateComplete()
	{
		if (!lockButtons)
		{
			// Set before ShowAd so extra taps during the ad don't start a second one; OnEnable
			// clears it the next time the view opens.
			lockButtons = true;
			MKAdManager.ShowAd(rewardType.ToString(), VideoComplete, VideoFail);
		}
	}

	private void VideoComplete()
	{
		MKAnalytics.AdComplete(rewardType.ToString(), string.Empty);
		if (rewardType == RewardTypes.ExtraShopkin)
		{
			// For ExtraShopkin the accept callback goes to the unlock panel instead of being
			// called here.
			Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.Video, onOfferAccepted, 1);
		}
		else
		{
			onOfferAccepted();
		}
	}

	private void VideoFail(string error)
	{
		Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, I2.Loc.ScriptLocalization.Get("Parse/VIP/Error/NoInternet"), delegate
		{
			// Unlocks first, otherwise CancelButtonPressed would ignore the press.
			lockButtons = false;
			CancelButtonPressed();
		});
	}

	private void OnEnable()
	{
		lockButtons = false;
	}
}
