/*
 * Stirring step whose idle hint circles the tutorial hand just above the first unfinished
 * ingredient; everything else comes from the base state.
 */
using UnityEngine;


namespace Callarix.CupcakeShop
{
	public class CupcakeShopStateStir : CupcakeShopState 
	{
		public override void ShowTutorial()
		{
			Debug.Log("Show Tutorial Hand");
			for( int i = 0; i < ingredients.Length; i ++ )
			{
				if( !ingredientsComplete[i] )
				{
					CupcakeMasterController.Instance.tutorialHand.DragInCircle( ingredients[i].transform.position + new Vector3 (-0.13f, 0.35f, 0) , 0.75f, 0.75f );
					return;
				}
			}
		}
	}
}
