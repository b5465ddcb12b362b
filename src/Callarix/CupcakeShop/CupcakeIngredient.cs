/*
 * Makes a draggable ingredient that tweens in, follows the pointer along a height-limiting curve
 * toward a target, and is used when it is released over the target or held over it. Dropped
 * anywhere else, it tweens back to startPosition and reports a release to the shared
 * CupcakeShopState. Use runs PourCoroutine, which subclasses replace, and ends with
 * state.IngredientComplete. Trigger events set overTargetObject, which both OnMouseUp and the
 * hold-over countdown in Update read.
 */
using UnityEngine;
using System.Collections;

namespace Callarix.CupcakeShop {
	public class CupcakeIngredient : MonoBehaviour {
		/// <summary>
		/// Shared game state; its targetObject supplies the drop target, the depth to float toward
		/// and the use animation.
		/// </summary>
		[SerializeField] protected CupcakeShopState state;
		[SerializeField] protected Transform enterToPosition;
		[SerializeField] protected AudioClip ingredientSound;

		/// <summary>
		/// Rate of the per-frame lerp of z toward floatZ in OnMouseDrag.
		/// </summary>
		protected float floatForwardSpeed = 5f;
		protected float floatZ;
		protected Vector3 startPosition;

		/// <summary>
		/// Set and cleared by trigger contact with the target, and cleared again on every release.
		/// </summary>
		protected bool overTargetObject;

		//custom hold over variables
		[SerializeField] protected float fillDelay = 0.5f;
		[SerializeField] private float holdOverTime = 3f;
		/// <summary>
		/// Counts down while over the target; reset to holdOverTime on each trigger entry.
		/// </summary>
		private float holdOverTimer = 3f;
		/// <summary>
		/// Once true, Update never forces another release for this component.
		/// </summary>
		private bool holdOverComplete;

		[Header("Pour Attributes")]
		[SerializeField] protected float rotationDegree;
		[SerializeField] protected float rotationTime;
		[SerializeField] protected float pourTime;
		[SerializeField] protected float fillPercentage;
		[SerializeField] protected Transform usePosition;
		[SerializeField] protected Animator useAnimator;

		[Header("Drag Over Bowl Limiter Curve")]
		[SerializeField] private bool reverseCurve;
		[SerializeField] private float curveXStart, curveXEnd;
		[SerializeField] private float curveYPeak;
		/// <summary>
		/// Lowest y a drag may reach, taken from the position at Start, before the entry tween has
		/// moved the object.
		/// </summary>
		protected float curveYFloor;

		protected ParticleSystem[] _particleSystems;

		protected virtual void Start() {
			// Dragging eases z toward this depth so the ingredient lines up with the target.
			floatZ = state.targetObject.transform.position.z;

			if(enterToPosition != null) {
				// Returns after a missed drop go to the entry destination, not the spawn point.
				startPosition = enterToPosition.position;

				Hashtable moveArgs = new Hashtable();
				moveArgs.Add("name","MoveIn");
				moveArgs.Add("position",enterToPosition.position);
				moveArgs.Add("time",1f);
				moveArgs.Add("easetype","easeInOutSine");
				iTween.MoveTo(this.gameObject,moveArgs);

				Hashtable rotArgs = new Hashtable();
				rotArgs.Add("name","RotateIn");
				rotArgs.Add("rotation",enterToPosition.eulerAngles);
				rotArgs.Add("time",1f);
				rotArgs.Add("easetype","easeInOutSine");
				iTween.RotateTo(this.gameObject,rotArgs);
			} else {
				startPosition = transform.position;
			}

			curveYFloor = transform.position.y;

			_particleSystems = GetComponentsInChildren<ParticleSystem>();
		}

		protected virtual void Update() {
			// Holding over the target for holdOverTime seconds acts as a drop: OnMouseUp is called
			// directly, so the ingredient is used even while the pointer is still down.
			if(overTargetObject && !holdOverComplete) {
				holdOverTimer -= Time.deltaTime;
				if(holdOverTimer <= 0f) {
					holdOverComplete = true;
					OnMouseUp();
				}
			}
		}

