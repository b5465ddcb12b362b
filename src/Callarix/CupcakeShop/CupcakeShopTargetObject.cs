/*
 * Target that plays its Use animation only as long as ingredients feed it time: each call adds
 * seconds, and Update freezes the animator when they run out.
 */
using UnityEngine;

namespace Callarix.CupcakeShop
{
	public class CupcakeShopTargetObject : MonoBehaviour 
	{
		[SerializeField] protected Animator animator;
		private bool animHasStarted = false;
		
		private float useAnimLength;
		
		private float timeLeft = 0;
		
		public virtual void PlayUseAnimation( float timeToPlay )	// The amount of time the animation should play - can be affected by the player's interactions
		{
			// Calls add up, so two 0.5 s calls keep the animation playing for about a second. The
			// trigger fires only on the first call; later calls only resume the speed.
			timeLeft += timeToPlay;
			
			if( animator != null )
			{
				if( ! animHasStarted )
				{
					animator.speed = 1;
					animator.SetTrigger("Use");
					animHasStarted = true;
				}
				else
				{
					animator.speed = 1;
				}
			}
		}
		
		protected virtual void Update()
		{
			if( timeLeft > 0 )
			{
				timeLeft -= Time.deltaTime;
				if( timeLeft <= 0 )
				{
					if( animator != null )
						animator.speed = 0;
					timeLeft = 0;
				}
			}
		}
	}
}
