/*
 * Runs the blind bag opening sequence for a list of Shopkin figures. OpenBlindBags stores the
 * list, source and completion callback, and adds and saves the unlocks at once. The player taps
 * the bag tapsRequired times to open it, then taps once per figure to reveal each one. After the
 * last figure the bag closes. Level-up unlocks then get either a doubler bonus figure or a
 * rewarded video offer, while other sources call the callback directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TorvaRa;

public class UI_BlindBagController : MonoBehaviour
{
	public enum CallaRixources
	{
		LevelUp,
		Store,
		VIP,
		Gems,
		Video,
		Doubler,
        Gift,
        BonusCoins,
        Tutorial
	}

	[SerializeField] private DoubleUpVideoView openGiftDoubleUpScreen;
	[SerializeField] private Animator animator;
	[SerializeField] private UI_View_Shopkin shopkinView;
	[SerializeField] private GameObject bagInside;

	[Header("Double Shopkin")]
	[SerializeField] private Animator doubleShopkinAnimator;
	[SerializeField] private ParticleSystem doubleShopkinParticle;
	[SerializeField] private GameObject[] hubUIElements;

	[Header("Audio")]
	[SerializeField] private AudioClip revealSound;
	[SerializeField] private AudioClip tapBagSound;
	[SerializeField] private AudioClip buttonSound;

	private CallaRixources unlockSource;
	private List<Shopkin> callarix;
	/// <summary>
	/// Each tap fires the trigger "TapBag" plus the count, e.g. the default of 4 fires TapBag1
	/// through TapBag4.
	/// </summary>
	[SerializeField] private int tapsRequired = 4;
	private int tapCount;
	private int shopkinIndex;
	private Action onCompleteAction;

	private bool tapAllowed;

	public void OpenBlindBags(List<Shopkin> callarixToUnlock, CallaRixources source, Action completeAction)
	{
		gameObject.SetActive(true);
		callarix = callarixToUnlock;
		unlockSource = source;
		onCompleteAction = completeAction;
		if (completeAction != null)
		{
			Debug.Log("Complete action " + completeAction.Method.Name);
		}
		else
		{
			Debug.Log("null complete action");
		}
		tapCount = 0;
		tapAllowed = true;
		shopkinIndex = 0;

		// These sources fire the ForceOpen animator trigger, but tap counting still starts at
		// zero.
		if (source == CallaRixources.Store || source == CallaRixources.Doubler)
		{
			animator.SetTrigger("ForceOpen");
		}

		// Unlocks are added and saved before any reveal, so they are kept even if the sequence is
		// never finished.
		foreach (Shopkin shopkin in callarixToUnlock)
		{
			Singleton<MasterController>.Instance.ShopkinManager.AddUnlockToShopkin(shopkin);
		}
		Singleton<MasterController>.Instance.ShopkinManager.SaveOwnedCallarix();
	}

	public void TapBlindBag()
	{
		if (!tapAllowed)
		{
			return;
		}
		StartCoroutine(EnableTap());
		if (tapCount < tapsRequired)
		{
			MKAudioManager.Play(tapBagSound);
			tapCount += 1;
			animator.SetTrigger("TapBag" + tapCount);
			// The final required tap opens the bag and reveals the first figure, so the first
			// TapShopkin shows the second one.
			if (tapCount >= tapsRequired)
			{
				OpenBlindBag();
			}
		}
	}

	public void TapShopkin()
	{
		if (!tapAllowed)
		{
			return;
		}
		// With 3 figures, the opening shows index 0 and two taps show 1 and 2. A fourth tap finds
		// shopkinIndex at 3 and completes.
		if (shopkinIndex <= callarix.Count - 1)
		{
			StartCoroutine(EnableTap());
			ShowNextShopkin();
		}
		else
		{
			// Taps stay blocked for the rest of this opening, and only OpenBlindBags enables them
			// again.
			tapAllowed = false;
			CompleteOpening();
		}
	}

	private IEnumerator EnableTap()
	{
		tapAllowed = false;
		yield return new WaitForSeconds(0.25f);

		tapAllowed = true;
	}

	public void OpenBlindBag()
	{
		animator.SetTrigger("OpenBag");
		gameObject.SetActive(true);
		bagInside.SetActive(true);
		MKAudioManager.Play(revealSound);
		ShowNextShopkin();
	}

	protected void ShowNextShopkin()
	{
		shopkinView.UpdateShopkinDetails(callarix[shopkinIndex],true);
		shopkinIndex++;
	}

	public void CompleteOpening()
	{
		StartCoroutine(CompleteOpeningRoutine());
	}

	private IEnumerator CompleteOpeningRoutine()
	{
		yield return StartCoroutine(CloseBagRoutine());
		if (onCompleteAction != null)
		{
			Debug.Log("Complete open " + onCompleteAction.Method.Name);
		}
		else
		{
			Debug.Log("null complete action " + unlockSource);
		}
		if (unlockSource == CallaRixources.LevelUp)
		{
			// Owning the doubler adds one extra figure automatically. Without it, the rewarded
			// offer gets the callback as both of its actions, and this view hides.
			bool hasDoubler = MKIAPManager.HasPurchasedItem("doubler");

			if (hasDoubler)
			{
				StartCoroutine(RunPermaDoubleShopkinAnimation());
			}
			else
			{
				openGiftDoubleUpScreen.ShowRewardedOffer(DoubleUpVideoView.RewardTypes.ExtraShopkin, onCompleteAction, onCompleteAction);
				gameObject.SetActive(false);
			}
			yield break;
		}
		if (onCompleteAction != null)
		{
			onCompleteAction();
		}
		gameObject.SetActive(false);
	}

	public IEnumerator CloseBagRoutine()
	{
		Animator[] anims = bagInside.GetComponentsInChildren<Animator>();
		foreach (Animator a in anims)
        {
			a.SetTrigger("CloseMe");
        }
		yield return new WaitForSeconds(0.6f);
		bagInside.SetActive(false);
	}

	/// <summary>
	/// Slides the doubler graphic up and plays its animation. It then starts a second opening of
	/// one figure with source Doubler, slides the graphic back down and hides it.
	/// </summary>
	private IEnumerator RunPermaDoubleShopkinAnimation()
	{
		doubleShopkinAnimator.gameObject.SetActive(true);
		doubleShopkinAnimator.transform.position = new Vector3(-5f, -10f, -5f);
		Hashtable args = new Hashtable();
		args.Add("position", new Vector3(-5f, -3f, -5f));
		args.Add("time", 0.7f);
		args.Add("easetype", "easeInOutSine");
		iTween.MoveTo(doubleShopkinAnimator.gameObject, args);
		yield return new WaitForSeconds(0.5f);
		doubleShopkinAnimator.SetTrigger("double");
		yield return new WaitForSeconds(0.75f);
		doubleShopkinParticle.Play();
		gameObject.SetActive(true);
		List<Shopkin> callarix = Singleton<MasterController>.Instance.UnlockManager.GetCallarixBasedOnBlindBoxUnlockCount(1, allUnique: false);
		// Resets the list and the tap state. With source Doubler, completion calls
		// onCompleteAction directly and does not return to the doubler branch.
		OpenBlindBags(callarix, CallaRixources.Doubler, onCompleteAction);
		yield return new WaitForSeconds(1f);
		args = new Hashtable();
		args.Add("position", new Vector3(-5f, -10f, -5f));
		args.Add("time", 0.4f);
		args.Add("easetype", "easeInOutSine");
		iTween.MoveTo(doubleShopkinAnimator.gameObject, args);
		yield return new WaitForSeconds(0.51f);
		doubleShopkinAnimator.gameObject.SetActive(false);
	}
}
