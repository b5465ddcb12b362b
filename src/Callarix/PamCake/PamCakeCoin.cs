/*
 * A collectible coin that plays its collect effect as soon as it is shown again after its first
 * enable: it picks a left or right animation at random, plays a sound, credits one coin to the
 * player, refreshes the blind-bag panel, and then hides itself and the collect effect two seconds
 * later.
 */
using TorvaRa;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Callarix.PamCake
{
	/// <summary>
	/// A coin the player can collect that spawns over the pancake stack.
	/// </summary>
	public class PamCakeCoin : MonoBehaviour
	{
		private Animator coinAnimator;
		[SerializeField] private AudioClip collectSound;
		[SerializeField] private GameObject collectVFXPrefab;

		[SerializeField] private Transform coinTransform;

		private bool ready;

		void OnEnable()
		{
			// The first enable only hides the object and marks it ready, so an instance starts
			// hidden and only later activations run the collect sequence.
			if (ready == false)
			{
				gameObject.SetActive(false);
				ready = true;
				return;
			}

			coinAnimator = GetComponent<Animator>();
			

			// The integer overload returns 0 or 1, so each side is picked about half the time.
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				coinAnimator.SetTrigger("Left");
			}
			else
			{
				coinAnimator.SetTrigger("Right");
			}

			MKAudioManager.Play(collectSound);

	        CoinUp();

			// The effect object and the coin are switched off together after the delay, so both
			// must be active again before the next enable.
			StartCoroutine(TurnOff(2f));
		}

		public void CoinUp()
		{
			PlayerController.Instance.SetPreviousProgress();
			PlayerController.Instance.IncreaseTotalCoins(1);

			Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().ShowBlindBagInGame(string.Empty, true);
		}

		private IEnumerator TurnOff(float delay)
		{
			yield return new WaitForSeconds(delay);
			collectVFXPrefab.SetActive(false);
			gameObject.SetActive(false);
		}
	}
}
