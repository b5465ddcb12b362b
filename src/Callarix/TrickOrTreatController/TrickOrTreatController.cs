/*
 * Runs the timed door-tapping round. Once StartGame sets playing, Update alternates an open phase
 * of turnTime seconds with a gap of timeUntilNextTurn seconds, and tells the grid to open or close
 * its doors at each switch. Cells report taps to TargetClicked, which scores good and bad
 * characters, plays effects and sound, adds quest progress, sometimes releases a gift coin, and
 * pushes the score to the base class. The two flag arrays are shared with the cells, which claim
 * characters from them so that no character repeats within a turn.
 */
using System;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Linq;
using UnityEngine.UI;

namespace Callarix.TrickOrTreatController
{
	public class TrickOrTreatController : GameController
	{
		MasterController master;

		[SerializeField]
		[Header ("TrickOrTreatStuff")]
		TrickOrTreatGrid grid;
		float levelTimer = 0;
		[SerializeField]
		float levelTimeTotal = 30;
		float startTimer;
		float startCountdown = 3;
		bool start;
		bool playing;

		float turnTimer;
		[SerializeField]
		float turnTime = 2.5f;

		public float timeToClick;
		public bool clickable;

		bool waitForNextTurn;
		[SerializeField]
		float timeUntilNextTurn = 1.0f;
		float nextTurnTimer;


		[SerializeField]
		int Score =0;

		int scoreUp = 10;
		int scoreDown = -5;
		public bool[] goodCallarixIndex;
		public bool[] badCallarixIndex;

		/// <summary>
		/// Resolves through the GameController singleton; the as cast yields null when that
		/// instance is a different controller type.
		/// </summary>
		public static TrickOrTreatController Instance
		{
			get
			{
				return Singleton<GameController>.Instance as TrickOrTreatController;
			}
		}

		GameObject currentCoin;
		public GameObject CurrentCoin {
			get {
				return currentCoin;
			}
			set {
				currentCoin = value;
			}
		}

		[SerializeField]
		GameObject particleIncorrect;
		[SerializeField]
		GameObject particleCorrect;

		[SerializeField]
		GameObject scorePopup;

		public float LevelTime {
			get {
				return levelTimeTotal;
			}
		}

		[SerializeField]
		AudioClip correctDoorSound;
		[SerializeField]
		AudioClip wrongDoorSound;

		[SerializeField]
		GameObject giftCoin;
		[SerializeField]
		Transform spawnPoint;
		[SerializeField]
		Transform coinSpawnPoint;

		public ParticleSystem coinParticles;
		bool hasMissed;

		void Awake()
		{
			// There are seven availability flags per character kind. NextTurn sets them all back
			// to true, and each cell's pick clears the flags it draws.
			goodCallarixIndex = new bool[]{ true, true, true, true, true, true, true };
			badCallarixIndex = new bool[]{ true, true, true, true, true, true, true };
		}

		void Reset()
		{
			// Puts each timer back to its full configured length and clears the phase flags and
			// the score.
			startTimer = startCountdown;
			levelTimer = levelTimeTotal;
			turnTimer = turnTime;
			nextTurnTimer = timeUntilNextTurn;
			start = false;
			playing = false;
			waitForNextTurn = false;
			Score = 0;
		}

		void OnDestroy() {
		}

		protected override void Update()
		{
			base.Update();
			if (playing)
			{
				// While turnTimer stays negative, EndTurn runs on every frame of the gap, but the
				// grid only acts on cells that are still open. With the defaults, doors stay open
				// 2.5 s and the gap lasts about 1 s before NextTurn.
				if (turnTimer >= 0)
				{
					turnTimer -= Time.deltaTime;
				}
				else
				{
					EndTurn();
				}
				if (waitForNextTurn && nextTurnTimer >= 0)
				{
					nextTurnTimer -= Time.deltaTime;
				}
				else if (waitForNextTurn)
				{
					NextTurn();
				}
			}

			UpdateTimeLeft();
		}

		protected override IEnumerator Countdown()
		{
			return base.Countdown();
		}

		protected override void InitGame()
		{

			// Register runs before the base initialisation; Reset then restores the local timers,
			// flags and score.
			Register();
			base.InitGame();
			Reset();
		}

		protected override void StartGame()
		{
			base.StartGame();
			hasMissed = false;
			playing = true;
			// The first turn opens at once; later turns are started from Update.
			NextTurn();
		}

		void NextTurn()
		{

			// Clearing the flags first lets the cells' picks in grid.NextTurn draw from every
			// character again.
			for(int i = 0; i < goodCallarixIndex.Length; i ++) {
				goodCallarixIndex [i] = true;
			}

			for(int i = 0; i < badCallarixIndex.Length; i ++) {
				badCallarixIndex [i] = true;
			}

			turnTimer = turnTime;
			nextTurnTimer = timeUntilNextTurn;
			waitForNextTurn = false;
			grid.NextTurn();
		}


		void EndTurn()
		{
			waitForNextTurn = true;
			grid.EndTurn();


		}

