/*
 * Base controller for mini-game and street scenes. Start registers the scene with MasterController
 * and picks either the general HUD for streets or the in-game HUD. The first time a game is
 * played, it runs a text or gif tutorial. It then calls InitGame and starts the round directly or
 * after a countdown; a finished tutorial re-enters the same path through FinishedTutorial.
 * Subclasses drive the clock with UpdateTimeLeft, which ends the round through OnTimeUp and, 1.5
 * seconds later, OnGameOver, which hands the score to MasterController. The gameRunning and
 * gameStarted flags are shared by these steps and by the pause and back-button handling.
 */
using UnityEngine;
using TorvaRa;
using System.Collections;
using Callarix.StationeryShop;
using System.Collections.Generic;

namespace Callarix{

	/// <summary>
	/// Abstract parent class which handles all mini games
	/// Also holds a few general helpful functions that the subgames can use to help them out
	/// </summary>
	public abstract class GameController : Singleton<GameController> {
		// Some universal stuff the game scenes need
		[SerializeField]
		protected Scenes game = Scenes.None;
		[SerializeField]
		protected ScoreUI scoreUI = ScoreUI.ScoreAndTimer;
		/// <summary>
		/// When false, the round starts at once instead of after the countdown, both on a normal
		/// start and after the tutorial.
		/// </summary>
		[SerializeField]
		protected bool hasCountdown = true;

		[SerializeField]
		protected ShopkinRendererController.RendererCharacter tutorialCharacter;

		[SerializeField]
		protected ShopkinRendererController.RendererCharacter inGameCharacter;

		[Header("Characters")]
		[SerializeField]
		protected ShopkinRendererController.RendererCharacter endGameCharacter = ShopkinRendererController.RendererCharacter.Poppette;

		public ShopkinRendererController.RendererCharacter TutorialCharacter {
			get { return tutorialCharacter; }
		}

		[Header("Music")]
		[SerializeField] protected AudioClip backgroundMusic;
		/// <summary>
		/// Immediately plays the music from Start with a 1 second fade, AfterCountdown plays it
		/// from StartGame with a 0.2 second fade, and Never leaves the music that Start stopped.
		/// </summary>
		[SerializeField]
		protected MusicPlayTime playMusic = MusicPlayTime.AfterCountdown;

		[SerializeField]
		protected float ambientMusicVolume = 1f;

		public enum ScoreUI {
			ScoreAndTimer,
			ScoreOnly,
			CompactScoreAndTime,
			TimerNoScore,
			None
		}

		protected enum MusicPlayTime {
			Immediately,
			AfterCountdown,
			Never
		}
		// Coin UI objects
		[Header("Coins")]
		[SerializeField]
		protected GameObject coinPrefab;

		protected bool canSpawnCoins = true;
		[HideInInspector]
		public int coinsSpawned = 0;
		[SerializeField]
		protected float coinSpawnChance = 40f;
		public float CoinSpawnChance { get { return coinSpawnChance; } }

		[SerializeField]
		private AudioClip coinCollectSound;

		public int coinsToSpawn = 2;

		/// <summary>
		/// Seconds left below which UpdateTimeLeft makes the timer pulse and plays the running-out
		/// sound once.
		/// </summary>
		protected float timeLeftWarning = 5;
		[SerializeField]
		protected AudioClip[] onCoinSounds;

		// Game timing stuff
		protected int score;
		protected GameSetting gameSettings;

		protected bool inTutorial;

		/// <summary>
		/// Set by FinishedTutorial. inTutorial stays true after the tutorial ends, so the
		/// back-button check reads this flag to allow pausing again.
		/// </summary>
		private bool completedTutorialThisGame = false;

		/// <summary>
		/// roundTime comes from the game's settings in InitGame, and timeLeft counts down from it;
		/// timeLeft divided by roundTime is the timer fill.
		/// </summary>
		protected float timeLeft, roundTime;
		protected bool gameRunning, gameStarted, hasPlayedTimeRunningOut;
		private Vector3 initialCoinPos;

		protected InGameHUDPanel gameHUD;

		[SerializeField]
		string[] tutorialMessages;

		[Header("Time Sounds")]
		[SerializeField]
		protected AudioClip timeRunningOutSound;
		[SerializeField]
		protected AudioClip timeUpSound;

		// Tutorial data (text or gif)
		[Header("Tutorial Data")]
		[SerializeField]
		TutorialType type;
		public TutorialType TutorialType { get { return type; } }

		[SerializeField]
		[Tooltip("Use values between -0.5 and 1.5 to vary the gif speed. 0 is no change from default.")]
		public float GifFrameTimeModifier;

		public string[] TutorialMessages { get { return tutorialMessages; } }

		public bool IsGameRunning { get { return gameRunning; } }

