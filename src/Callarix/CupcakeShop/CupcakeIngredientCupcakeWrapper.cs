/*
 * Turns the wrapper into a tap target: a press swaps the flat child for the pressed one and
 * reports completion, and the sound plays only on the first press. Dragging does nothing, and
 * presses and releases are ignored while the game is paused.
 */
using UnityEngine;

namespace Callarix.CupcakeShop {
	public class CupcakeIngredientCupcakeWrapper : CupcakeIngredient {
		[SerializeField] private GameObject wrapperFlat;
		[SerializeField] private GameObject wrapperPressed;

		private bool popped;

		protected override void OnMouseDrag() {

		}

		protected override void OnMouseDown() {
			if(MasterController.Instance.GamePaused) {
				return;
			}

			transform.FindChild(wrapperFlat.name).gameObject.SetActive(false);
			transform.FindChild(wrapperPressed.name).gameObject.SetActive(true);
			state.IngredientComplete(this.gameObject);

			state.IngredientTouched();
			if(!popped) {
				PlaySound();
				popped = true;
			}
		}

		protected override void OnMouseUp() {
			if(MasterController.Instance.GamePaused) {
				return;
			}

			state.IngredientReleased();
		}
	}
}
