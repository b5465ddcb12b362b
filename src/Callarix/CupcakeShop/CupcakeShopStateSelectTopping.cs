/*
 * Topping-choice step. It takes the cupcake under this state, disables the cupcake's collider and
 * switches it to its add-toppings state before the camera move, then shows the topping tray half a
 * second later.
 */
using UnityEngine;
using System.Collections;
using Callarix;

namespace Callarix.CupcakeShop
{
	public class CupcakeShopStateSelectTopping : CupcakeShopState 
	{
		[SerializeField] private CupcakeShopCupcakeWithAnim cupcake;
		
		public override void BeginState ()
		{
			cupcake.transform.parent = this.transform;
			cupcake.GetComponentInChildren<Collider>().enabled = false;
			
			cupcake.SetState( CupcakeShopCupcakeWithAnim.CupcakeState.ADD_TOPPINGS );
			
			base.BeginState ();
			
			StartCoroutine( ShowTray() );	
		}
		
		private IEnumerator ShowTray()
		{
			yield return new WaitForSeconds(0.5f);
			CupcakeUI.Instance.ShowToppingTray();	
		}
	}
}
