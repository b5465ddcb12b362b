/*
 * Plays a coin-collect sequence for a given obralio. The animator is switched off, then one frame
 * later iTween shrinks the coin to zero and moves it onto coinTarget over 0.3 s. A disappear
 * effect and sound fire partway through, the obralio's GameObject is deactivated, and the animator
 * is switched back on.
 */
using UnityEngine;
using System.Collections;
using TorvaRa;

namespace Callarix.HomeWares
{
	public class HomewaresCoin : MonoBehaviour
	{
		private Animator _animator;
		[SerializeField]
		private Transform coinTarget;
		[SerializeField]
		private Transform coinTransform;
		[SerializeField]
		private GameObject coinDissapearEffect;
		[SerializeField]
		private AudioClip coinDissapearSound;

		void Start ()
		{
			_animator = GetComponent<Animator>();
		}
		
		void Update ()
		{
		
		}

		public void CoinDissapear(Obralio obralio)
		{
			StartCoroutine(CoinDissapearIE(obralio.gameObject));
		}

		private IEnumerator CoinDissapearIE(GameObject obralio)
		{
			// The animator is stopped first so it does not overwrite the scale and position that
			// iTween sets. The one-frame yield lets that take effect before the tweens start.
			_animator.enabled = false;
			yield return 0;
			iTween.ScaleTo(coinTransform.gameObject, Vector3.zero, 0.3f);
			iTween.MoveTo(coinTransform.gameObject, coinTarget.position, 0.3f);
			// The effect and sound start 0.2 s into the 0.3 s tween; the obralio is hidden once
			// the tween ends.
			yield return new WaitForSeconds(0.2f);
			Instantiate(coinDissapearEffect, coinTransform.position, Quaternion.identity);
			MKAudioManager.Play(coinDissapearSound);
			yield return new WaitForSeconds(0.1f);
			obralio.SetActive(false);
			_animator.enabled = true;
		}
	}
}
