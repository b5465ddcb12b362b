/*
 * Bowl target that, once it is given time to play, also ramps its renderer's _Blend from 0 to 1
 * over one second.
 */
using UnityEngine;
using System.Collections;

namespace Callarix.CupcakeShop
{
	public class CupcakeShopTargetObjectDryBowl : CupcakeShopTargetObject 
	{
		private bool settling;
		[SerializeField] private Renderer targetRenderer;
		
		private float settleTime = 1;
		
		protected override void Update()
		{
			base.Update();
			if (settling)
			{
				if (settleTime > 0)
				{
					settleTime -= Time.deltaTime;
					
					targetRenderer.material.SetFloat( "_Blend", 1 - settleTime );
				}
				else{
					settling = false;
				}
			}
		}
		
		public override void PlayUseAnimation (float timeToPlay)
		{
			base.PlayUseAnimation (timeToPlay);
			// The ramp happens once per bowl: settleTime is never reset, so a later call only
			// clears settling on the next frame.
			settling = true;
		}
		
		private IEnumerator StopClip(float timeToWait)
		{
			yield return new WaitForSeconds(timeToWait);
			animator.enabled = false;	
		}
	}
}
