/*
 * Makes a draggable brush that pops in from zero scale, follows the mouse while dragged, and tells
 * any CupcakeIngredientTopping under the cursor that it was dragged over, passing along the
 * sparkle prefab.
 */
using UnityEngine;
using System.Collections;

namespace Callarix.CupcakeShop
{
	public class CupcakeShopToppingBrush : MonoBehaviour {
		[SerializeField] private GameObject sparklePrefab;

		protected float floatForwardSpeed = 5f;

		public CupcakeShopToppingBrush()
		{

		}
		
		// Use this for initialization
		void Start () {
			Hashtable launchHT = new Hashtable();
			launchHT.Add("scale", new Vector3(0.0f, 0.0f, 0.0f));
			launchHT.Add("easetype", "easeInOutBounce");
			launchHT.Add("time", 0.3f);
			iTween.ScaleFrom(this.gameObject, launchHT);
		}

		// RETURN TO MOUSE POSITION
		void OnMouseDrag()
		{

			if (!enabled) {
				return;	
			}
			// The depth uses only the camera-to-brush y and z differences and ignores x, so
			// ScreenToWorldPoint places the brush at about its current distance from the camera.
			float dist = Mathf.Sqrt(Mathf.Pow(Camera.main.transform.position.y - transform.position.y, 2) + Mathf.Pow(Camera.main.transform.position.z - transform.position.z, 2) );
			Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dist);
			
			Vector3 objPos = Camera.main.ScreenToWorldPoint(mousePos);

			// The y value is clamped so the brush never drops below -2.5. Both Lerp ends are the
			// current z, so z stays as it is whatever floatForwardSpeed is.
			GetComponent<Rigidbody>().MovePosition(new Vector3(objPos.x, Mathf.Max(objPos.y, -2.5f), Mathf.Lerp(transform.position.z, transform.position.z, Time.deltaTime * floatForwardSpeed)));

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			Debug.DrawRay(ray.origin, ray.direction * 1000);
			// 1 << 13 is 8192, so the raycast only hits colliders on layer 13.
			int layerMask = 1 << 13;
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 1000, layerMask))
			{
				if(hit.collider.gameObject.GetComponent<CupcakeIngredientTopping>()!=null)
					hit.collider.gameObject.GetComponent<CupcakeIngredientTopping>().DraggedOver(sparklePrefab);
			}
			
		}



		/// <summary>
		/// Does the reverse of Start: it shrinks the brush to zero scale with the same ease and 0.3
		/// time.
		/// </summary>
		public void Hide()
		{
			Hashtable launchHT = new Hashtable();
			launchHT.Add("scale", new Vector3(0.0f, 0.0f, 0.0f));
			launchHT.Add("easetype", "easeInOutBounce");
			launchHT.Add("time", 0.3f);
			iTween.ScaleTo(this.gameObject, launchHT);
		}
	}
}
