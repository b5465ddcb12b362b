/*
 * Decides at the end of each round whether to offer free coins for watching a video ad, and runs
 * that offer from prompt to payout. CheckFreeCoinOffer counts rounds down and shows the prompt
 * once an ad is ready. Accepting calls MKAdManager.ShowAd, whose success callback leads to the
 * reward screen, where RunCoinAnimation picks the amount and doubles it when "doubler" is
 * unlocked. OnOfferComplete then pays out and restarts the level or returns to the hub by the
 * stored endGameType, while cancelling or a failed ad goes there without payout. The shared
 * lockButtons flag makes taps during the ad or an animation do nothing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Callarix.Constants.UI;
using I2.Loc;

public class FreeCoinOffer : MonoBehaviour {
	
	/// <summary>
	/// Filled lazily by Instance.
	/// </summary>
	private static FreeCoinOffer _instance;
	
	[SerializeField]
	private DoubleUpVideoView doubleUpVideoView;
	
	[SerializeField]
	private GameObject offerPrompt;
	
	[SerializeField]
	private GameObject offerReward;
	
	[SerializeField]
	private BasicTextUpdater giftAmountText;
	
	[SerializeField]
	private GameObject coinPrefab;
	
	[SerializeField]
	private Transform coinParent;
	
	[SerializeField]
	private Transform bagPosition;
	
	[SerializeField]
	private AudioClip coinSound;
	
	[SerializeField]
	private AudioClip celebrateSound;
	
	[SerializeField]
	private Animator coinCharacterAnimator;
	
	[SerializeField]
	private GameObject coinRenderCamera;
	
	[SerializeField][Header("Cupcake Queen")]
	private Animator cupcakeQueen;
	
	[SerializeField]
	private ParticleSystem permaDoubleUpParticle;
	
	/// <summary>
	/// Set by RunCoinAnimation, possibly doubled, and paid by OnOfferAcceptCompleteRoutine, so
	/// payout must follow the count-up, which lockButtons enforces.
	/// </summary>
	private int freeCoinsToGive;
	private bool lockButtons;
	/// <summary>
	/// Decremented on each CheckFreeCoinOffer call; the offer shows once it reaches zero or below.
	/// </summary>
	private int roundsUntilNextOffer;
	
	//Cant be offered more than once every X minutes no matter what
	private int minTimeBetweenOffers = 5;
	private int gamesBetweenOffers = 5;
	/// <summary>
	/// Stored when the offer is shown and read later to choose where the player goes after cancel
	/// or payout.
	/// </summary>
	private Callarix.Constants.UI.ShopkinUnlockType endGameType;
	
	
	public static FreeCoinOffer Instance { 
		get { 
			// Searches the scene only while nothing is cached, and stays null if no instance
			// exists.
			if( _instance == null ) {
				_instance = FindObjectOfType<FreeCoinOffer>();
			}
			return _instance; 
		}	
	}
	
	
	public  void Start (){
		//on start initialise the rounds until the next offer
		//this way the user isnt offered anything in the first round of gameplay
		
		// determine rounds until next offer by looking at the time when the last offer was made
		// if this is more than X minutes ago then set it to 1 rather than gamesBetweenOffers
		
		string key = "FreeCoins:LastOfferTime";
		
		// A missing key falls back to a far-past time, so a first launch counts as long ago. The
		// value is written with SetDate, the same text in every region; an older one that does
		// not read back counts as long ago too.
		DateTime lastTime = TorvaRa.MKPlayerPrefs.GetDate(key, new DateTime(2000, 1, 1));
		// For example, a last offer 12 minutes ago exceeds 5 and sets 1 round, so an offer can
		// come after the first round, while 2 minutes ago sets 5 rounds.
		if((DateTime.Now - lastTime ).TotalMinutes > minTimeBetweenOffers) {
			roundsUntilNextOffer = 1;
		} else {
			roundsUntilNextOffer = gamesBetweenOffers;
		}
		
		
	}
	
	
	
	
	
	//Determine if a free coin offer will appear this round, return true if it is shown
	public bool CheckFreeCoinOffer(ShopkinUnlockType endGameType) {
		
		// Returns before the decrement, so rounds in the tutorial or with ads off don't count
		// toward the next offer.
		if(TutorialManager.Instance.IsTutorialActive || ! TorvaRa.MKAdManager.AdsEnabled) {
			
			if(TutorialManager.Instance.IsTutorialActive)
				Debug.Log("NO offer, in tutorial");
			
			if(! TorvaRa.MKAdManager.AdsEnabled)
				Debug.Log("NO offer, ads disabled");
			
			return false;
		}
		
		// Counts down even when no ad is loaded, so the counter can go below zero and the offer
		// appears at the first round an ad is ready.
		roundsUntilNextOffer--;
		
		if(!TorvaRa.MKAdManager.AdAvailable()) { Debug.Log("No ad available"); }
		
		if(roundsUntilNextOffer <= 0 && TorvaRa.MKAdManager.AdAvailable()) {
			
			// Start reads this in the next session.
			TorvaRa.MKPlayerPrefs.SetDate("FreeCoins:LastOfferTime", DateTime.Now);
			
			this.endGameType = endGameType;
			roundsUntilNextOffer = gamesBetweenOffers;
			ShowOfferScreen();
			return true;
		}
		return false;
	}
	
	//Show the offer to the player
	
	private void ShowOfferScreen() {
		Debug.Log("Show offer screen");
		
		// The object may be inactive between offers, and Unity can't start coroutines on an
		// inactive object.
		gameObject.SetActive(true);
		coinRenderCamera.SetActive(true);
		
		lockButtons = false;
		offerPrompt.SetActive(true);
		offerReward.SetActive(false);
	}
	
	private void ShowRewardScreen() {
		Debug.Log("Show reward screen");
		
		gameObject.SetActive(true);
		coinRenderCamera.SetActive(true);
		
		lockButtons = false;
		
		offerPrompt.SetActive(false);
		offerReward.SetActive(true);
		AudioController.Instance.PlayOneShotClip(celebrateSound, false, 1, 0);
		// RunCoinAnimation sets lockButtons again at once, so the reward screen ignores
		// OnOfferComplete until counting ends.
		StartCoroutine(RunCoinAnimation());
	}
	
	
	//Player has accepted the offer, make them watch a video
	public void ProceedButtonPressed() {
		ParentGateComplete();
	}
	
	
	
	//Show ad and then dump rewards when the video completes
	public void ParentGateComplete() {
		
		// The lock keeps a double tap from requesting a second ad, and stays set until a screen
		// clears it.
		if(!lockButtons) {
			lockButtons = true;
			
			// The second callback is the failure path: it shows a no-internet message and then
			// takes the cancel route.
			TorvaRa.MKAdManager.ShowAd("FreeCoins", VideoComplete, (reason) => { 
				MasterUIController.Instance.ShowGeneralMessageTerm("VIPNoInternet", () => {
					CancelButtonPressed();
				}, -1, false);
			});
			
			// Logged as accepted as soon as the ad is requested, whatever its result.
			CallarixAnalytics.OfferFreeCoins(true);
		}
	}
	
	//Player has cancelled offer, onwards to home
	public void CancelButtonPressed() {
		
		Debug.Log("FreeCoinOffer Cancel pressed");
		
		CallarixAnalytics.OfferFreeCoins(false);
		coinRenderCamera.SetActive(false);
		
		offerPrompt.SetActive(false);
		offerReward.SetActive(false);
		
		// A pending unlock hands control to the blind bag bar instead of leaving the level.
		if( PlayerController.Instance.unlockAvailable ) {
			//player is about to get an unlock, return to blind bag screen
			Debug.Log("on offer cancel with unlock: " + endGameType);
			MasterUIController.Instance.SetBlindBagBar(endGameType, true);
		} else {
			Debug.Log("On offer cancel with no unlock " + endGameType);
			// Any other endGameType value leaves the player where they are.
			if(endGameType == ShopkinUnlockType.Restart) {
				MasterController.Instance.RestartScene();
				
			} else if(endGameType == ShopkinUnlockType.ReturnToHub) {
				MasterController.Instance.ReturnToHub();
			}
		}
	}
	
	
	
	public void VideoComplete() {
		
		Debug.Log("Video complete in FreeCoinOffer " + endGameType);
		
		//rather than work out the reward here, pick a reward and show the prompt saying the reward then do the animation
		ShowRewardScreen();
		
		
	}
	
	//Called from the offer prompt when it has done the coin animation
	public void OnOfferComplete() {
		// Ignored while the count-up runs or after payout has started.
		if(lockButtons) return;
		lockButtons = true;
		
		
		StartCoroutine(OnOfferAcceptCompleteRoutine());
	}
	
	
	
	
	//Player has completed an offer, make tinnies
	private IEnumerator OnOfferAcceptCompleteRoutine() {
		
		
		// A fixed four coins fly to the bag, whatever amount is paid.
		int coinCount = 4;
		
		Vector3 scale = coinPrefab.transform.localScale;
		GameObject[] coins = new GameObject[coinCount];
		
		for(int i = 0 ; i < coinCount ; i++) {
			GameObject go = Instantiate(coinPrefab, Vector3.zero, Quaternion.identity);
			
			go.transform.SetParent(coinParent);
			
			go.transform.localScale = Vector3.zero;
			
			coins[i] = go;
			
			// Each coin starts 0.1 s after the one before it.
			StartCoroutine(AnimateCoin(go, i * 0.1f));
		}
		
		gameObject.GetComponent<UI_Canvas_Controller>().CloseAll();
		
		// The first coin reaches the bag at 0.7 s: 0.1 s wait in AnimateCoin plus its 0.6 s move.
		yield return new WaitForSeconds(0.7f);
		AudioController.Instance.PlayOneShotClip(coinSound, false, 1, 0);
		coinRenderCamera.SetActive(false);
		// Called before the coins are added, so it sees the total without them.
		PlayerController.Instance.SetPreviousProgress();
		PlayerController.Instance.IncreaseTotalCoins(freeCoinsToGive);
		
		bool hasLevelledUp = PlayerController.Instance.CheckBlindBoxProgress(true);
		MasterUIController.Instance.SetBlindBagBar(endGameType, false);
		
		offerPrompt.SetActive(false);
		offerReward.SetActive(false);
		
		// Clears the lock so a later offer can be accepted.
		lockButtons = false;
		
		
		//if there is no happy unlock available, return off to whence we came
		//(if there is an unlock available, it is dealt with in MasterUIController
		//when the level up animation completes)
		if(! PlayerController.Instance.unlockAvailable) {
			Debug.Log("On offer complete with no unlock " + endGameType);
			if(endGameType == ShopkinUnlockType.Restart) {
				//restart level
				
				//give the game a chance to prepare if required
				Callarix.GameController gc = FindObjectOfType<Callarix.GameController>();
				if(gc != null) {
					// Waits as many seconds as OnLevelRestart returns before restarting.
					yield return new WaitForSeconds(gc.OnGameRestart());
				}
				
				MasterController.Instance.RestartScene();
				
			} else if(endGameType == ShopkinUnlockType.ReturnToHub) {
				//return to hub
				MasterController.Instance.ReturnToHub();
			}
		} else {
			Debug.Log("On offer complete with unlock");
		}
		
		yield return new WaitForSeconds(2f);
		
	}
	
	
	//Large wad of code to play the animation of the coins
	private IEnumerator RunCoinAnimation() {
		
		lockButtons = true;
		
		// The integer Range excludes its upper bound, so the amount is 5 to 12.
		freeCoinsToGive = UnityEngine.Random.Range(5, 13);
		// Keeps the count near half a second: 8 coins gives 0.0625 s per step.
		float waitTime = 0.5f / freeCoinsToGive;
		
		coinCharacterAnimator.SetTrigger("Celebrate");
		
		// Inclusive of the total, so the text shows 0 through freeCoinsToGive.
		for(int i = 0 ; i < freeCoinsToGive + 1; i++) {
			yield return new WaitForSeconds(waitTime);
			giftAmountText.SetText(string.Format(LocalizationManager.GetTermTranslation("coins!"), i.ToString()));
		}
		
		
		//Double up if we have permadouble
		if(StoreController.Instance.IsItemUnlocked("doubler")) {
			// The total is doubled before the double-up animation so that it counts up to the new
			// value.
			int baseCoins = freeCoinsToGive;
			freeCoinsToGive *= 2;
			
			// Waits for the whole double-up sequence, so the lock stays set through it.
			yield return StartCoroutine(RunPermaDoubleCoinAnimation(baseCoins));
			
		}
		
		yield return new WaitForSeconds(0.3f);
		
		iTween.PunchScale(giftAmountText.gameObject, new Vector3(2f, 2f, 2f), 1f);
		
		// From here OnOfferComplete is accepted.
		lockButtons = false;
	}
	
	
	private IEnumerator AnimateCoin(GameObject coin, float delay) {
		
		yield return new WaitForSeconds(delay);
		
		// Each coin grows to the prefab's own scale, not a fixed size.
		Vector3 scale = coinPrefab.transform.localScale;
		
		coin.transform.localScale = Vector3.zero;
		iTween.ScaleTo(coin, scale, 0.2f);
		
		yield return new WaitForSeconds(0.1f);
		
		iTween.MoveTo(coin, bagPosition.position, 0.6f);
		
		yield return new WaitForSeconds(0.5f);
		
		iTween.ScaleTo(coin, Vector3.zero, 0.2f);
		
		yield return new WaitForSeconds(0.15f);
		
		// Destroyed only after the scale-down has had time to play.
		Destroy(coin);
	}
	
	
	private IEnumerator RunPermaDoubleCoinAnimation(int startCoins) {
		
		//Show the queen
		cupcakeQueen.gameObject.SetActive(true);
		// Starts below view and rises to y = -3 over 0.7 s.
		cupcakeQueen.transform.position = new Vector3(-5f, -10f, -5f);
		
		Hashtable args = new Hashtable();
		args.Add("position", new Vector3(-5, -3, -5));
		args.Add("time", 0.7f);
		args.Add("easetype", "easeInOutSine" );
		iTween.MoveTo(cupcakeQueen.gameObject, args);
		
		yield return new WaitForSeconds(0.5f);
		
		//trigger animation
		cupcakeQueen.SetTrigger("double");
		
		//do more coin and stuff
		yield return new WaitForSeconds(0.75f);
		
		coinCharacterAnimator.SetTrigger("Celebrate");
		giftAmountText.SetText(string.Format(LocalizationManager.GetTermTranslation("coins!"), freeCoinsToGive.ToString()));
		iTween.PunchScale(giftAmountText.gameObject, new Vector3(2f, 2f, 2f), 1f);
		
		permaDoubleUpParticle.Play();
		
		
		//have the coins run up but all in 1 second (hopefully time will go well with the animation)
		float waitTime = 1.0f / (freeCoinsToGive - startCoins);
		
		// Counts from the base to the doubled total, both included: 7 doubled to 14 gives steps of
		// 1/7 s, 8 steps, about 1.14 s.
		for(int i = startCoins ; i < freeCoinsToGive + 1; i++) {
			
			yield return new WaitForSeconds(waitTime);
			giftAmountText.SetText(string.Format(LocalizationManager.GetTermTranslation("coins!"), i.ToString()));
		}
		
		//careful with the timing, this must end before the "offer complete" is called
		yield return new WaitForSeconds(1f);
		
		//move queen back down
		
		args = new Hashtable();
		args.Add("position", new Vector3(-5, -10, -5));
		args.Add("time", 0.4f);
		args.Add("easetype", "easeInOutSine" );
		iTween.MoveTo(cupcakeQueen.gameObject, args);
		
		// Waits past the 0.4 s move before hiding the cupcakeQueen object.
		yield return new WaitForSeconds(0.5f + 0.01f);
		cupcakeQueen.gameObject.SetActive(false);
		
	}
	
}