		/// <summary>
		/// True before the round first starts and while it runs. False once it has ended, for
		/// example in the 1.5 seconds between OnTimeUp and OnGameOver.
		/// </summary>
		public bool IsPausable { get { return (!gameStarted || gameRunning); } }

		/// <summary>
		/// Spawning needs canSpawnCoins, fewer than coinsToSpawn coins this round, and a player
		/// total below the blind bag threshold minus 3. With a threshold of 50, a total of 46
		/// allows spawning and 47 does not.
		/// </summary>
		public bool CoinSpawnAllowed {
			get { return canSpawnCoins &&
					coinsSpawned < coinsToSpawn &&
					PlayerController.Instance.TotalCoins < Singleton<MasterController>.Instance.GlobalSettings.BlindBagUnlockThreshold - 3; }
		}

		protected virtual void Start() {
            Singleton<MasterController>.Instance.currentGame = game;

            Singleton<PanelManager>.Instance.ReloadAllPanels();
			// Street scenes leave gameHUD null, so every HUD call below and in SetScore, SetFill
			// and the pulsing methods is skipped for them.
			if (StoreSettingsController.IsStreet(game)) {
				Singleton<PanelManager>.Instance.ShowPanel<HUDPanel>();
			} else {
				gameHUD = Singleton<PanelManager>.Instance.GetPanel<InGameHUDPanel>();
            }

			// The tutorial runs only in game scenes, never in streets, and only when this game has
			// not been played before.
			inTutorial = StoreSettingsController.IsGame(game) && !PlayerController.Instance.HasGameBeenPlayed(game);

			if (inTutorial) {
				if (type == TutorialType.Text) {
					// With no tutorial character set, the end-game character speaks the text
					// instead.
					if(tutorialCharacter != ShopkinRendererController.RendererCharacter.NONE)
						Singleton<PanelManager>.Instance.GetPanel<SpeechBubblePanel>().ShowMultipleMessages(tutorialMessages, tutorialCharacter, FinishedTutorial);
					else
						Singleton<PanelManager>.Instance.GetPanel<SpeechBubblePanel>().ShowMultipleMessages(tutorialMessages, endGameCharacter, FinishedTutorial);
				} else {
					// For gif tutorials the same message strings are passed as gif names.
					Singleton<PanelManager>.Instance.GetPanel<GifPanel>().ShowMultipleGifs(tutorialMessages, FinishedTutorial, GifFrameTimeModifier);
				}
			} else {
				// Outside the tutorial the in-game character is set now; after a tutorial
				// ChangeCharacterIn sets it 0.5 seconds later.
				ShopkinRendererController.Instance.SetCharacter(inGameCharacter);
			}

			Singleton<MasterController>.Instance.StartGame(game);

			if (gameHUD != null) {
				gameHUD.ShowUIForGame(game);
			}

			if (playMusic == MusicPlayTime.Immediately) {
				PlayBackgroundMusic(1f);
			} else {
				MKAudioManager.StopMusic(1f);
			}

			// Physics.gravity and Time.fixedDeltaTime are global, so each scene sets standard
			// gravity and a 0.02 second physics step here.
			Physics.gravity = new Vector3(0, -9.81f, 0);

			Time.fixedDeltaTime = 0.02f;

			// InitGame runs before any countdown or StartGame, so the timer, score and coin count
			// are reset before the round begins.
			InitGame();
			// During a tutorial the round is started later by FinishedTutorial, the callback
			// handed to the tutorial panel.
			if (!inTutorial) {
				if (hasCountdown) {
					StartCoroutine(Countdown());
				} else {
					StartGame();
				}
			}
		}

		public virtual void StopGame() {
			gameRunning = false;
		}

		protected virtual void InitGame() {
			if (Singleton<MasterController>.Instance == null) {
				Debug.Log("Master controller not ready!");
			}

			// Compares enum values: scenes whose Scenes value is below StationeryShop stop music
			// with no fade.
			if (game < Scenes.StationeryShop) {
				MKAudioManager.StopMusic(0f);
			}

			PlayerController.Instance.MarkGameAsVisited(game);
			gameSettings = Singleton<MasterController>.Instance.SettingsManager.GetGameSettings(game);

			if (StoreSettingsController.IsGame(game)) {
				Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().ShowBlindBagInGame(string.Empty, false);

				// The prefab stays active but with every behaviour disabled, parked at (1000,
				// 1000). StartGame deactivates it, re-enables the behaviours and moves it back to
				// the saved position.
				if (coinPrefab != null) {
					foreach (MonoBehaviour behaviours in coinPrefab.GetComponents<MonoBehaviour>())
						behaviours.enabled = false;
					coinPrefab.SetActive(true);
					initialCoinPos = coinPrefab.transform.position;
					coinPrefab.transform.position = new Vector3(1000, 1000);
				}
			}

			roundTime = gameSettings.RoundTime;
			timeLeft = roundTime;
			score = 0;
			// SetScore and SetFill only update the HUD, which is why score is also cleared above.
			// A fill of 1 shows a full timer.
			SetScore(0);
			SetFill(1f);
			coinsSpawned = 0;


			if (UI_InGameEffects.Instance != null) {
				UI_InGameEffects.Instance.ClearEffects();
			}


            QuestController.Instance.ResetProgress(ObjectiveResetType.SingleRun);
		}

