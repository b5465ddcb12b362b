/*
 * Forms the base for a held tool that works an ingredient: it tweens in, keeps a looping sound
 * ready, and tells the shared CupcakeShopState when it is pressed, released and finished.
 * Subclasses drive the work from OnMouseDrag, count timeLeft down from interactionTime, and call
 * Complete, which locks dragging, sends the object off screen and destroys it. The base drag
 * handler only checks the pause state.
 */
using UnityEngine;
using System.Collections;

namespace Callarix.CupcakeShop {
	public class CupcakeMixingObject : MonoBehaviour {
		[SerializeField] protected CupcakeShopState state;
		[SerializeField] protected AudioClip ingredientSound;

		protected GameObject mixingBowl;
		protected Vector3 screenPoint;
		protected Vector3 currentScreenPoint;
		protected Vector3 currentPosition;
		protected Vector3 dragStartPosition;
		protected Vector3 defaultPosition;
		protected bool _hasTouchedMixingObject;
		protected bool _hasRegisteredBowl;
		protected bool canDrag = true;
		protected float timeLeft;
		protected AudioSource audioSource;

		[SerializeField] protected Transform enterToPosition;
		[SerializeField] protected float interactionTime = 3f;
		[SerializeField] protected float floatY = -0.3f;
		[SerializeField] protected float movementAllowance = 1.1f;
		[SerializeField] protected bool moveUpOnExit;

		/// <summary>
		/// Resets the drag lock, the bowl reference and the time budget; Start calls it, and
		/// calling it again lets the object be reused.
		/// </summary>
		public void Initialize() {
			canDrag = true;
			mixingBowl = null;
			timeLeft = interactionTime;
		}

		protected virtual void Awake() {

		}

		protected virtual void Start() {
			Initialize();

			GameObject newSource = new GameObject("AudioSource");
			newSource.transform.parent = transform;

			audioSource = newSource.AddComponent<AudioSource>();
			audioSource.clip = ingredientSound;
			audioSource.loop = true;
			// Play followed by Pause leaves the loop cued at its start, so subclasses can UnPause
			// it while the tool is worked.
			audioSource.Play();
			audioSource.Pause();

			if(enterToPosition != null) {
				defaultPosition = enterToPosition.position;
			
				Hashtable moveArgs = new Hashtable();
				moveArgs.Add("position",enterToPosition.position);
				moveArgs.Add("time",1f);
				moveArgs.Add("easetype","easeInOutSine");
				iTween.MoveTo(this.gameObject,moveArgs);

				Hashtable rotArgs = new Hashtable();
				rotArgs.Add("rotation",enterToPosition.eulerAngles);
				rotArgs.Add("time",1f);
				rotArgs.Add("easetype","easeInOutSine");
				iTween.RotateTo(this.gameObject,rotArgs);
			} else {
				defaultPosition = transform.position;
			}
		}

		protected virtual void OnTriggerEnter(Collider other) {

		}

			
		protected virtual void Update() {
			
		}

		protected virtual void OnMouseDown() {
			if(MasterController.Instance.GamePaused) {
				return;
			}
			
			state.IngredientTouched();

			dragStartPosition = transform.position;
			// Subclasses use this point's z as the depth for turning pointer positions into world
			// points at the object's distance.
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			_hasTouchedMixingObject = true;
		}

		protected virtual void OnMouseUp() {
			// Release is reported without the pause check that press and drag make.
			state.IngredientReleased();
		}

		protected virtual void OnMouseDrag() {
			if(MasterController.Instance.GamePaused) {
				return;
			}
		}

		protected virtual void MoveOffScreen() {
			Hashtable moveArgs = new Hashtable();
			// moveUpOnExit sends the object 30 units up instead of 30 units right.
			if(moveUpOnExit) {
				moveArgs.Add("position",transform.position + new Vector3(0,30,0));
			} else {
				moveArgs.Add("position",transform.position + new Vector3(30,0,0));
			}
			moveArgs.Add("time",1f);
			moveArgs.Add("easetype","easeInOutSine");
			iTween.MoveTo(this.gameObject,moveArgs);
		}

		protected virtual void Complete() {
			StartCoroutine(CompleteCoroutine());
		}

		private IEnumerator CompleteCoroutine() {
			// Dragging stops as soon as completion begins.
			canDrag = false;
			
			yield return new WaitForSeconds(1f);

			MoveOffScreen();

			// The 1.5s wait covers the 1s exit tween before the object is reported and destroyed.
			yield return new WaitForSeconds(1.5f);

			state.IngredientComplete(this.gameObject);

			Destroy(this.gameObject);
		}

		public virtual void PlaySound() {
			AudioController.Instance.PlayOneShotClip(ingredientSound,false,1f,0f);
		}
	}
}
