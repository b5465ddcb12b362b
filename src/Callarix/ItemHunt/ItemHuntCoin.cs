/*
 * Runs a timed coin pickup each time the object is enabled: the model pops to seven times scale,
 * lands, shrinks away behind a burst effect, and one coin is credited to the controller.
 */
using TorvaRa;
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace Callarix.ItemHunt
{
	public class ItemHuntCoin : MonoBehaviour
	{
		[SerializeField] private Animator animator;
		[SerializeField] private GameObject collectVFX;
		[SerializeField] private Transform particleRoot;

		private void OnEnable()
		{
			StartCoroutine(Collect());
		}

		protected IEnumerator Collect()
		{
			animator.gameObject.transform.localScale = new Vector3(7, 7, 7);

			yield return new WaitForSeconds(0.5f);
			animator.SetTrigger("Land");

			yield return new WaitForSeconds(1.0f);
			collectVFX.SetActive(true);
			collectVFX.transform.position = particleRoot.position;
			animator.gameObject.transform.DOScale(Vector3.zero, 0.4f);

			yield return new WaitForSeconds(0.2f);
			ItemHuntController.Instance.IncreaseCoins(1, string.Empty);

			yield return new WaitForSeconds(0.2f);
			collectVFX.SetActive(false);
			// Switching itself off about 1.9 seconds after enabling lets the next enable restart
			// the whole sequence through OnEnable.
			gameObject.SetActive(false);
		}
	}
}
