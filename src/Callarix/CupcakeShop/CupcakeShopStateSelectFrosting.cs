/*
 * Frosting-choice step. After the base camera move it hides the cupcake and its shadow. One second
 * later it pops the cupcake in from zero scale with an elastic ease, and 0.3 s after that it shows
 * the reveal object, the frosting tray and the order card. The idle hint circles the first
 * unfinished ingredient.
 */
using UnityEngine;
using System.Collections;
using Callarix;

namespace Callarix.CupcakeShop
{
	public class CupcakeShopStateSelectFrosting : CupcakeShopState 
	{
		[SerializeField] private GameObject cupcakeReveal;
		
		[SerializeField] private GameObject cupcake;
		[SerializeField] private GameObject cupcakeShadow;

		public override void BeginState ()
		{
			base.BeginState ();
			cupcake.SetActive(false);
			cupcakeShadow.SetActive(false);
			
			StartCoroutine( ShowTray() );
		}
		
		private IEnumerator ShowTray()
		{
			yield return new WaitForSeconds(1);

			cupcake.SetActive(true);
			Hashtable ht = new Hashtable();
			ht.Add("scale", Vector3.zero);
			ht.Add("time", 0.7f);
			ht.Add("easetype", iTween.EaseType.easeInOutElastic);
			// ScaleFrom jumps the cupcake to zero scale and tweens it back to its current scale
			// over 0.7 s.
			iTween.ScaleFrom( cupcake, ht );
			
			yield return new WaitForSeconds(0.3f);
			cupcakeReveal.SetActive(true);
			cupcakeShadow.SetActive(false);
			CupcakeUI.Instance.ShowFrostingTray();	
			CupcakeUI.Instance.ShowOrder();	
		}

		public override void ShowTutorial ()
		{
			for( int i = 0; i < ingredients.Length; i ++ )
			{
				if( !ingredientsComplete[i] )
				{
					CupcakeMasterController.Instance.tutorialHand.DragInCircle( ingredients[i].transform.position + new Vector3 (-0.13f, -0.2f, 0) , 0.75f, 0.75f );
					return;
				}
			}
		}

	}
}