		protected virtual void OnMouseDrag() {
			if(!enabled) {
				return;
			}

			Vector3 position = Camera.main.transform.position;
			// Distance in the y-z plane between camera and object, used as the screen depth so the
			// pointer maps to a world point near the object.
			float distanceToCamera = Mathf.Sqrt(Mathf.Pow(position.y - transform.position.y,2) + Mathf.Pow(Camera.main.transform.position.z - transform.position.z,2));

			//Input.mousePosition has to be Vector3
			Vector3 mousePosition = new Vector3(Input.mousePosition.x,Input.mousePosition.y,distanceToCamera);
			Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(mousePosition);

			// x follows the pointer, y stays at or above the curve from GetYForX, and z eases
			// toward floatZ.
			GetComponent<Rigidbody>().MovePosition(new Vector3(mouseWorldPosition.x, GetYForX(mouseWorldPosition), Mathf.Lerp(transform.position.z,floatZ,Time.deltaTime * floatForwardSpeed)));
		}

		/// <summary>
		/// Maps the object's current x (not the argument's) across curveXStart..curveXEnd onto half
		/// a cosine wave scaled between curveYFloor and curveYPeak. For example, with start 0, end
		/// 10, floor 1 and peak 3: x 0 gives cos 0 = 1, value 2, y 3; x 5 gives cos π/2 = 0, y 2; x
		/// 10 gives y 1. reverseCurve shifts the angle by −π, so the height rises from the floor at
		/// the start to the peak at the end.
		/// </summary>
		private float GetYForX(Vector3 currentPosition) {
			float clampedX = Mathf.Clamp(transform.position.x,curveXStart,curveXEnd);
			float interpolation = (clampedX - curveXStart)/(curveXEnd - curveXStart) * Mathf.PI;

			if(reverseCurve) {
				clampedX = Mathf.Clamp(transform.position.x,curveXStart,curveXEnd);
				interpolation = (-Mathf.PI + (clampedX - curveXStart)/(curveXEnd - curveXStart) * Mathf.PI);
			}

			float value = Mathf.Cos(interpolation);

			value++;

			float newY = curveYFloor + ((value/2) * (curveYPeak - curveYFloor));
			// Keeps the result from going below the floor when the peak is set lower than it.
			newY = Mathf.Max(newY, curveYFloor);
			// The curve is only a lower limit, so the pointer may lift the ingredient higher.
			if(currentPosition.y > newY) {
				return currentPosition.y;
			}

			return newY;
		}

		protected virtual void OnMouseDown() {
			if(!enabled) {
				return;
			}

			state.IngredientTouched();
		}

		protected virtual void OnMouseUp() {
			if(!enabled) {
				return;
			}

			// Also reached from Update's hold-over timeout.
			if(overTargetObject) {
				UseIngredient();
			} else {
				ReturnToStart();
				state.IngredientReleased();
			}
			// Cleared so a later press starts off the target until a new trigger entry.
			overTargetObject = false;
		}

		protected virtual void OnTriggerEnter(Collider other) {
			if(other.gameObject == state.targetObject.gameObject) {
				overTargetObject = true;

				holdOverTimer = holdOverTime;
			}
		}

		protected virtual void OnTriggerExit(Collider other) {
			if(other.gameObject == state.targetObject.gameObject) {
				overTargetObject = false;
			}
		}

		protected void ReturnToStart() {
			Hashtable moveArgs = new Hashtable();
			moveArgs.Add("name","ReturnToStart");
			moveArgs.Add("position",startPosition);
			moveArgs.Add("time",0.5f);
			moveArgs.Add("easetype","easeInOutSine");
			iTween.MoveTo(this.gameObject,moveArgs);
		}

