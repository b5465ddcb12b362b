/*
 * Holds the ball's physics state and the effects that follow from it. FixedUpdate snaps any speed
 * under 0.1 to zero and freezes rotation. The onStopCheck flag makes OnBallStopped fire once on
 * the first still step after motion. While moving, a child object is spun to look like rolling.
 * Entering a trigger reflects the velocity off the wall found by raycast and adds obstacle quest
 * progress. ApplyForce is the shot entry point that Controls calls.
 */
using DG.Tweening;
using TorvaRa;
using System.Collections;
using UnityEngine;

namespace Callarix.MiniGolf {
	public class GolfBall : MonoBehaviour {
		public float Radius { get; private set; }
		public BoxCollider FrontCollider { get; private set; }

		private Rigidbody ballRigidbody;

		[SerializeField]
		private AudioClip hitSound;

		[SerializeField]
		private GameObject appearParticle;

		[SerializeField]
		private GameObject googy;

		[SerializeField]
		private float rollMultiplier;

		private void Awake() {
			ballRigidbody = GetComponent<Rigidbody>();
			FrontCollider = GetComponent<BoxCollider>();
			// The collider's z size serves as the radius that offsets wall raycasts here and in
			// LineRaycaster.
			Radius = FrontCollider.size.z;

			appearParticle.SetActive(true);
		}

		private void OnDisable() {
			appearParticle.SetActive(false);
		}

		public bool IsMoving => ballRigidbody.velocity.magnitude > 0.01f;

		private bool onStopCheck;
		private void FixedUpdate() {
			if(ballRigidbody.velocity.magnitude < 0.1f) {
				ballRigidbody.velocity = Vector3.zero;
				ballRigidbody.freezeRotation = true;

				// The flag starts false, so a ball that has never moved does not report a stop.
				if (onStopCheck) {
					MiniGolfController.Instance.OnBallStopped();

					googy.transform.DOLocalRotate(new Vector3(0, googy.transform.localRotation.y, googy.transform.localRotation.z), 0.5f);

					onStopCheck = false;
				}
			} else {
				onStopCheck = true;
				// The roll angle is speed times rollMultiplier times the step length. At speed 2,
				// multiplier 90 and a 0.02 s step, that is 3.6 degrees.
				googy.transform.RotateAround(googy.transform.position, transform.right, ballRigidbody.velocity.magnitude * rollMultiplier * Time.fixedDeltaTime);
			}
		}

		public void OnTriggerEnter(Collider collider) {
			// Coin triggers and contacts slower than 0.15 cause no bounce.
			if (collider.CompareTag("Coin")) return;
            
			float velocityMagnitude = ballRigidbody.velocity.magnitude;
			if (velocityMagnitude < 0.15f) return;
			Vector3 normal = CalculateSurfaceNormal();
			if (normal == Vector3.zero) return;

			// Reflect mirrors only the direction, and multiplying by the old magnitude keeps the
			// speed unchanged.
			Vector3 newVelocity = Vector3.Reflect(ballRigidbody.velocity.normalized, normal.normalized) * velocityMagnitude;

			StartCoroutine(UpdateVel(newVelocity, normal));
            
            QuestController.Instance.AddProgressCurrentGame(ObjectiveType.MiniGolf_ObstaclesSingle, 1);
            QuestController.Instance.AddProgressCurrentGame(ObjectiveType.MiniGolf_ObstaclesCumulative, 1);
		}

		private IEnumerator UpdateVel(Vector3 vel, Vector3 normal) {
			// The ball halts at once and gets the reflected velocity after the next physics step,
			// then turns to face its new heading.
			ballRigidbody.velocity = Vector3.zero;
			yield return new WaitForFixedUpdate();
			ballRigidbody.velocity = vel;
			transform.LookAt(transform.position + vel);
		}

		private Vector3 CalculateSurfaceNormal() {
			Vector3 normal = ballRigidbody.velocity.normalized;
			if(normal.magnitude == 0) {
				return Vector3.zero;
			}
			// The ray starts one radius behind the ball along its travel and reaches 1 + Radius on
			// the Ground layer. A miss returns zero, which OnTriggerEnter treats as no bounce.
			if (Physics.Raycast(transform.position - normal * Radius, normal, out RaycastHit hit, 1 + Radius, 1 << LayerMask.NameToLayer("Ground"))) {
				return hit.normal;
			} else {
				Debug.LogError("No wall found");
				return Vector3.zero;
			}

		}

		public void ApplyForce(float power, Vector3 directionNormal) {
			Vector3 dir = directionNormal * power;
			// VelocityChange ignores mass. Unfreezing rotation undoes the freeze FixedUpdate
			// applied at rest.
			ballRigidbody.AddForce(dir, ForceMode.VelocityChange);
			ballRigidbody.freezeRotation = false;

			MKAudioManager.Play(hitSound);
		}
	}
}
