/*
 * Repeats the base Start setup but gives both entry tweens a one-second delay. It does not call
 * base.Start, so changes made there must be copied here.
 */
using UnityEngine;
using System.Collections;

namespace Callarix.CupcakeShop {
	public class CupcakeIngredientDelayedEntrance : CupcakeIngredient {
		protected override void Start() {
			floatZ = state.targetObject.transform.position.z;

			// startPosition is set to the destination at once, so a release during the delay still
			// returns the ingredient there.
			if(enterToPosition != null) {
				startPosition = enterToPosition.position;
			
				Hashtable moveArgs = new Hashtable();
				moveArgs.Add("name","MoveIn");
				moveArgs.Add("position",enterToPosition.position);
				moveArgs.Add("time",1f);
				moveArgs.Add("delay",1f);
				moveArgs.Add("easetype","easeInOutSine");
				iTween.MoveTo(this.gameObject,moveArgs);

				Hashtable rotArgs = new Hashtable();
				rotArgs.Add("name","RotateIn");
				rotArgs.Add("rotation",enterToPosition.eulerAngles);
				rotArgs.Add("time",1f);
				rotArgs.Add("delay",1f);
				rotArgs.Add("easetype","easeInOutSine");
				iTween.RotateTo(this.gameObject,rotArgs);
			} else {
				startPosition = transform.position;
			}

			curveYFloor = transform.position.y;

			_particleSystems = GetComponentsInChildren<ParticleSystem>();
		}
	}
}
