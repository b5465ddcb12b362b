/*
 * Runs the end-of-level screen: SetLastScore stores the coins earned and builds a localized speech
 * line, and a restart or exit choice then starts the coin animation. BlindBagCoinAnimation picks
 * an animator trigger by coin count and chains coroutines: BlindBagAnimation credits the coins and
 * checks progress, WaitBlindBag holds for the coin animation, and LoadLevelAfterCoinAnimation
 * waits for a continue signal before restarting or returning to the hub. ContinueButtonAnims is
 * shared state: setting it true from outside ends any of the three ten-second waits early, and
 * each wait resets it to false at both ends. _unlockAvailable is captured after the coins are
 * credited, and when true it blocks the automatic restart or exit.
 */
using I2.Loc;
using Callarix.Constants.UI;
using System.Collections;
using UnityEngine;

public class UI_Complete_Game : MonoBehaviour
{
	[SerializeField]
	private Animator anim;

	public int coinoneAnimationHierachy;
	public int cointwoAnimationHierachy;
	public int cointhreeAnimationHierachy;
	public GameObject coinTint;
	public GameObject confettiParticles;

	public BasicTextUpdater speechText;
	public string[] endGameSpeechText;
	public string[] endGameSpeechScoreText;
	[SerializeField]
	public CoinEntryAnimator endCoinManager;

	public bool ContinueButtonAnims;
	private float timeCoroutineStarted;

	public AnimationClip animClip_BlindbagCoins;
	private int coinScore;

	private bool _unlockAvailable;

	public Animator BlindBagAnim
	{
		get
		{
			return anim;
		}
	}

	private void Start()
	{
		PlayerController.Instance.Callback += UpdateUI;
	}

	public void SetLastScore(int coinsEarned, int totalScore)
	{
		coinScore = coinsEarned;

		// Picks a random term key for the opening, and GetTermTranslation turns that key into text
		// in the current language.
		string start = endGameSpeechText[Random.Range(0, endGameSpeechText.Length)];
		string termTranslation = LocalizationManager.GetTermTranslation(start);
		// The score suffix is added only when totalScore is above 1, and the chosen term is used
		// as a format string whose {0} receives the score, so 250 fills {0} with 250.
		if (totalScore > 1)
		{
			string continueEnd = LocalizationManager.GetTermTranslation(endGameSpeechScoreText[Random.Range(0, endGameSpeechScoreText.Length)]);
			termTranslation += " " + string.Format(continueEnd, totalScore);
		}
		speechText.SetText(termTranslation);
	}

	void UpdateUI(int coins)
	{

	}

	public void BlindBagRestartAnimation()
	{
		BlindBagCoinAnimation(ShopkinUnlockType.Restart);
	}

	public void BlindBagExitAnimation()
	{
		BlindBagCoinAnimation(ShopkinUnlockType.ReturnToHub);
	}

