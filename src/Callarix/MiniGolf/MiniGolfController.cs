/*
 * Runs a mini-golf round of consecutive holes. StartNewLevel draws an unplayed level at random,
 * first from the easy pool, then medium, then hard, until each difficulty's total is used up, and
 * then calls StopGame. Sinking the ball adds scorePerHole and moves on. NextLevelIE shows a
 * transition, swaps the active level, pans the camera pivot and resizes every camera before
 * SpawnBall places a new ball. HitBall counts strokes, and OnBallStopped ends the round after a
 * fail sound once the level's stroke limit is reached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TorvaRa;
using UnityEngine;

namespace Callarix.MiniGolf
{
    public class MiniGolfController : GameController
    {

        #region Fields - inspector

        [SerializeField]
        [Header("Mini Golf")]
        GameObject golfBallPrefab;
        [SerializeField]
        int scorePerHole = 5;
        [SerializeField]
        private FollowObject canvasFollow;

        [SerializeField]
		int easyLevelsTotal = 2;
		[SerializeField]
		int mediumLevelsTotal = 2;
		[SerializeField]
		int hardLevelsTotal = 2;
		/// <summary>
		/// Levels of each difficulty started this round, compared with the *Total fields to pick
		/// the pool StartNewLevel draws from.
		/// </summary>
		int easyLevelsCount;
		int mediumLevelsCount;
		int hardLevelsCount;

		/// <summary>
		/// Parent of the main camera; moving it carries all cameras under it.
		/// </summary>
		Transform cameraPivotTransform;
		Camera[] cameras;
		/// <summary>
		/// Levels already used this round. StartNewLevel redraws until it gets one not in this
		/// list, so each pool needs at least as many distinct levels as its total.
		/// </summary>
		List<Level> playedLevels = new List<Level>();

		[SerializeField]
		Level[] levels;
		/// <summary>
		/// Indexes into levels. SunkBall copies currentLevel into previousLevel so NextLevelIE can
		/// hide the finished hole.
		/// </summary>
		int currentLevel, previousLevel;
		/// <summary>
		/// Strokes on the current hole, reset when the next level becomes active.
		/// </summary>
		int hitCount = 0;

		[SerializeField]
		private AudioClip failSound;

		#endregion

		#region Instance

		public static MiniGolfController Instance
        {
            get { return Singleton<GameController>.Instance as MiniGolfController; }
        }

        #endregion

        #region Properties

        public GolfBall GolfBall { set; get; }

        #endregion
        #region Events - initialization

        protected override void InitGame()
        {
            base.InitGame();
			// Camera.main must have a parent. The pivot and every camera under it are cached for
			// level changes.
			cameraPivotTransform = Camera.main.transform.parent;
			cameras = cameraPivotTransform.GetComponentsInChildren<Camera>();
			foreach (Level level in levels)
				level.gameObject.SetActive(false);
			StartNewLevel();
		}

        protected override void StartGame()
        {
            base.StartGame();
        }

		public Action OnBallSpawned;

		#endregion
		#region Events - update

		protected override void Update()
		{
			base.Update();
			if (!IsGameRunning)
				return;
		}

		public override void StopGame()
        {
            base.StopGame();
            Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.MiniGolf_ScorePointsSingle, score);
            Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.MiniGolf_ScorePointsCumulative, score);

            // Each sunk hole adds scorePerHole, so this credits finishing every hole of the
            // course.
            if (score == scorePerHole * (easyLevelsTotal + mediumLevelsTotal + hardLevelsTotal))
                Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.MiniGolf_FinishedHoles, 1);

            OnGameOver();
        }

		#endregion
		#region Methods - public

		/// <summary>
		/// Runs the base countdown as its own coroutine and returns after one frame, so the caller
		/// does not wait for the countdown to end.
		/// </summary>
		protected override IEnumerator Countdown()
		{
			StartCoroutine(base.Countdown());
			yield return 0;
		}

		#endregion
		#region Methods - private

		void StartNewLevel()
		{
			Level[] levelsGroup;

			if (easyLevelsCount < easyLevelsTotal)
			{
                levelsGroup = levels.Where(o => o.Difficulty == Difficulty.Easy).ToArray();
				Level selectedLevel = new Level();
				bool allUnique = false;
				while (!allUnique)
				{
					allUnique = true;
					selectedLevel = levelsGroup.RandomItem();
					// Example: with easy levels A and B and A already played, every draw of A
					// repeats the loop until B comes up.
					allUnique = !playedLevels.Contains(selectedLevel);
				}
				// Maps the chosen Level back to its index; if it appears more than once, the last
				// index wins.
				for (int index = 0; index < levels.Length; index++)
				{
					if (selectedLevel == levels[index])
						currentLevel = index;
				}
				easyLevelsCount++;
			}
			else if (mediumLevelsCount < mediumLevelsTotal)
			{
				levelsGroup = levels.Where(o => o.Difficulty == Difficulty.Medium).ToArray();
				Level selectedLevel = new Level();
				bool allUnique = false;
				while (!allUnique)
				{
					allUnique = true;
					selectedLevel = levelsGroup.RandomItem();
					allUnique = !playedLevels.Contains(selectedLevel);
				}
				for (int index = 0; index < levels.Length; index++)
				{
					if (selectedLevel == levels[index])
						currentLevel = index;
				}
				mediumLevelsCount++;
			}
			else if (hardLevelsCount < hardLevelsTotal)
			{
				levelsGroup = levels.Where(o => o.Difficulty == Difficulty.Hard).ToArray();
				Level selectedLevel = new Level();
				bool allUnique = false;
				while (!allUnique)
				{
					allUnique = true;
					selectedLevel = levelsGroup.RandomItem();
					allUnique = !playedLevels.Contains(selectedLevel);
				}
				for (int index = 0; index < levels.Length; index++)
				{
					if (selectedLevel == levels[index])
						currentLevel = index;
				}
				hardLevelsCount++;
			}
			else
			{
				StopGame();
				return;
			}
			
			playedLevels.Add(levels[currentLevel]);
			// Only the first level of the round is shown instantly; later ones go through the
			// transition in NextLevelIE.
			if (playedLevels.Count < 2)
			{
				levels[currentLevel].gameObject.SetActive(true);
				cameraPivotTransform.position = levels[currentLevel].CameraTransform.position;
				foreach (Camera cam in cameras)
					cam.orthographicSize = levels[currentLevel].CameraSize;
				SpawnBall();
			}
			else
			{
				StartCoroutine(NextLevelIE(2f));
			}
		}

		IEnumerator NextLevelIE(float seconds)
		{
			MiniGolfUI.Instance.ShowTransition();
			yield return new WaitForSeconds(seconds);
			hitCount = 0;
			levels[previousLevel].gameObject.SetActive(false);
			levels[currentLevel].gameObject.SetActive(true);
			// The ball spawns only when the 2-second pivot move completes, while the orthographic
			// size tweens over 1 second.
			cameraPivotTransform.DOMove(levels[currentLevel].CameraTransform.position, 2f).OnComplete(SpawnBall);
			foreach (Camera cam in cameras)
				cam.DOOrthoSize(levels[currentLevel].CameraSize, 1f);
		}

		void TurnOffTransitionPanel()
		{
			//hide the transition panel
			MiniGolfUI.Instance.HideTranstition();
		}

		private void SpawnBall()
		{
			TurnOffTransitionPanel();
			GameObject ball = Instantiate(golfBallPrefab, levels[currentLevel].StartTransform.position, Quaternion.identity);
			this.GolfBall = ball.GetComponent<GolfBall>();
			//parent canvas to golf ball
			canvasFollow.followObject = ball.transform.GetChild(0); //this is the canvas parent on golf ball
			MiniGolfUI.Instance.ShotsLeft = levels[currentLevel].HitCount;

			if (OnBallSpawned != null)
				OnBallSpawned();
		}

		#endregion
		#region Methods - public

		public void HitBall()
		{
			hitCount++;
			MiniGolfUI.Instance.HitBall();
		}

		/// <summary>
		/// previousLevel is recorded before StartNewLevel overwrites currentLevel, because
		/// NextLevelIE hides it.
		/// </summary>
		public void SunkBall()
		{
			previousLevel = currentLevel;
			score += scorePerHole;
			StartNewLevel();
		}

		public void OnBallStopped()
		{
			// Once strokes reach the level's HitCount, the round ends. gameRunning is cleared at
			// once, so IsGameRunning reads false during the 2-second delay before StopGame.
			if (hitCount >= levels[currentLevel].HitCount)
			{
				gameRunning = false;
				StartCoroutine(StopGameDelayed(2f));
			}
		}

		IEnumerator StopGameDelayed(float seconds)
		{
			MKAudioManager.Play(failSound);
			yield return new WaitForSeconds(seconds);
			StopGame();
		}

		public void CoinCollected()
		{
			this.IncreaseCoins(1, string.Empty);
            Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.MiniGolf_RevealCoins, 1);
		}

		#endregion
	}
}