		protected override void OnTimeUp() {
			playing = false;
			// The no-miss quest is credited only when no bad character was tapped since StartGame.
			if (!hasMissed) {
				Singleton<QuestController>.Instance.AddProgress(ObjectiveType.TrickOrTreat_NoMiss, Scenes.TrickOrTreat, 1);
			}
			// Any doors still open are closed before the base class handles time up.
			EndTurn();
			base.OnTimeUp();
		}

		public void TargetClicked(TrickOrTreatGridCell cell)
		{

			cell.isTapped = true;

			// A good tap adds scoreUp (10) and quest progress. A bad tap subtracts 5 and resets
			// the no-miss progress. Cells of any other type are only marked tapped and republish
			// the score.
			if (cell.CellType == GridCellType.Good ) {

				Singleton<QuestController>.Instance.AddProgress(ObjectiveType.TrickOrTreat_ScoreWithoutMissing, Scenes.TrickOrTreat, 10);
				Singleton<QuestController>.Instance.AddProgress(ObjectiveType.TrickOrTreat_TapCostumedCallarix, Scenes.TrickOrTreat, 1);

				GameObject particle = Instantiate(particleCorrect, cell.particleSpawn.transform);
				TorvaRa.MKAudioManager.Play (correctDoorSound);
				animateSuccess (cell);
				Score += scoreUp;
				GameObject popup = Instantiate (scorePopup, cell.particleSpawn.transform);
				popup.GetComponent<TrickOrTreatScorePopup> ().UpdateScore ("+" + scoreUp.ToString (), true);

				// A coin needs the base class's CoinSpawnAllowed and a roll below coinSpawnChance.
				// canSpawnCoins is then held false for two seconds by AllowCoinSpawn, and
				// coinsSpawned counts the coin.
				if (CoinSpawnAllowed && UnityEngine.Random.Range(0, 100) < coinSpawnChance)
				{
					giftCoin.transform.parent.gameObject.SetActive(true);
					StartCoroutine(giftCoin.GetComponent<TrickOrTreatCoin>().CoinAction());
					canSpawnCoins = false;
					StartCoroutine(AllowCoinSpawn());
					coinsSpawned++;
				}
			}
			else if (cell.CellType == GridCellType.Bad) {
				Singleton<QuestController>.Instance.ResetProgress(ObjectiveType.TrickOrTreat_ScoreWithoutMissing);
				Singleton<TrophyController>.Instance.ResetProgress(ObjectiveType.TrickOrTreat_ScoreWithoutMissing);
				hasMissed = true;
				GameObject particle = Instantiate(particleIncorrect, cell.particleSpawn.transform);
				TorvaRa.MKAudioManager.Play (wrongDoorSound);
				animateFail (cell);
				Score += scoreDown;
				GameObject popup = Instantiate (scorePopup, cell.particleSpawn.transform);
				popup.GetComponent<TrickOrTreatScorePopup> ().UpdateScore ("" + scoreDown.ToString (), false);
				// The score never drops below zero: 3 minus 5 gives -2, which is stored as 0.
				Score = Mathf.Max (Score, 0);
			}
			// The local Score and the base score field are made equal before SetScore.
			score = Score; 
			SetScore(Score);
		}
		void animateSuccess(TrickOrTreatGridCell cell) {

			// The tag of the character shown picks which animators play. Each tag maps to fixed
			// indices in the cell's good animator array, the same mapping the cell uses for its
			// scare animation.
			switch (cell.GoodCallarix [cell.GoodRand].tag) {
			case "Apple":
				cell.GoodCharAnimator [0].SetTrigger ("Success");
				cell.GoodCharAnimator [6].SetTrigger ("Success");
				break;

			case "Flat":
				cell.GoodCharAnimator [1].SetTrigger ("Success");
				cell.GoodCharAnimator [5].SetTrigger ("Success");
				break;
			case "DumMeeMee":
				cell.GoodCharAnimator [2].SetTrigger ("Success");
				break;
			case "Lippy":
				cell.GoodCharAnimator [3].SetTrigger ("Success");
				break;
			case "Pumpkin":
				cell.GoodCharAnimator [4].SetTrigger ("Success");
				break;

			}


		}

		void animateFail(TrickOrTreatGridCell cell) {

			// Only the Flat and Apple tags have fail animations; other tags play nothing.
			switch (cell.BadCallarix [cell.BadRand].tag) {
			case "Flat":
				cell.BadCharAnimator [0].SetTrigger ("Fail");
				cell.BadCharAnimator [2].SetTrigger ("Fail");
				break;
			case "Apple":
				cell.BadCharAnimator [1].SetTrigger ("Fail");
				cell.BadCharAnimator [1].SetTrigger ("Fail");
				cell.BadCharAnimator [3].SetTrigger ("Fail");
				cell.BadCharAnimator [4].SetTrigger ("Fail");
				cell.BadCharAnimator [5].SetTrigger ("Fail");
				cell.BadCharAnimator [6].SetTrigger ("Fail");
				break;
			}
		}

		IEnumerator AllowCoinSpawn()
		{
			yield return new WaitForSeconds(2);
			canSpawnCoins = true;
		}
	}
}
