/*
 * Tray step whose idle hint taps the tutorial hand just above the first unfinished ingredient
 * instead of dragging it.
 */
using UnityEngine;


namespace Callarix.CupcakeShop
{
	public class CupcakeShopStateTray : CupcakeShopState 
	{
		public override void ShowTutorial ()
		{
			Debug.Log("Show Tutorial Hand");
			for( int i = 0; i < ingredients.Length; i ++ )
			{
				if( !ingredientsComplete[i] )
				{
					CupcakeMasterController.Instance.tutorialHand.ClickFinger( ingredients[i].transform.position + new Vector3 (-0.05f, 0.35f, 0) );
					return;
				}
			}
		}
	}
}
