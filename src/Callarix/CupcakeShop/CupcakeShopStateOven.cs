/*
 * Baking step driven through public calls. One call moves the camera to a second viewpoint, one
 * shows the completion particles, and one records that the dial was done. OvenTimerComplete
 * advances straight to the next step through the controller's static instance.
 */
using UnityEngine;
using System.Collections;


namespace Callarix.CupcakeShop
{
	public class CupcakeShopStateOven : CupcakeShopState 
	{
		[SerializeField] private Transform camPosInternal;
		[SerializeField] private GameObject ovenCompleteParticles;
		
		private bool completedDial;
		
		public void CompletedDial()
		{
			completedDial = true;
		}
		
		public void MoveToSecondCamPos()
		{
			Hashtable ht = new Hashtable();
			ht.Add("position", camPosInternal.position);
			ht.Add("time", 1);
			ht.Add("easetype", iTween.EaseType.easeInOutSine);
			iTween.MoveTo(Camera.main.gameObject, ht);
			
			Hashtable ht2 = new Hashtable();
			ht2.Add("rotation", camPosInternal.eulerAngles);
			ht2.Add("time", 1);
			ht2.Add("easetype", iTween.EaseType.easeInOutSine);
			iTween.RotateTo(Camera.main.gameObject, ht2);
		}
		
		public void ShowCompleteParticles()
		{
			ovenCompleteParticles.SetActive(true);
		}
		
		public void OvenTimerComplete()
		{
			CupcakeShopStateController.Instance.NextState();
		}
		
		public override void ShowTutorial()
		{
			// Once the dial is done, no more hints appear, even if ingredients are still marked
			// unfinished.
			if (completedDial) return;
			
			for( int i = 0; i < ingredients.Length; i ++ )
			{
				if( !ingredientsComplete[i] )
				{
					// The hand drags from 1.5 units above the ingredient to 1.5 units to its
					// right.
					Vector3[] points = 
					{
						ingredients[i].transform.position + new Vector3( 0, 1.5f, 0 ),
						ingredients[i].transform.position + new Vector3( 1.5f, 0, 0 )
					};

					CupcakeMasterController.Instance.tutorialHand.DragHandBetweenPoints( points, 1 );
					return;
				}
			}
		}
	}
}