	protected void BlindBagCoinAnimation(ShopkinUnlockType endGameType)
	{
		MasterUIController.Instance.ShowBlindBagUI();
		coinTint.SetActive(true);
		// Confetti under the children is cleared and stopped before the coin animation starts.
		ParticleSystem[] particles = confettiParticles.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in particles)
		{
			ps.Clear();
			ps.Stop();
		}
		anim.enabled = true;
		// Only scores 1 to 3 fire a trigger; any other coinScore leaves the animator untouched,
		// but the coroutine still runs.
		if (coinScore == 1)
		{
			anim.SetTrigger("OneCoin");
		}
		else if (coinScore == 2)
		{
			anim.SetTrigger("TwoCoins");
		}
		else if (coinScore == 3)
		{
			anim.SetTrigger("ThreeCoins");
		}
		StartCoroutine(BlindBagAnimation(endGameType));
	}

	IEnumerator BlindBagAnimation(ShopkinUnlockType endGameType)
	{
		// SetPreviousProgress runs before the coins are credited and CheckLevelProgress runs
		// after, so keep this order.
		PlayerController.Instance.SetPreviousProgress();
		PlayerController.Instance.IncreaseTotalCoins(coinScore);

		PlayerController.Instance.CheckBlindBoxProgress();
		yield return StartCoroutine(WaitBlindBag());

		MasterUIController.Instance.SetBlindBagBar(endGameType);
		// This is read only after WaitBlindBag and SetBlindBagBar, and the stored copy decides
		// whether the later coroutines restart, exit or do nothing.
		_unlockAvailable = PlayerController.Instance.unlockAvailable;
		StartCoroutine(LoadLevelAfterCoinAnimation(endGameType));

	}

	IEnumerator LoadLevelAfterCoinAnimation(ShopkinUnlockType endGameType)
	{
		ContinueButtonAnims = false;
		timeCoroutineStarted = Time.time;
		// Polls every frame for up to 10 seconds of game time, or until ContinueButtonAnims is set
		// true from outside.
		while (Time.time - timeCoroutineStarted < 10f && !ContinueButtonAnims)
		{
			yield return 0;
		}
		ContinueButtonAnims = false;
		MasterUIController.Instance.HideGameComplete();

		// With an unlock available nothing more happens here; otherwise the free coin offer goes
		// first, and the restart or return to the hub runs only if CheckFreeCoinOffer returns
		// false.
		if (!_unlockAvailable)
		{
			if (!FreeCoinOffer.Instance.CheckFreeCoinOffer(endGameType))
			{
				if (endGameType == ShopkinUnlockType.Restart)
				{
					var gc = FindObjectOfType<Callarix.GameController>();
					if (gc != null)
					{
						// Waits the number of seconds OnLevelRestart returns; with no
						// GameController in the scene the restart happens at once.
						yield return new WaitForSeconds(gc.OnGameRestart());
					}
					MasterController.Instance.RestartScene();
				}
				else if (endGameType == ShopkinUnlockType.ReturnToHub)
				{
					MasterController.Instance.ReturnToHub();
				}
			}
		}
	}

	public void RestartLevelAfterAnim()
	{
		MasterController.Instance.StopCompleteMusic();
		StartCoroutine(RestartLevelAfterAnimIE());
	}

	/// <summary>
	/// Uses the same ten-second or continue wait, but does not hide the screen or check the free
	/// coin offer.
	/// </summary>
	public IEnumerator RestartLevelAfterAnimIE()
	{
		ContinueButtonAnims = false;
		timeCoroutineStarted = Time.time;
		while (Time.time - timeCoroutineStarted < 10f && !ContinueButtonAnims)
		{
			yield return 0;
		}
		ContinueButtonAnims = false;
		var gc = FindObjectOfType<Callarix.GameController>();
		if (gc != null)
		{
			yield return new WaitForSeconds(gc.OnGameRestart());
		}

		if (!_unlockAvailable)
		{
			MasterController.Instance.RestartScene();
		}
	}

	public void ExitLevelAfterAnim()
	{
		MasterController.Instance.StopCompleteMusic();
		StartCoroutine(ExitLevelAfterAnimIE());
	}

	public IEnumerator ExitLevelAfterAnimIE()
	{
		ContinueButtonAnims = false;
		timeCoroutineStarted = Time.time;
		while (Time.time - timeCoroutineStarted < 10f && !ContinueButtonAnims)
		{
			yield return 0;
		}
		ContinueButtonAnims = false;
		if (!_unlockAvailable)
		{
			MasterController.Instance.ReturnToHub();
		}
	}

	/// <summary>
	/// Waits one third of the clip length per coin, so a 1.5 s clip and 2 coins give 1 s; when
	/// every item is already unlocked, or there are zero coins, it only hides the tint.
	/// </summary>
	IEnumerator WaitBlindBag()
	{
		float waitTime = animClip_BlindbagCoins.length;
		if (!MasterController.Instance.ShopkinManager.AreAllCallarixUnlocked())
		{
			for (int i = 0; i < coinScore; i++)
			{
				yield return new WaitForSeconds((waitTime / 3f));
			}
		}

		coinTint.SetActive(false);
		yield return 0;
	}
}
