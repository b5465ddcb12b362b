/*
 * Runs a memory match game. Cards found in the scene are shuffled and given pair types two at a
 * time, taps arrive through SelectCard, and each second selection is compared by pair type. A
 * match scores 10, may spawn a bonus coin and reports quest progress, while a miss flips both
 * cards back after a delay. Matching every pair sets timeLeft to 0, which ends the round.
 */
using System.Collections;
using UnityEngine;

namespace Callarix {
	public class MemoryMatchController : GameController {
		private WildStyleCard[] cards;

		[Header("Wild Style")]
		[SerializeField] private Sprite[] cardFrontSprites;

		private WildStyleCard selectedCard1;
		private WildStyleCard selectedCard2;

		private int matchCount;

		[SerializeField] private AudioClip matchSound;
		[SerializeField] private AudioClip nonMatchSound;

		/// <summary>
		/// Returns null when the active game controller is not a memory match controller.
		/// </summary>
		public static MemoryMatchController Instance {
			get { return Singleton<GameController>.Instance as MemoryMatchController; }
		}

		#region Initialisation

		protected override void InitGame() {
			base.InitGame();
			cards = FindObjectsOfType<WildStyleCard>();
			cards.Shuffle();
			// Consecutive shuffled cards share a pair type: cards 0 and 1 get type 0, and cards 2
			// and 3 get type 1. Sprite i goes to card i, so cardFrontSprites needs at least as
			// many entries as there are cards, and sprites 2k and 2k+1 belong to the same pair.
			for (int i = 0, typeIndex = 0; i < cards.Length; i++) {
				cards[i].Initialise(cardFrontSprites[i], (WildStyleCardPairType)typeIndex);
				if (i % 2 != 0) {
					typeIndex++;
				}
			}
		}

		protected override void StartGame() {
			base.StartGame();
			matchCount = 0;
		}

		#endregion

		#region Card Selection

		protected override void Update() {
			base.Update();

			if (!IsGameRunning) return;
			UpdateTimeLeft();
		}

		public void SelectCard(WildStyleCard card) {
			if (!IsGameRunning) return;

			if (selectedCard1 == null) {
				selectedCard1 = card;
				selectedCard1.SelectCard();
			} else {
				// Tapping the first card again deselects it and starts over.
				if (selectedCard1 == card) {
					selectedCard1.DeselectCard();
					selectedCard1 = null;
					return;
				}
				selectedCard2 = card;
				selectedCard2.SelectCard();
				CheckMatch();
			}
		}

		private void CheckMatch() {
			if (selectedCard1.PairType == selectedCard2.PairType) {
				Match();
			} else {
				// The cards flip back after 0.5 s and the miss sound plays at 0.3 s, both on
				// realtime waits.
				Deselect(0.5f);
				StartCoroutine(DelayedSoundIE(nonMatchSound, 0.3f));
			}
			// Selections clear at once, so the next tap starts a new pair even while the missed
			// cards are still flipping back.
			selectedCard1 = null;
			selectedCard2 = null;
		}

		private void Match() {
			selectedCard1.Matched();
			selectedCard2.Matched();

			StartCoroutine(DelayedSoundIE(matchSound, 0.3f));

			score += 10;
			SetScore(score);

			// coinSpawnChance is a percentage: Random.Range(0, 100) yields 0 to 99, so a chance of
			// 30 passes for 30 of the 100 values. The single coinPrefab is moved under the second
			// card rather than copied.
			if (coinsSpawned < coinsToSpawn && Random.Range(0, 100) < coinSpawnChance) {
				coinPrefab.transform.SetParent(selectedCard2.transform);
				coinPrefab.transform.localPosition = Vector3.zero;
				coinPrefab.SetActive(true);

				coinsSpawned++;
				TorvaRa.MKAudioManager.Play(onCoinSounds[Random.Range(0, onCoinSounds.Length)]);
				Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.Common_BonusCoin, 1);
			}

			Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.MemoryMatch_TotalCards, 1);
			matchCount++;

			// These calls pass the running matchCount as the amount, so the third match reports 3.
			if (timeLeft >= 10) {
				Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.MemoryMatch_CardsMatchedWithRemainingTime, matchCount);
			}
			Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.MemoryMatch_CardsMatched, matchCount);
			// With 12 cards, the round is won on the 6th match.
			if (matchCount >= cards.Length / 2) {
				//Game Won
				timeLeft = 0;
			}
		}

		private void Deselect(float delay = 0) {
			selectedCard1.DeselectCard(delay);
			selectedCard2.DeselectCard(delay);
		}

		#endregion

		private IEnumerator DelayedSoundIE(AudioClip clip, float delay) {
			yield return new WaitForSecondsRealtime(delay);
			TorvaRa.MKAudioManager.Play(clip);
		}

		protected override void PlayBackgroundMusic(float fadeTime = 0.2F) {
			TorvaRa.MKAudioManager.PlayMusic(backgroundMusic, fadeTime, 0.6f, true, TorvaRa.MKAudioManager.FadeTypes.FadeOutFadeIn);
		}

	}
}