		/// <summary>
		/// Invoked by the speech bubble or gif panel after the last message. It swaps to the
		/// in-game character after 0.5 seconds and starts the round the same way Start does.
		/// </summary>
		protected virtual void FinishedTutorial() {
			StartCoroutine(ChangeCharacterIn(0.5f));
			completedTutorialThisGame = true;
			if (hasCountdown) {
				StartCoroutine(Countdown());
			} else {
				StartGame();
			}
		}

		/// <summary>
		/// Waits 0.1 seconds, plays the countdown animation, and calls StartGame 3 seconds later,
		/// about 3.1 seconds after the coroutine starts.
		/// </summary>
		protected virtual IEnumerator Countdown() {
			yield return new WaitForSeconds(0.1f);
			gameHUD.ShowCountdown();
			yield return new WaitForSeconds(3f);
			StartGame();
		}

		protected virtual void StartGame() {
			if (coinPrefab != null) {
				coinPrefab.SetActive(false);
				foreach (MonoBehaviour behaviours in coinPrefab.GetComponents<MonoBehaviour>())
					behaviours.enabled = true;
				coinPrefab.transform.position = initialCoinPos;
			}

			gameRunning = true;
			gameStarted = true;
			if (playMusic == MusicPlayTime.AfterCountdown) {
				PlayBackgroundMusic(0.2f);
			}
			if (gameHUD != null) {
				gameHUD.ShowScore(scoreUI);
			}

			// Pushes the score again because ShowScore has only now chosen the display that HUD
			// score calls go to.
			SetScore(score);
		}
		protected virtual void OnTimeUp() {
			MKAudioManager.StopSounds(0);
			MKAudioManager.Play(timeUpSound);
			gameRunning = false;
			// Invoke finds the method by this string, so renaming OnGameOver silently drops the
			// delayed call.
			Invoke("OnGameOver", 1.5f);

			Singleton<PanelManager>.Instance.HidePanel<BlindBoxPanel>();
		}

		protected virtual void OnGameOver() {
			gameRunning = false;
			SetIsPulsing(false);
			// Resumes a paused game before CompleteGame, since the 1.5 second delay leaves time
			// for the player to pause.
			if (Singleton<MasterController>.Instance.GamePaused) {
				Singleton<MasterController>.Instance.ResumeGame(0);
			}
			// Coins awarded are looked up from the final score for the current game.
			Singleton<MasterController>.Instance.CompleteGame(game, Singleton<StoreSettingsController>.Instance.GetCoinsForScoreInGame(Singleton<MasterController>.Instance.currentGame, score), endGameCharacter, score);
		}

		/// <summary>
		/// Overrides in subclasses need the base call to keep the back-button handling.
		/// </summary>
		protected virtual void Update(){
			CheckForHardwareBackPressed();
        }

		/// <summary>
		/// Leaves 0.1 seconds on the clock, so the next UpdateTimeLeft ticks reach zero and end the
		/// round through OnTimeUp.
		/// </summary>
		public void DebugTimeUp() {
			timeLeft = 0.1f;
		}

		public void DebugGetCoin() {
			IncreaseCoins(1);
		}

		public void DebugOnGameOver() {
			OnGameOver();
		}

		/// <summary>
		/// Each call subtracts one frame's deltaTime. With roundTime 60 and timeLeft 4.9, the fill
		/// becomes about 0.08, the timer pulses and the running-out sound plays once. At zero
		/// OnTimeUp clears gameRunning, so later calls change nothing.
		/// </summary>
		protected void UpdateTimeLeft() {
			if (gameRunning && timeLeft >= 0) {
				timeLeft -= Time.deltaTime;
				SetFill(timeLeft / roundTime);
				SetIsPulsing(timeLeft < timeLeftWarning);
				if(timeLeft < timeLeftWarning && !hasPlayedTimeRunningOut) {
					hasPlayedTimeRunningOut = true;
					MKAudioManager.Play(timeRunningOutSound);
				}
				if (timeLeft <= 0) {
					OnTimeUp();
				}
			}
		}

		protected void SetScore(int newScore) {
			if (gameHUD != null) {
				gameHUD.SetScore(newScore);
			}
		}

