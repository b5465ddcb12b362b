/*
 * Replaces the pour with a sequence that moves and turns to usePosition, plays the held animator,
 * then activates and triggers each pour animator in turn. Unlike the base pour, it never starts
 * the target's use animation and never reports a release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Callarix.CupcakeShop {
	public class CupcakeIngredientCupcakeBatter : CupcakeIngredient {
		[SerializeField] private Transform[] pourPositions;
		[SerializeField] private Animator[] pourAnimators;
		[SerializeField] private float[] riseAnimationDelays;

		private bool startedAnim;

		protected override IEnumerator PourCoroutine() {
			Hashtable moveArgs = new Hashtable();
			moveArgs.Add("position",usePosition);
			moveArgs.Add("time",0.5f);
			moveArgs.Add("easetype","easeInOutSine");
			iTween.MoveTo(this.gameObject,moveArgs);

			Hashtable rotArgs = new Hashtable();
			rotArgs.Add("rotation",usePosition.eulerAngles);
			rotArgs.Add("time",0.5f);
			rotArgs.Add("easetype","easeInOutSine");
			iTween.RotateTo(this.gameObject,rotArgs);

			yield return new WaitForSeconds(0.5f);

			if(useAnimator != null) {
				useAnimator.enabled = true;
				useAnimator.SetTrigger("Empty");
				useAnimator.Update(0.00001f);
			}

			// The delays run one after another, so they add up: delays of 0.2 and 0.3 start the
			// first animator 0.2s and the second 0.5s after the held animator. riseAnimationDelays
			// needs at least as many entries as pourAnimators.
			for(int i = 0; i < pourAnimators.Length; i++) {
				yield return new WaitForSeconds(riseAnimationDelays[i]);

				pourAnimators[i].gameObject.SetActive(true);
				pourAnimators[i].SetTrigger("Use");
				pourAnimators[i].Update(0.00001f);
			}

			yield return new WaitForSeconds(1f);

			if(useAnimator != null) {
				useAnimator.enabled = false;
			}

			MoveOffScreen();

			yield return new WaitForSeconds(1f);

			state.IngredientComplete(this.gameObject);
			gameObject.SetActive(false);
		}
	}
}
