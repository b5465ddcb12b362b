/*
 * A pancake that falls at fixed speed until the stack catches it. It then eases into its slot,
 * which PamCakeController manages. While falling, Update moves the body down and, once the pancake
 * is below the despawn height, reports a miss and destroys it. Catching happens when the current
 * top pancake's trigger meets a falling one. AddToStack then makes it kinematic, plays the landing
 * animation and stores the stack index the controller returns. LateUpdate uses that index to
 * follow the slot and tilt toward the pancake below.
 */
using UnityEngine;

namespace Callarix.PamCake {
	public class FallingPancake : MonoBehaviour {
		public bool IsOnTop;

		[SerializeField]
		private Animator pancakeAnimator;
		[SerializeField]
		private GameObject glowEffect;

		[SerializeField]
		private GameObject landEffect;

		[SerializeField]
		public float fallSpeed;
		[SerializeField]
		private float bottomY;

		public bool Falling { get; protected set; }
		public bool Missed { get; protected set; }
		public bool Special;

		private int positionInStack;

		private Rigidbody2D body;

		// Use this for initialization
		private void Start() {
			Falling = true;
			body = GetComponent<Rigidbody2D>();
		}

		// Update is called once per frame
		private void Update() {
			if(Falling) {
				body.MovePosition(transform.position - new Vector3(0, fallSpeed * Time.deltaTime));
				if(transform.position.y < PamCakeController.Instance.GetDespawnHeight()) {
					PamCakeController.Instance.OnPancakeMissed(this);
					Destroy(gameObject);
				}
			} 
		}

		private void LateUpdate() {
			if(!Falling) {
				/* Get Tween Speed */
				float tweenSpeed = PamCakeController.Instance.GetTweenSpeedForPancake(positionInStack);

				// Each frame closes the fraction tweenSpeed × deltaTime of the gap, so motion
				// slows as the pancake nears its slot.
				transform.position = Vector3.Lerp(transform.position, PamCakeController.Instance.GetPositionForPancake(positionInStack), tweenSpeed * Time.deltaTime);

				// The bottom pancake has nothing beneath it and simply levels out.
				if (positionInStack == 0) {
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.identity, Time.deltaTime * 10);
				} else {
					/* Get Rotation */
					Vector3 diff = PamCakeController.Instance.GetPancakePosition(positionInStack - 1) - transform.position;
					diff.Normalize();
					float zRot = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

					float BALANCE_ROTATION = 8f;
					// For a pancake straight above its neighbour, diff points down, Atan2 gives
					// -90, and adding 90 yields 0. The tilt is then clamped to ±8 degrees.
					float desiredRotation = zRot + 90;
					if (desiredRotation > BALANCE_ROTATION) desiredRotation = BALANCE_ROTATION;
					else if (desiredRotation < -BALANCE_ROTATION) desiredRotation = -BALANCE_ROTATION;

					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, desiredRotation), Time.deltaTime * 10);
				}
			}
		}

		public void Disappear() {
			StartCoroutine(DisappearRoutine());
		}

		private System.Collections.IEnumerator DisappearRoutine() {
			// Clearing Falling stops the fall and the miss check while the 0.2 s shrink plays
			// before destruction.
			iTween.ScaleTo(gameObject, Vector3.zero, 0.2f);
			Falling = false;
			yield return new WaitForSeconds(0.2f);
			Destroy(gameObject);
		}
	
		public void AddToStack() {
			// Once the game has stopped, the pancake is not stacked and keeps falling.
			if (!PamCakeController.Instance.GameRunning) return;

			IsOnTop = true;
			Falling = false;

			body.bodyType = RigidbodyType2D.Kinematic;
			body.angularVelocity = 0;
			body.velocity = new Vector2();

			if(glowEffect != null)
				glowEffect.SetActive(false);

			if(Special && landEffect != null) {
				landEffect.SetActive(true);
				Invoke("TurnOffCatch", 2);
			}
				
			// The landing side is judged against the pancake on top before this one is added to
			// the stack.
			if (PamCakeController.Instance.GetTopPancakePosition().x > transform.position.x) {
				pancakeAnimator.SetInteger("side", -1);
			} else {
				pancakeAnimator.SetInteger("side", 1);
			}
			pancakeAnimator.SetTrigger("land");

			positionInStack = PamCakeController.Instance.AddPancakeToStack(this);
		}

		private void TurnOffCatch() {
			landEffect.SetActive(false);
		}

		public void OnTriggerEnter2D(Collider2D other) {
			// Only a resting top pancake catches. Giving up IsOnTop afterwards leaves the newly
			// landed pancake as the only catcher.
			if (Falling || !IsOnTop || !PamCakeController.Instance.GameRunning || other.gameObject == gameObject) return;

			FallingPancake fallingPancake = other.GetComponent<FallingPancake>();
			if (fallingPancake != null && fallingPancake.Falling) {
				fallingPancake.AddToStack();
				IsOnTop = false;
			}
		}

		public void OnCollisionEnter2D(Collision2D collision) {
			if (!Falling || collision.gameObject.gameObject == gameObject) return;

			// The contact point is moved into local space, so a hit left of centre gives tumble
			// side -1.
			Vector3 localPoint = transform.worldToLocalMatrix.MultiplyPoint3x4(collision.contacts[0].point);
			if (localPoint.x < 0) {
				pancakeAnimator.SetInteger("side", -1);
			} else {
				pancakeAnimator.SetInteger("side", 1);
			}
			pancakeAnimator.SetTrigger("tumble");
		}

		public void OnTriggerStay2D(Collider2D other) {
			// Forwarding stay events catches a falling pancake that already overlaps when this one
			// becomes the top.
			OnTriggerEnter2D(other);
		}
			
	}
}
