/*
 * Makes a hidden topping that is revealed by DraggedOver, called from outside, instead of by its
 * own mouse or trigger handlers, which are all emptied. Start hides the mesh and caches the
 * collider without the base setup.
 */
using UnityEngine;
using System.Collections;

namespace Callarix.CupcakeShop {
	public class CupcakeIngredientTopping : CupcakeIngredient {
		private MeshRenderer renderer;
		private Collider collider;

		private bool complete;

		protected override void Start () {
			renderer = GetComponent<MeshRenderer>();
			if(renderer != null) {
				renderer.enabled = false;
			}

			collider = GetComponent<Collider>();
		}

		public void DraggedOver(GameObject sparklePrefab) {
			// The complete flag makes repeat calls do nothing.
			if(complete) {
				return;
			}

			if(renderer != null) {
				renderer.enabled = true;
			}

			if(collider != null) {
				collider.enabled = false;
			}

			Hashtable scaleArgs  = new Hashtable();
			scaleArgs.Add("scale",new Vector3(0f,0f,0f));
			scaleArgs.Add("easetype","easeInOutElastic");
			scaleArgs.Add("time",0.7f);
			// Grows from zero to its current scale with an elastic ease over 0.7s.
			iTween.ScaleFrom(this.gameObject,scaleArgs);

			Instantiate(sparklePrefab,transform.position,Quaternion.identity);
			complete = true;

			// Here UseIngredient only reports completion, with no pour.
			UseIngredient();
			PlaySound();
		}

		protected override void UseIngredient() {
			state.IngredientComplete(this.gameObject);
		}

		protected override void OnMouseUp() {
			//override
		}

		protected override void OnMouseDown() {
			//override
		}

		protected override void OnMouseDrag() {
			//override
		}

		protected override void OnTriggerEnter(Collider other) {
			//override
		}

		protected override void OnTriggerExit(Collider other) {
			//override
		}
	}
}
