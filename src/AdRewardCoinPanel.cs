/*
 * Shows a coin reward after an ad. On show it plays a sound, makes the blind box panel
 * non-interactable and runs a coroutine that picks a random amount and counts the label up from
 * zero, then punches its scale. Close is ignored until the count has finished. After that, Close
 * restores the blind box panel and passes the amount to the ShowReward callback once, then clears
 * it.
 */
using System;
using System.Collections;

using TorvaRa;

using UnityEngine;

using TMPro;

public class AdRewardCoinPanel : Panel
{
	[SerializeField, Header("Ad Reward Coin Panel")]
	private TextMeshProUGUI coinAmount;
	[SerializeField]
	private AudioClip celebrateSound;

	private System.Action<int> onComplete;
	private bool disablePanelButtons;
	private int freeCoinsToGive;
	private int startingCoins;

	public void ShowReward(Action<int> onComplete)
	{
		this.onComplete = onComplete;

		Show();
	}

	public override void Close()
	{
		// Stays true while the count runs, so a close request during the animation is dropped
		// rather than reporting a partial amount.
		if(disablePanelButtons)
		{
			return;
		}

		PanelManager.Instance.GetPanel<BlindBoxPanel>().DisableBlindBoxInteractable(false);
		base.Close();

		if(onComplete != null)
		{
			onComplete(freeCoinsToGive);
			onComplete = null;
		}
	}

	protected override void OnShow()
	{
		base.OnShow();

		freeCoinsToGive = 0;
		disablePanelButtons = false;
		MKAudioManager.Play(celebrateSound);
		StartCoroutine(RunCoinAnimation());

		PanelManager.Instance.GetPanel<BlindBoxPanel>().DisableBlindBoxInteractable(true);
	}

	private void SetCoinText(int coins)
	{
		coinAmount.SetText(coins.ToString());
	}

	private IEnumerator RunCoinAnimation()
	{
		disablePanelButtons = true;
		// The integer overload of Random.Range excludes the upper bound, so the reward is 20 to
		// 29.
		freeCoinsToGive = UnityEngine.Random.Range(20, 30);
		startingCoins = 0;
		yield return StartCoroutine(RunCoinTextIncrementer(0.5f));

		yield return new WaitForSeconds(0.3f);
		CompleteCoinAnimation();
	}

	private void AnimateCoinTextCallback()
	{
		SetCoinText(freeCoinsToGive);
		iTween.PunchScale(coinAmount.gameObject, new Vector3(2.0f, 2.0f, 2.0f), 1f);
		StartCoroutine(RunCoinTextIncrementer(1f));
	}

	private void CompleteCoinAnimation()
	{
		iTween.PunchScale(coinAmount.gameObject, new Vector3(2.0f, 2.0f, 2.0f), 1f);
		disablePanelButtons = false;
	}

	private IEnumerator RunCoinTextIncrementer(float time)
	{
		// Spreads the given time across the steps. For example, 25 coins over 0.5 s waits 0.02 s
		// per step, and the loop shows 0 through 25.
		float waitTime = time / (freeCoinsToGive - startingCoins);

		for(int i = startingCoins; i < freeCoinsToGive + 1; ++i)
		{
			SetCoinText(i);
			yield return new WaitForSeconds(waitTime);
		}
	}
}
