/*
 * Moves a piping bag while it is dragged, but never farther than movementAllowance from where the
 * drag began. It emits a plume and plays its sound only while held, and only time spent dragging
 * counts down the frosting time. Presses and releases pause and restart the owning state's idle
 * hint, and each release tweens the bag back to its entry point. When the countdown ends, the bag
 * stops the cupcake's frosting, moves off screen, reports itself complete to the state and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;
using PigeonCoopToolkit.Effects.Trails;

namespace Callarix.CupcakeShop
{
	public class CupcakeMixingObjectPipingBag : CupcakeMixingObject 
	{
		[SerializeField] private CupcakeShopCupcakeWithAnim cupcake;
		[SerializeField] private SmokePlume smokePlume;
		
		/// <summary>
		/// Set only by Complete, after which every later press, drag and release returns at once,
		/// so piping cannot restart.
		/// </summary>
		private bool complete;
		
		protected override void Awake ()
		{
			base.Awake();
		}
		
		protected override void Start()
		{
			base.Start();
		}
				
		protected override void OnMouseDown()
		{
			if (MasterController.Instance.GamePaused )
				return;
				
			if(!canDrag || complete)
				return;
			
			base.OnMouseDown();
			smokePlume.Emit = true;
			if(AudioController.Instance.isSfxOn)
				audioSource.UnPause();
			state.IngredientTouched();
		}
		
		protected override void OnMouseUp()
		{
			if (MasterController.Instance.GamePaused )
				return;
				
			if(!canDrag || complete)
				return;
			
			base.OnMouseUp();
			smokePlume.Emit = false;
			
			audioSource.Pause();
			state.IngredientReleased();
			// Every release sends the bag home; canDrag stays false for 0.5 s while the 0.3 s
			// tween runs, so a quick re-grab cannot fight the tween.
			StartCoroutine(MoveBackToStart());
		}
		
		private IEnumerator MoveBackToStart()
		{
			canDrag = false;
			
			Hashtable ht = new Hashtable();
			ht.Add("position", enterToPosition.position);
			ht.Add("time", 0.3f);
			ht.Add("easetype", iTween.EaseType.easeInOutSine);
			iTween.MoveTo(gameObject, ht);
			
			yield return new WaitForSeconds(0.5f);			
			canDrag = true;
		}
		
		protected override void OnMouseDrag()
		{
			if (MasterController.Instance.GamePaused )
				return;
				
			if(canDrag && !complete)
			{
				currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
				currentPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint);
				
				transform.position = new Vector3(currentPosition.x, floatY, currentPosition.z);
				
				Vector3 posDifference = transform.position
										- new Vector3(dragStartPosition.x, floatY, dragStartPosition.z);
				
				// Limits the offset from the drag start: with movementAllowance 1, a 3-unit pull
				// leaves the bag 1 unit out in that direction, with its height held at floatY.
				posDifference = Vector3.ClampMagnitude(posDifference, movementAllowance);
				
				transform.position = new Vector3(dragStartPosition.x, floatY, dragStartPosition.z) + posDifference;
				
				// Only frames with an active drag reach this point, so timeLeft measures seconds
				// of actual piping.
				if (timeLeft > 0)
					timeLeft -= Time.deltaTime;
				else
					Complete();
			}
		}
			
		protected override void Complete()
		{
			complete = true;
			canDrag = false;
			
			cupcake.StopFrosting();
			
			smokePlume.Emit = false;
			audioSource.Stop();
			
			gameObject.GetComponent<Collider>().enabled = false;
			// Both coroutines start together: the bag tweens home, heads off screen 0.4 s later,
			// and the state hears of completion 1.9 s after Complete.
			StartCoroutine(MoveBackToStart());
			StartCoroutine(CompleteCoroutine());
		}
		
		private IEnumerator CompleteCoroutine()
		{
			yield return new WaitForSeconds(0.4f);
			MoveOffScreen();
			yield return new WaitForSeconds(1.5f);
			state.IngredientComplete(gameObject);
			Destroy(gameObject);
		}
	}
}
