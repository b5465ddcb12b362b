/*
 * Frosting step that puts the cupcake under this state before the base camera move, and circles
 * the tutorial hand near the first unfinished ingredient when the player is idle.
 */
using UnityEngine;


namespace Callarix.CupcakeShop
{
	public class CupcakeShopStateApplyFrosting : CupcakeShopState 
	{
		[SerializeField] private GameObject cupcake;

		protected override void Start ()
		{
			base.Start ();
			
			// Shrinks the shared tutorial hand to 0.7 scale once this state starts.
			CupcakeMasterController.Instance.tutorialHand.Scale(0.7f);
		}
				
		public override void BeginState ()
		{
			cupcake.transform.parent = this.transform;
			base.BeginState ();
		}

		public override void ShowTutorial ()
		{
			Debug.Log("Show Tutorial Hand");
			for( int i = 0; i < ingredients.Length; i ++ )
			{
				if( !ingredientsComplete[i] )
				{
					CupcakeMasterController.Instance.tutorialHand.DragInCircle( ingredients[i].transform.position + new Vector3 (-0.7f, 0.6f, 0) , 0.75f, 0.75f );
					return;
				}
			}
		}
	}
}
