/*
 * Makes butter work only while the pointer moves: each moving drag frame runs the animation,
 * particles and looping sound and spends time from timeLeft, and a still frame or a release
 * freezes them. When the budget runs out it stops the sound and completes, waiting a shorter 0.5s
 * before leaving.
 */
using UnityEngine;
using System.Collections;

namespace Callarix.CupcakeShop {
	public class CupcakeMixingObjectButter : CupcakeMixingObject {
		[SerializeField] private Animator animator;

		private ParticleSystem _particleSystem;

		protected override void Awake() {
			base.Awake();

			_particleSystem = GetComponentInChildren<ParticleSystem>();
		}

		protected override void Start () {
			base.Start();
		}

		protected override void OnMouseDown() {
			base.OnMouseDown();

			if(MasterController.Instance.GamePaused) {
				return;
			}

			// Speed 0 turns the animation on without advancing it; drag frames set the speed.
			animator.speed = 0f;
			animator.enabled = true;
			animator.SetTrigger("Use");

			state.IngredientTouched();
		}

		protected override void OnMouseUp() {
			base.OnMouseUp();

			_particleSystem.enableEmission = false;
			animator.speed = 0f;
			audioSource.Pause();
			state.IngredientReleased();
		}

		protected override void OnMouseDrag() {
			if(!canDrag) {
				return;
			}

			if(MasterController.Instance.GamePaused) {
				return;
			}

			// Compares with the pointer from the previous drag frame; on the first frame the
			// comparison uses the value left from the last drag.
			bool moved = currentScreenPoint.x != Input.mousePosition.x || currentScreenPoint.y != Input.mousePosition.y;

			currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
			currentPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint);

			if(!moved) {
				_particleSystem.enableEmission = false;
				animator.speed = 0f;
				audioSource.Pause();
				return;
			} else {
				_particleSystem.enableEmission = true;
				animator.speed = 1f;
				
				if(AudioController.Instance.isSfxOn) {
					audioSource.UnPause();
				}
				// Only moving frames count: with interactionTime 3 at 60 frames per second, about
				// 180 moving frames finish the butter.
				if(timeLeft > 0) {
					timeLeft -= Time.deltaTime; 
				} else {
					audioSource.Stop();	
					Complete();
				}
			}
		}
		protected override void Complete() {
			animator.enabled = false;
			_particleSystem.enableEmission = false;
			// Setting canDrag to false and turning off the collider keep Complete from running a
			// second time.
			canDrag = false;
			gameObject.GetComponent<Collider>().enabled = false;

			StartCoroutine(CompleteCoroutine());
		}

		private IEnumerator CompleteCoroutine() {
			yield return new WaitForSeconds(0.5f);

			MoveOffScreen();

			yield return new WaitForSeconds(1.5f);

			state.IngredientComplete(this.gameObject);

			Destroy(this.gameObject);
		}
	}
}
