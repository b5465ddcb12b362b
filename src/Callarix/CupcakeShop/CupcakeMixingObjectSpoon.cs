/*
 * Stirs a bowl by mouse movement instead of dragging. While the button is held, each frame's
 * pointer travel sets the speed of the spoon and bowl animations and the pitch of the sound, and
 * drains the stirring time at that same rate. The bowl material's _Blend rises from 0 to 1 as the
 * time runs out. On completion the bowl switches to settleMaterial, whose _Blend Update ramps over
 * one second. A sound and particle play, and the spoon goes home, then off screen, then reports
 * itself complete and is destroyed.
 */
using UnityEngine;
using System.Collections;

namespace Callarix.CupcakeShop
{
	public class CupcakeMixingObjectSpoon : CupcakeMixingObject 
	{
		[SerializeField] private Animator animator;
		[SerializeField] private Animator targetAnimator;
		[SerializeField] private Renderer targetRenderer;
		
		/// <summary>
		/// Seconds for the settle blend to go from 0 to 1; it is counted down only while settling
		/// is true.
		/// </summary>
		private float settleTime = 1;
		[SerializeField] private Material settleMaterial;
		
		[SerializeField] private AudioClip successSound;
		[SerializeField] private GameObject successParticle;
		
		private bool settling;
		
		
		private Vector3 lastMousePos;
		private bool mouseDown = false;
		
		
		private void Update()
		{
			if (mouseDown)
			{				
				if (lastMousePos.x != Input.mousePosition.x || 
					lastMousePos.y != Input.mousePosition.y)
				{
					if(canDrag)
					{
						float dist = Vector2.Distance(new Vector2(lastMousePos.x, lastMousePos.y),
										new Vector2(Input.mousePosition.x, Input.mousePosition.y));
						
						// Speed is one frame's pointer travel in units of one-eightieth of the
						// screen width, capped at 2. On an 800-pixel-wide screen that unit is 10
						// pixels, so a 10-pixel move gives speed 1 and a 30-pixel move gives 2.
						float speedSpoonAnimation = Mathf.Clamp(dist / (Screen.width / 80f), 0, 2);
						
						animator.speed = speedSpoonAnimation;
						audioSource.pitch = speedSpoonAnimation;
						if(AudioController.Instance.isSfxOn)
							audioSource.UnPause();
						
						targetAnimator.speed = speedSpoonAnimation;
						
						if (timeLeft > 0)
						{
							// Faster stirring uses up the time faster; a still pointer takes the
							// else branch below and uses none.
							timeLeft -= Time.deltaTime * speedSpoonAnimation;	
							
							// Fraction of stirring done: with interactionTime 4 and timeLeft 1
							// this gives 0.75.
							targetRenderer.material.SetFloat( "_Blend", (interactionTime - timeLeft) / interactionTime );
						}
						else
						{
							audioSource.Stop();
							Complete();	
						}
					}
					else
					{
						audioSource.Pause();	
						animator.speed = 0;
						targetAnimator.speed = 0;
					}
				}
				else
				{
					// The button is held but the pointer did not move, so both animations and the
					// sound freeze and stirring visibly stops.
					audioSource.Pause();	
					animator.speed = 0;
					targetAnimator.speed = 0;
				}
				
				// Stored on every held frame, so the next frame measures only its own travel.
				lastMousePos = Input.mousePosition;
			}
			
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
		
		protected override void Awake ()
		{
			base.Awake();
			animator.speed = 0;
			targetAnimator.speed = 0;
		}
		
		protected override void Start()
		{
			base.Start();
			animator.enabled = false;
			targetAnimator.enabled = false;
			
			// The animators stay disabled for the first second; they are then enabled with speed
			// still 0 from Awake, so nothing plays until stirring gives them a speed.
			StartCoroutine( EnableAnimatorAfterTweenIn() );
		}
		
		IEnumerator EnableAnimatorAfterTweenIn()
		{
			yield return new WaitForSeconds(1);
			
			animator.enabled = true;
			animator.SetTrigger("Use");
			// A tiny manual step applies the trigger at once, so the animator enters Use while
			// frozen.
			animator.Update(0.00001f);
			targetAnimator.enabled = true;
		}
		
		protected override void OnMouseUp()
		{
			animator.speed = 0;
			targetAnimator.speed = 0;
			
			mouseDown = false;
			state.IngredientReleased();
			audioSource.Pause();
			base.OnMouseUp();
		}
				
		/// <summary>
		/// Skips the base handler: the press only starts Update's movement tracking and pauses the
		/// idle hint. Seeding lastMousePos stops the first frame from counting a jump from an old
		/// position.
		/// </summary>
		protected override void OnMouseDown()
		{
			if (MasterController.Instance.GamePaused)
				return;

			mouseDown = true;
			lastMousePos = Input.mousePosition;
			state.IngredientTouched();
		}
		
		/// <summary>
		/// Overridden empty so the base drag handling never runs; all stirring comes from Update.
		/// </summary>
		protected override void OnMouseDrag ()
		{
		}
		
		protected override void Complete()
		{
			canDrag = false;
			gameObject.GetComponent<Collider>().enabled = false;
			StartCoroutine(CompleteCoroutine());
			// Unlike the piping bag, the return tween also rotates the spoon to -20 degrees about
			// Z.
			StartCoroutine(MoveBackToStart());
		}

		
		private IEnumerator CompleteCoroutine()
		{
			animator.enabled = false;
			targetAnimator.enabled = false;
			
			// The new material starts its blend at 0; Update then ramps it to 1 over settleTime.
			targetRenderer.material = settleMaterial;
			targetRenderer.material.SetFloat( "_Blend", 0 );
			settling = true;
			
			AudioController.Instance.PlayOneShotClip(successSound, false, 1.0f, 0.0f);
			successParticle.SetActive(true);
			
			yield return new WaitForSeconds(0.5f);
			
			MoveOffScreen();			
			yield return new WaitForSeconds(1.5f);
			state.IngredientComplete(gameObject);
			Destroy(gameObject);
		}
		
		private IEnumerator MoveBackToStart()
		{	
			Hashtable ht = new Hashtable();
			ht.Add("position", enterToPosition.position);
			ht.Add("time", 0.3f);
			ht.Add("easetype", iTween.EaseType.easeInOutSine);
			iTween.MoveTo(gameObject, ht);
			
			Hashtable ht2 = new Hashtable();
			ht2.Add("rotation", new Vector3(0, 0, -20));
			ht2.Add("time", 0.3f);
			ht2.Add("easetype", iTween.EaseType.easeInOutSine);
			iTween.RotateTo(gameObject, ht2);
			
			yield return new WaitForSeconds(0.3f);
		}
	}
}
