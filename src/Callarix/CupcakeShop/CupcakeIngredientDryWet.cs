/*
 * Keeps the ingredient and every child mesh on the "CupcakeIngredient" layer while it rests,
 * switches them to the root's original layer while it is held, and switches them back if it is
 * released away from the target.
 */
using UnityEngine;

namespace Callarix.CupcakeShop {
	public class CupcakeIngredientDryWet : CupcakeIngredient {
		private string originalLayer;

		protected override void Start() {
			base.Start();

			originalLayer = LayerMask.LayerToName(gameObject.layer);
			gameObject.layer = LayerMask.NameToLayer("CupcakeIngredient");

			foreach(MeshRenderer renderer in GetComponentsInChildren<MeshRenderer>()) {
				renderer.gameObject.layer = LayerMask.NameToLayer("CupcakeIngredient");
			}
		}

		protected override void OnMouseDown() {
			base.OnMouseDown();
			// Children get the root's original layer name, not their own.
			gameObject.layer = LayerMask.NameToLayer(originalLayer);

			foreach(MeshRenderer renderer in GetComponentsInChildren<MeshRenderer>()) {
				renderer.gameObject.layer = LayerMask.NameToLayer(originalLayer);
			}
		}

		protected virtual void OnMouseUp() {
			// Over the target the original layer stays, since the ingredient is about to be used.
			if(!overTargetObject) {
				gameObject.layer = LayerMask.NameToLayer("CupcakeIngredient");

				foreach(MeshRenderer renderer in GetComponentsInChildren<MeshRenderer>()) {
					renderer.gameObject.layer = LayerMask.NameToLayer("CupcakeIngredient");
				}
			}
			base.OnMouseUp();
		}
	}
}