		protected virtual void UseIngredient() {
			Debug.Log("Use Ingredient");
			// Turning the collider off stops further mouse and trigger events during the pour.
			gameObject.GetComponent<Collider>().enabled = false;

			StartCoroutine(PourCoroutine());
		}

		/// <summary>
		/// Moves and turns to usePosition and waits the same 0.5s, triggers the held animator,
		/// waits fillDelay, starts the target's use animation with fillPercentage, waits pourTime,
		/// stops the animator, then slides 30 units right and waits 1s before reporting completion.
		/// With fillDelay 0.5 and pourTime 2, the pour takes 4s.
		/// </summary>
		protected virtual IEnumerator PourCoroutine() {
			Hashtable moveArgs = new Hashtable();
			moveArgs.Add("name","MoveToPourStart");
			moveArgs.Add("position",usePosition);
			moveArgs.Add("time",0.5f);
			moveArgs.Add("easetype","easeInOutSine");
			iTween.MoveTo(this.gameObject,moveArgs);

			Hashtable rotArgs = new Hashtable();
			rotArgs.Add("name","RotateToPourStart");
			rotArgs.Add("rotation",usePosition.eulerAngles);
			rotArgs.Add("time",0.5f);
			rotArgs.Add("easetype","easeInOutSine");
			iTween.RotateTo(this.gameObject,rotArgs);

			yield return new WaitForSeconds(0.5f);

			if(useAnimator != null) {
				useAnimator.enabled = true;
				useAnimator.SetTrigger("Empty");
				// A tiny manual Update makes the animator process the trigger now instead of on
				// its next frame.
				useAnimator.Update(0.00001f);
			}

			yield return new WaitForSeconds(fillDelay);

			state.targetObject.PlayUseAnimation(fillPercentage);

			yield return new WaitForSeconds(pourTime);

			if(useAnimator != null) {
				useAnimator.enabled = false;
			}

			MoveOffScreen();

			yield return new WaitForSeconds(1f);

			state.IngredientComplete(this.gameObject);
			gameObject.SetActive(false);
			// The release is reported after completion, when the object is already inactive.
			state.IngredientReleased();

			Debug.Log("CHILD");
		}

		/// <summary>
		/// Tilts to rotationDegree about z, and RotateBack returns to zero rotation; both take
		/// rotationTime.
		/// </summary>
		protected void RotateForward() {
			Hashtable rotArgs = new Hashtable();
			rotArgs.Add("name","RoteteForward");
			rotArgs.Add("rotation",new Vector3(0, 0, rotationDegree));
			rotArgs.Add("time",rotationTime);
			rotArgs.Add("easetype","easeInOutSine");
			iTween.RotateTo(this.gameObject,rotArgs);
		}

		protected void RotateBack() {
			Hashtable rotArgs = new Hashtable();
			rotArgs.Add("name","RotateBack");
			rotArgs.Add("rotation",Vector3.zero);
			rotArgs.Add("time",rotationTime);
			rotArgs.Add("easetype","easeInOutSine");
			iTween.RotateTo(this.gameObject,rotArgs);
		}

		protected void MoveOffScreen() {
			Hashtable moveArgs = new Hashtable();
			moveArgs.Add("name","MoveOffScreen");
			moveArgs.Add("position",transform.position + new Vector3(30,0,0));
			moveArgs.Add("time",1f);
			moveArgs.Add("easetype","easeInOutSine");
			iTween.MoveTo(this.gameObject,moveArgs);
		}

		/// <summary>
		/// Relies on the array of child particle systems cached in Start.
		/// </summary>
		protected void PlayStopParticles(bool play) {
			foreach(ParticleSystem particleSystem in _particleSystems) {
				if(play) {
					particleSystem.enableEmission = true;
				} else {
					particleSystem.enableEmission = false;
				}
			}
		}

		public virtual void PlaySound() {
			AudioController.Instance.PlayOneShotClip(ingredientSound,false,1f,0f);
		}
	}
}
