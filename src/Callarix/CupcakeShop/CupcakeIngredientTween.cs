/*
 * Pours by tilting: move to usePosition, rotate to rotationDegree, emit particles and fill the
 * target for pourTime, rotate back, then leave and destroy the object. With rotationTime 0.5 and
 * pourTime 2, that is 0.5+0.5+2+0.5+0.5+1 = 5s before completion.
 */
using UnityEngine;
using System.Collections;

namespace Callarix.CupcakeShop {
	public class CupcakeIngredientTween : CupcakeIngredient {
		protected override IEnumerator PourCoroutine() {
			Hashtable moveArgs = new Hashtable();
			moveArgs.Add("position",usePosition);
			moveArgs.Add("time",0.5f);
			moveArgs.Add("easetype","easeInOutSine");
			iTween.MoveTo(this.gameObject,moveArgs);

			yield return new WaitForSeconds(0.5f);

			RotateForward();

			yield return new WaitForSeconds(rotationTime);

			PlayStopParticles(true);

			if(useAnimator != null) {
				useAnimator.enabled = true;
				useAnimator.SetTrigger("Empty");
			}

			state.targetObject.PlayUseAnimation(fillPercentage);

			yield return new WaitForSeconds(pourTime);

			PlayStopParticles(false);

			RotateBack();

			yield return new WaitForSeconds(rotationTime);

			yield return new WaitForSeconds(0.5f);

			MoveOffScreen();

			yield return new WaitForSeconds(1f);

			state.IngredientComplete(this.gameObject);
			Destroy(this.gameObject);
		}
	}
}
