using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using TorvaRa;

namespace Callarix.ItemHunt
{
	/// <summary>
	/// Item Hunt rules. Collecting gives +2, a bump gives -1 with a floor of 0, and a bump resets
	/// the streak.
	/// </summary>
	public class ItemHuntController : GameController
	{
		[SerializeField] private ItemHuntCharacter[] characters;	// All characters
		[SerializeField] private ItemHuntCamera followCamera;		// Camera to follow character
		[SerializeField] private Camera gameCamera;					// Camera that sees the game
		[SerializeField] private ItemHuntCoin coinItemHuntPrefab;
		public int arenaSize = 30;									// Max width/length

		[SerializeField, Header("Collect")] private Transform onCollectItemEffect;	// Flashy effect when player collects
		[SerializeField] private AudioClip collectItemSFX;							// SFX for collecting gift
		[SerializeField] private AudioClip[] collectItemCallaRixFX;					// Obralio SFX to play when player collects a gift

		[SerializeField, Header("Bumped")] private Transform onPlayerBumpedEffect;	// Particle effect for bumps
		[SerializeField] private AudioClip playerBumpedSFX;							// SFX for bump

		public static ItemHuntController Instance			// Reference to singleton instance
		{
			// Returns null when the active GameController is a different subclass.
			get { return Singleton<GameController>.Instance as ItemHuntController; }
		}

		private bool hasPickedCharacter;					// True if player has picked a character; waits for them to do so
		private int streak;									// Count without bumping
		private int bestStreak;								// Best count without bumping
		private Transform player;							// Player's transform

		public void PickCharacter(int index)
		{
			// Set player character
			for (int i = 0; i < characters.Length; i++)
			{
				characters[i].isPlayer = i == index;
				if (characters[i].isPlayer)
				{
					followCamera.SetTarget(characters[i]);
					player = characters[i].transform;
				}
			}

			hasPickedCharacter = true;
			StartCoroutine(Countdown());
		}

		/// <summary>
		/// The game doesn't start until a character has been picked.
		/// </summary>
		protected override void StartGame()
		{
			if (!hasPickedCharacter)
				return;
			
			bestStreak = 0;
			streak = 0;

			base.StartGame();
		}

		public void OnItemCollected()
		{
			// Score another point
			score += 2;
			// Quest progress is 1 per gift, no matter which character collected it.
			QuestController.Instance.AddProgress(ObjectiveType.ItemHunt_Gift, Scenes.ItemHunt, 1);
			streak++;
			SetScore(score);

			// Effect
			CreateEffectInUI(onCollectItemEffect, player.position);

			// SFX
			MKAudioManager.Play(collectItemSFX, false, 0.8f);
			if(Random.Range(0, 2) == 0)
			{
				// Plays on roughly half of collections. An empty clip array would throw here.
				MKAudioManager.Play(collectItemCallaRixFX[Random.Range(0, collectItemCallaRixFX.Length)]);
			}
			if (CoinSpawnAllowed && Random.Range(0, 100) < coinSpawnChance)
			{
				SpawnCoin(player.position);
			}
		}

		/// <summary>
		/// Reuses a single coin object. Coin spawning is blocked for 2 seconds after each spawn.
		/// </summary>
		private void SpawnCoin(Vector3 pos)
		{
			coinItemHuntPrefab.gameObject.SetActive(true);
			coinItemHuntPrefab.transform.position = pos;
			coinsSpawned++;
			canSpawnCoins = false;
			StartCoroutine(AllowCoinSpawn());
		}

		private IEnumerator AllowCoinSpawn()
		{
			yield return new WaitForSeconds(2f);
			canSpawnCoins = true;
		}

		public void OnPlayerBumped()
		{
			// Save best streak
			if (streak > bestStreak)
				bestStreak = streak;
			streak = 0;

			// Score less
			score -= 1;
			if (score < 0)
				score = 0;
			SetScore(score);

			// Effect
			CreateEffectInUI(onPlayerBumpedEffect, player.position);

			// SFX
			MKAudioManager.Play(playerBumpedSFX, false, 0.8f);
		}

		protected override void Update()
		{
			UpdateTimeLeft();

			// Do other game update stuff
			base.Update();
		}

		/// <summary>
		/// The final streak is folded in here, because a round that ends without a bump never
		/// updates bestStreak.
		/// </summary>
		protected override void OnGameOver()
		{
			base.OnGameOver();

			// Save best streak
			if (streak > bestStreak)
				bestStreak = streak;

			// Quest Progress
			QuestController.Instance.AddProgress(ObjectiveType.ItemHunt_GiftNoBumping, Scenes.ItemHunt, bestStreak);
		}

		protected void CreateEffectInUI(Transform effectPrefab, Vector3 worldPos)
		{
			Transform effectGO = Instantiate<Transform>(effectPrefab);

			// World to Screen space for 2D UI conversion
			UI_InGameEffects.Instance.AddChild(effectGO, gameCamera.WorldToScreenPoint(worldPos));

			// Apply thumps effect
			Hashtable args = new Hashtable();
			// Floats the effect 210 UI units up over 1 s. Ignoring timescale keeps it moving while
			// the game is paused.
			args.Add("position", effectGO.localPosition + new Vector3(0, 210, 0));
			args.Add("islocal", true);
			args.Add("time", 1);
			args.Add("ignoretimescale", true);
			args.Add("easetype", iTween.EaseType.easeOutExpo);
			iTween.MoveTo(effectGO.gameObject, args);
			var img = effectGO.GetComponent<UnityEngine.UI.Image>();
			if(img != null) {
				img.CrossFadeAlpha(0,1,true);
			}
			StartCoroutine(DestroyEffect(effectGO.gameObject));
		}

		private IEnumerator DestroyEffect(GameObject effect)
		{
			// Waits slightly longer than the 1 s tween and fade so the effect finishes before it
			// is destroyed.
			yield return new WaitForSeconds(1.1f);

			Destroy(effect);
		}
	}
}
