/*
 * Runs the pancake-stacking round. Once StartGame sets the lives, Update counts down a random
 * timer, drops basic or special pancakes above the camera, and eases the camera toward a height
 * derived from the stack size. Falling pancakes report back through AddPancakeToStack, which
 * scores, feeds quests, may place a coin, hides pancakes below the despawn line and speeds up
 * spawning, or through OnPancakeMissed, which removes lives. The third miss starts
 * GameOverRoutine, which takes the stack apart from the top before calling OnGameOver.
 * pancakeStack, maxStackHeight and bottomPancakeIndex are shared with the position helpers used by
 * the plate, colliders and effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

namespace Callarix.PamCake
{
	public class PamCakeController : GameController
	{
		/// <summary>
		/// The as-cast yields null when the registered GameController is not this subclass.
		/// </summary>
		public static PamCakeController Instance { get { return Singleton<GameController>.Instance as PamCakeController; } }
		public int PancakeStackCount { get { return pancakeStack.Count; } }
		/// <summary>
		/// livesLeft starts at 0, so the game counts as not running until StartGame sets it and
		/// again after the last miss.
		/// </summary>
		public bool GameRunning { get { return livesLeft > 0; } }

		[SerializeField] private Transform gameCamera;
		[SerializeField] private PancakePlate pancakePlate;
		[SerializeField] private FallingPancake[] fallingPancakePrefabsBasic;
		[SerializeField] private FallingPancake[] fallingPancakePrefabsSpecial;
		[SerializeField] private GameObject missParticlePrefab;
		[SerializeField] private SyrupSplash syrupSplasher;

		[SerializeField] private float spawnHeight;
		[SerializeField] private float despawnHeight;
		[SerializeField] private float minSpawnX;
		[SerializeField] private float maxSpawnX;

		[Header("Balancing")]
		[SerializeField] private float startFallSpeed;
		[SerializeField] private float maxFallSpeed;
		private float currentFallSpeed;

		[SerializeField] private Vector2 spawnRateStart;
		[SerializeField] private Vector2 spawnRateMax;
		private Vector2 currentSpawnRate;
		[SerializeField] private int maxSpawnAtNPancakes;

		[SerializeField] private int startMaxStackHeight;
		private int maxStackHeight;

		/// <summary>
		/// Each entry that equals the stack count right after a catch raises maxStackHeight by one,
		/// and a duplicate entry raises it twice.
		/// </summary>
		[SerializeField] private int[] increaseHeightThresholds;

		[SerializeField] private float pancakeThickness;

		[Header("Coin")]
		[SerializeField] protected float minTimeBetweenCoinSpawns;
		[SerializeField] private GameObject collectVFXPrefab;

		// Control
        private int pancakeSpawnCount;
		private float timeTillNextSpawn;
		private int livesLeft;
		private float cameraStartY;
		private List<FallingPancake> pancakeStack = new List<FallingPancake>();
		private int bottomPancakeIndex;

		private bool isGameOver;
		private bool missedPancake;

		[Header("Audio")]
		[SerializeField] protected AudioClip onCatchSound;
		[SerializeField] protected AudioClip[] onCatchSplatSound;
		[SerializeField] protected AudioClip onSpecialCatchSound;
		[SerializeField] protected AudioClip onMissSound;

        protected override void InitGame()
        {
            base.InitGame();
            
            maxStackHeight = startMaxStackHeight;
            currentFallSpeed = startFallSpeed;
            currentSpawnRate = spawnRateStart;

            SetScore(0);
			PamCakeUI.Instance.Hide();
        }
        protected override void FinishedTutorial()
        {
            base.FinishedTutorial();
        }

        protected override void StartGame()
        {
			base.StartGame();
            cameraStartY = gameCamera.transform.position.y;
            livesLeft = 3;
			PamCakeUI.Instance.SetLives(livesLeft);
			PamCakeUI.Instance.Appear();
			// A zero timer makes the first pancake spawn on the first running frame.
			timeTillNextSpawn = 0;
			missedPancake = false;
		}

        protected override void Update()
		{
			if (!GameRunning)
			{
				// After game over the camera follows ten times faster than in play, dropping back
				// as the routine shrinks the stack.
				if (isGameOver)
					gameCamera.position = Vector3.Lerp(gameCamera.position, new Vector3(gameCamera.position.x, GetHeightForCamera(), gameCamera.position.z), 5f * Time.deltaTime);
				return;
			}
            
			base.Update();

			timeTillNextSpawn -= Time.deltaTime;
			if (timeTillNextSpawn <= 0)
			{
				SpawnPancake();
				// The x component is the shortest wait and y the longest; both move toward
				// spawnRateMax as the stack grows.
				timeTillNextSpawn = UnityEngine.Random.Range(currentSpawnRate.x, currentSpawnRate.y);
			}

			gameCamera.position = Vector3.Lerp(gameCamera.position, new Vector3(gameCamera.position.x, GetHeightForCamera(), gameCamera.position.z), 0.5f * Time.deltaTime);

		}

		private void SpawnPancake()
		{
			// Range(0, 10) yields 0 to 9, so about 80% of spawns are basic and 20% special.
			if (UnityEngine.Random.Range(0, 10) < 8)
			{
				// The spawn height is offset by the camera height so new pancakes keep appearing
				// above the view as the stack rises.
				var pancake = Instantiate(fallingPancakePrefabsBasic[UnityEngine.Random.Range(0, fallingPancakePrefabsBasic.Length)], new Vector3(UnityEngine.Random.Range(minSpawnX, maxSpawnX), spawnHeight + GetHeightForCamera(), 0), Quaternion.identity);
	            pancake.name = "Pancake " + pancakeSpawnCount++;
	            pancake.fallSpeed = currentFallSpeed;
			}
			else
			{
				var pancake = Instantiate(fallingPancakePrefabsSpecial[UnityEngine.Random.Range(0, fallingPancakePrefabsSpecial.Length)], new Vector3(UnityEngine.Random.Range(minSpawnX, maxSpawnX), spawnHeight + GetHeightForCamera(), 0), Quaternion.identity);
				pancake.name = "Pancake " + pancakeSpawnCount++;
				pancake.fallSpeed = currentFallSpeed;
			}
		}

		public void OnPancakeMissed(FallingPancake pancake)
		{
			missedPancake = true;
			// Once no lives remain, further misses only set the flag and change nothing else.
			if (livesLeft <= 0)
				return;

			GameObject.Instantiate(missParticlePrefab, pancake.transform.position + new Vector3(0, 1f), Quaternion.Euler(-90, 0, 0));
			TorvaRa.MKAudioManager.Play(onMissSound);

			livesLeft--;
			PamCakeUI.Instance.SetLives(livesLeft);
			if (livesLeft <= 0)
			{
				// Pancakes still falling are removed so none can land while the stack is being
				// taken apart.
				var otherPancakes = GameObject.FindObjectsOfType<FallingPancake>();
				foreach (var o in otherPancakes)
				{
					if (o.Falling)
						o.Disappear();
				}

				StartCoroutine(GameOverRoutine());
			}
		}

		protected IEnumerator GameOverRoutine()
		{
            this.gameRunning = false;

			isGameOver = true;
			pancakePlate.MovetoCenter();
			// Pancakes hidden below the despawn line are shown again so each one visibly
			// disappears.
			foreach (var p in pancakeStack)
				p.gameObject.SetActive(true);
			
            // Removes the top pancake every 0.025 real seconds, unaffected by time scale, so a
            // stack of 40 takes about one second.
            while (pancakeStack.Count > 0)
			{
				pancakeStack[pancakeStack.Count - 1].Disappear();
				pancakeStack.RemoveAt(pancakeStack.Count - 1);

				syrupSplasher.Splash(true, 15);
				syrupSplasher.Splash(false, 15);

				// Lowers maxStackHeight for thresholds equal to the shrinking count, so the camera
				// height falls back as pancakes are removed.
				foreach (var i in increaseHeightThresholds)
				{
					if (i == PancakeStackCount)
						maxStackHeight--;
				}
                yield return new WaitForSecondsRealtime(0.025f);
			}
            
			OnGameOver();
		}

        protected override void OnGameOver()
        {
            base.OnGameOver();
        }

        /// <summary>
        /// Returns the new pancake's index in the stack.
        /// </summary>
        public int AddPancakeToStack(FallingPancake pancake)
		{
			// Track some stat
            if (pancake.Special)
			{
				// The in-a-row objective only advances while no pancake has been missed this
				// round; a special catch counts as 3.
				if (!missedPancake)
				{
					Singleton<QuestController>.Instance.AddProgress(ObjectiveType.PamCake_ScoreInARow, Scenes.PamCake, 3);
					Singleton<QuestController>.Instance.AddProgress(ObjectiveType.PamCake_SpecialPancakesWithoutMissing, Scenes.PamCake, 1);
				}

                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.PamCake_SpecialPancake, Scenes.PamCake, 1);
				TorvaRa.MKAudioManager.Play(onSpecialCatchSound);
				score += 3;
			}
			else
			{
				if (!missedPancake)
					Singleton<QuestController>.Instance.AddProgress(ObjectiveType.PamCake_ScoreInARow, Scenes.PamCake);
				Singleton<QuestController>.Instance.AddProgress(ObjectiveType.PamCake_Pancake, Scenes.PamCake);
				TorvaRa.MKAudioManager.Play(onCatchSound);
				score++;
			}
			TorvaRa.MKAudioManager.Play(onCatchSplatSound[UnityEngine.Random.Range(0, onCatchSplatSound.Length)]);

			pancakeStack.Add(pancake);
			foreach (var i in increaseHeightThresholds)
			{
				if (i == PancakeStackCount)
					maxStackHeight++;
			}

			// Starts at the top index and ends on the lowest pancake still at or above the despawn
			// line, hiding those below it. With 12 pancakes and the lowest four below the line,
			// they are hidden and the index becomes 4.
			bottomPancakeIndex = PancakeStackCount - 1;
			for (var i = 0; i < pancakeStack.Count; i++)
			{
				var pancakePos = pancakeStack[i].transform.position;
				if (pancakePos.y < GetDespawnHeight())
				{
					pancakeStack[i].gameObject.SetActive(false);
				}
				else if (i < bottomPancakeIndex)
				{
					bottomPancakeIndex = i;
				}
			}

			// Range(0, 100) yields 0 to 99, so the chance is read as a percentage.
			if (UnityEngine.Random.Range(0, 100) < coinSpawnChance && CoinSpawnAllowed)
			{
				SpawnCoin(GetPositionForPancake(PancakeStackCount - 1));
			}
            
            SetScore(score);

			// With startMaxStackHeight 5 and maxSpawnAtNPancakes 25, a stack of 15 gives (15 - 5)
			// / 20 = 0.5, halfway between start and max rates; the clamp keeps smaller stacks at
			// the start values.
			float speedT = Mathf.Clamp01((float)(PancakeStackCount - startMaxStackHeight) / (float)(maxSpawnAtNPancakes - startMaxStackHeight));
			currentSpawnRate = Vector2.Lerp(spawnRateStart, spawnRateMax, speedT);
			currentFallSpeed = Mathf.Lerp(startFallSpeed, maxFallSpeed, speedT);

			return PancakeStackCount - 1;
		}

		private void SpawnCoin(Vector3 pos)
		{
			coinPrefab.transform.position = pos + new Vector3(0, 0, 1.6f);
			collectVFXPrefab.transform.position = coinPrefab.transform.position;
			collectVFXPrefab.SetActive(true);
			coinPrefab.SetActive(true);
			coinsSpawned++;
			// Coin spawning stays off until AllowCoinSpawn has waited minTimeBetweenCoinSpawns.
			canSpawnCoins = false;

			StartCoroutine(AllowCoinSpawn());
		}

		private IEnumerator AllowCoinSpawn()
		{
			yield return new WaitForSeconds(minTimeBetweenCoinSpawns);
			canSpawnCoins = true;
		}

		public float GetTweenSpeedForPancake(int pancakeIndex, bool debug = false)
		{
			float normalSpeed = 60;
			float speed = 5;

			var maxHeight = maxStackHeight + 5;

			// When the stack is too high, count the lowest pancakes as the max height for the speed
			var adjustedIndex = pancakeIndex - Mathf.Max(PancakeStackCount - maxHeight, 0);

			var indexOnMaxStack = maxHeight - adjustedIndex;

			float t = (float)indexOnMaxStack / maxHeight;
			if (debug)
				Debug.Log("Index " + pancakeIndex + ">" + (indexOnMaxStack) + " : " + t + "% Speed: " + Mathf.Lerp(normalSpeed, speed, t));
			
			return Mathf.Lerp(speed, normalSpeed, t);
		}
		public Vector3 GetPositionForPancake(int pancakeIndex)
		{
			// Index 0 sits one thickness above the plate and each higher index one more.
			return pancakePlate.transform.position + new Vector3(0, pancakeThickness * (pancakeIndex + 1));
		}

        public Vector3 GetBottomPancakePosition()
        {
            return GetPancakePosition(bottomPancakeIndex);
        }
        public Vector3 GetTopPancakePosition()
        {
            return GetPancakePosition(PancakeStackCount - 1);
        }
        public Vector3 GetPancakePosition(int pancakeIndex)
        {
            // A negative index or an empty stack falls back to the plate, and an index past the
            // top is clamped to the top pancake.
            if (pancakeIndex < 0 || PancakeStackCount == 0)
                return pancakePlate.transform.position;
            if (pancakeIndex > PancakeStackCount - 1)
                pancakeIndex = PancakeStackCount - 1;
            return pancakeStack[pancakeIndex].transform.position;
        }

		public float GetHeightForCamera()
		{
			// The camera stays put until the stack reaches maxStackHeight, then rises one
			// thickness per extra pancake: with max 8, 11 pancakes and thickness 0.3 it sits 0.9
			// higher.
			if (PancakeStackCount < maxStackHeight)
				return cameraStartY;
			else
				return cameraStartY + (PancakeStackCount - maxStackHeight) * pancakeThickness;
		}

		public float GetDespawnHeight()
		{
			return GetHeightForCamera() - despawnHeight;
		}
	}
}