		protected void SetFill(float fill) {
			if (gameHUD != null) {
				gameHUD.SetTimeLeft(fill);
			}
		}

		public void SetIsPulsing(bool pulse) {
			if (gameHUD)
				gameHUD.SetIsPulsing(pulse);
		}

		public bool IsPulsing() {
			if (gameHUD)
				return gameHUD.IsPulsing();
			return false;
		}

		protected virtual void PlayBackgroundMusic(float fadeTime = .2f) {
			MKAudioManager.PlayMusic(backgroundMusic, fadeTime, 1f);
		}

		protected void CheckForHardwareBackPressed() {

			// The Android back button arrives as Escape. It is ignored during an unfinished
			// tutorial except in the stationery shop, in Scenes.None, and while any
			// UI_Close_On_Android_Back object exists; otherwise it toggles pause.
			if(Input.GetKeyDown(KeyCode.Escape)){
				if(!IsInTutorial() || completedTutorialThisGame || game == Scenes.StationeryShop){
					Debug.Log("Back pressed on " + game.ToString());

					if(game == Scenes.None){
						return;
					}

					// Don't treat this event on the game as a pause.
					if (FindObjectOfType<UI_Close_On_Android_Back>() != null) {
						Debug.Log("Dialog is open, don't press back");
						return;
					}

					if (Singleton<MasterController>.Instance.GamePaused) {
						SimulateResumeButtonPressed();
					} else {
						SimulatePauseButtonPress();
					}
				}
			}
		}

		/// <summary>
		/// The stationery shop handles back itself. Other scenes click the pause button found by
		/// its GameObject name, and only while it is active, so renaming that object breaks the
		/// path.
		/// </summary>
		protected void SimulatePauseButtonPress() {
			if(game == Scenes.StationeryShop){
				(this as StationeryShopController).OnBackPressed();
				return;
			}

			GameObject obj = GameObject.Find("UI_InGame_PauseButton");
			if (obj != null && obj.activeInHierarchy) {
				UI_Navigation_Button buttonScript = obj.GetComponent<UI_Navigation_Button>();
				if (buttonScript != null) {
					buttonScript.OnPointerClick(true);
				}
			}
		}

		protected void SimulateResumeButtonPressed() {

			// Resumes by clicking the pause panel's play button, looked up by name in the same
			// way.
			GameObject obj = GameObject.Find("UI_PauseGame_ButtonPlay");
			if (obj != null && obj.activeInHierarchy) {
				UI_Navigation_Button buttonScript = obj.GetComponent<UI_Navigation_Button>();
				if (buttonScript != null) {
					buttonScript.OnPointerClick(true);
				}
			}
		}

		/// <summary>
		/// Going to the background pauses through the same button path; nothing here resumes on
		/// return.
		/// </summary>
		protected virtual void OnApplicationPause(bool pause) {
			if (pause) {
				SimulatePauseButtonPress();
			}
		}

		protected bool IsInTutorial() {
			return inTutorial;
		}

		protected IEnumerator ChangeCharacterIn(float time) {
			yield return new WaitForSeconds(time);
			ShopkinRendererController.Instance.SetCharacter(inGameCharacter);
		}

		public int GetCoinsToSpawn() {
			return GetCoinsToSpawnList(gameSettings.CoinChances, gameSettings.CoinSpawnCount);
		}

		/// <summary>
		/// Expects chances and values as parallel arrays. With chances [50, 30, 20] and values [1,
		/// 2, 3], a seed of 65 misses [0, 50) and falls in [50, 80), returning 2.
		/// </summary>
		public static int GetCoinsToSpawnList(float[] chances, int[] values) {
			float start = 0;
			float totalChance = 0;

			foreach (float value in chances) {
				totalChance += value;
			}

			// Unity's float Random.Range can return totalChance itself; that seed matches no
			// bucket and falls through to the last value.
			float seed = Random.Range(0, totalChance);

			for (int i = 0; i < values.Length; i++) {
				if (seed >= start && seed < chances[i] + start) {
					return values[i];
				}
				start += chances[i];
			}
			return values[values.Length - 1];
		}

		public void IncreaseCoins(int numCoins, string blindBag = "") {
			MKAudioManager.Play(coinCollectSound);
			// The previous progress is recorded before the total changes.
			PlayerController.Instance.SetPreviousProgress();
			PlayerController.Instance.IncreaseTotalCoins(numCoins); 
			Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().ShowBlindBagInGame(blindBag, true);
		}

		private class ChanceNode {
			public float start = 0;
			public float chance = 0.5f;
			public float end = 1;
			public int value = 1;
		}

		public virtual float OnGameRestart(){
			return 0;
		}

		public ShopkinRendererController.RendererCharacter GetEndGameCharacter(){
			return endGameCharacter;
		}
	}
}
