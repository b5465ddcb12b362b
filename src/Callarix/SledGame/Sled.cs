/*
 * Drives the player's sled each physics step. While the game runs, Update samples the mouse and
 * FixedUpdate picks exactly one behaviour (ending, crashing, landing, rolling as a snowball,
 * ground or air) before Move applies forward speed. Ground contact arrives from IsGroundedTrigger
 * through the two GroundCheck methods, and the UpsideDown flag signals a crash. A crash swaps the
 * skidoo colliders for a growing snowball for snowBallTime seconds. ExitSnowBall then rights the
 * sled on the slope and grants a flashing invulnerability period, while score and end-of-game
 * events go to SledGameController.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TorvaRa;

namespace Callarix.SledGame
{
	public class Sled : MonoBehaviour
	{
		[SerializeField] private Transform skidoo;
		[SerializeField] private Collider2D[] skidooColliders;
		[SerializeField] private Animator[] obralioAnimators;
		private Animator currentObralio;

		[SerializeField] private float groundSpeed;
		[SerializeField] private float airSpeed;
		[SerializeField] private float maxVelocity;
		[SerializeField] private float acceleration;
		[SerializeField] private float selfRightSpeed;
		[SerializeField] private float jumpForce;
		[SerializeField] private float flipSpeed;
		[SerializeField] private float rollSpeed;
		[SerializeField] private UpsideDown upsideDown;

		[SerializeField, Header("Snowball")] private Transform snowBall;
		[SerializeField] private GameObject snowBallTrail;
		[SerializeField] private GameObject snowBallExplode;
		[SerializeField] private float snowBallTime;
		[SerializeField] private float snowBallScale;
		[SerializeField] private float invulnerabilityTime;
		[SerializeField] private Renderer[] flashingRenderers;

		[SerializeField, Header("Audio")] private AudioClip slideLoop;
		[SerializeField] private AudioClip jump;
		[SerializeField] private AudioClip land;
		[SerializeField] private AudioClip crash;
		[SerializeField] private AudioClip[] obralioVoices;
		private AudioSource slideAudioSource;



		private Rigidbody2D body2d;
		private bool grounded;
		private float speed;
		private float snowBallTimeLeft;
		private float invulnerableTimeLeft;
		private float airTime;
		private float velocity;
		private bool didFlip;
		private bool started;
		private bool stopping;
		private bool stopped;
		private bool landing;
		private Vector2 surfaceNormal;
		private bool jumpPressed;
		private ParticleSystem[] sledParticles;

		/// <summary>
		/// Starts the slide loop muted so StartMoving only has to raise its volume; particles stay
		/// off until movement starts.
		/// </summary>
		private void Start ()
		{
			body2d = GetComponent<Rigidbody2D>();
			slideAudioSource = MKAudioManager.Play(slideLoop, true, 1, -1, Vector3.zero);
			slideAudioSource.volume = 0;

			// Picks one rider at random and hides the rest; obralioAnimators must not be empty.
			currentObralio = obralioAnimators[UnityEngine.Random.Range(0, obralioAnimators.Length)];
			foreach (Animator obralioAnimator in obralioAnimators)
			{
				obralioAnimator.gameObject.SetActive(currentObralio == obralioAnimator);
			}

			sledParticles = GetComponentsInChildren<ParticleSystem>();
			flashingRenderers = GetComponentsInChildren<Renderer>();
			EnableParticles(false);
			landing = false;
		}
		
		
		/// <summary>
		/// Removes all rigidbody constraints so physics can carry the sled;
		/// SledGameController.StartGame calls this when play begins.
		/// </summary>
		public void StartMoving ()
		{
			started = true;
			body2d.constraints = RigidbodyConstraints2D.None;

			slideAudioSource.clip = slideLoop;
			slideAudioSource.Play();
			slideAudioSource.volume = 1;
			EnableParticles(true);
		}
		
		/// <summary>
		/// Cancels any snowball and invulnerability at once and sets stopping, after which
		/// FixedUpdate sends every step to EndGameUpdate and no longer calls Move.
		/// </summary>
		public void StartStopping ()
		{
			if (snowBallTimeLeft > 0)
			{
				snowBallTimeLeft = 0;
				ExitSnowBall();
			}
			invulnerableTimeLeft = 0;

			groundSpeed = 0;
			airSpeed = 0;
			
			stopping = true;
		}
		
		/// <summary>
		/// Invoked by name 2.5 s after EndGameUpdate reports completion; only X is frozen, so the
		/// sled can still settle vertically.
		/// </summary>
		protected void CompletelyStop ()
		{
			body2d.velocity = Vector2.zero;
			body2d.constraints = RigidbodyConstraints2D.FreezePositionX;

			EnableParticles(false);
		}
		
		private void Update ()
		{
			slideAudioSource.mute = !SledGameController.Instance.IsGameRunning;
			if (! SledGameController.Instance.IsGameRunning)
				return;
			// jumpPressed reflects the button being held, not a single press, and is consumed in
			// FixedUpdate; clicks over UI are ignored.
			jumpPressed = Input.GetMouseButton(0) && !InputHelper.IsPointerOverUI();
		}
		
		private void FixedUpdate ()
		{
			if (! SledGameController.Instance.IsGameRunning)
				return;

			// The downward ray onto the Background layer supplies the slope normal that Jump uses;
			// when nothing is hit within 100 units, the previous normal is kept.
			RaycastHit2D frontCast = Physics2D.Raycast(transform.position, -Vector2.up, 100, 1 << LayerMask.NameToLayer("Background"));
			if (frontCast)
			{
				surfaceNormal = frontCast.normal;
			}

			// Before StartMoving or after the final stop, only rotation is managed: a tilt of z =
			// 180 lies between 90 and 300 degrees and is spun by Flip, while z = 45 or 330 is left
			// alone.
			if (!started || stopped)
			{
				if (snowBallTimeLeft <= 0)
				{
					if (transform.rotation.eulerAngles.z > 90f) {
						if (transform.rotation.eulerAngles.z < 300f) {
							this.Flip();
						}
					}
				}
				return;
			}
			
			// The order sets priority: stopping beats everything, and a crash beats landing.
			// Landing takes one step before ground or air logic resumes.
			if (stopping)
				EndGameUpdate();
			else if (upsideDown.upsideDown && !grounded)
				StartSnowBall();
			else if (landing)
				LandSled();
			else if (snowBallTimeLeft > 0)
				SnowBall();
			else if (grounded)
				GroundUpdate();
			else
				AirbourneUpdate();
			
			// InvulnerableUpdate reads this countdown to decide when to stop flashing.
			if (invulnerableTimeLeft > 0)
				invulnerableTimeLeft -= Time.deltaTime;
			
			if (!stopping)
				Move();
		}

		/// <summary>
		/// Because jumpPressed is a held state, Jump can add force on consecutive steps until the
		/// ground trigger reports an exit.
		/// </summary>
		protected void GroundUpdate ()
		{
			slideAudioSource.volume = Mathf.Lerp(slideAudioSource.volume, 1, Time.deltaTime * 5);
			if (jumpPressed)
				Jump();
		}

		/// <summary>
		/// In the air, holding the button spins the sled; otherwise it self-rights while falling
		/// and damps its spin while rising.
		/// </summary>
		protected void AirbourneUpdate ()
		{
			slideAudioSource.volume = Mathf.Lerp(slideAudioSource.volume, 0, Time.deltaTime * 5);
			CheckAirTime();
			if (jumpPressed)
				Flip();
			else if (body2d.velocity.y < 0)
				SelfRight();
			else
				StopSpinning();
		}

		protected void StopSpinning ()
		{
			body2d.angularVelocity = Mathf.Lerp(body2d.angularVelocity, 0, Time.deltaTime * 5);
		}

		/// <summary>
		/// Velocity loses 1% per step; from 30 units/s it drops below 15 after about 69 steps. Once
		/// grounded below that speed, x is pinned at 15, stopped is set, completion is reported and
		/// CompletelyStop is scheduled.
		/// </summary>
		protected void EndGameUpdate ()
		{
			if (transform.rotation.eulerAngles.z > 90f)
			{
				if (transform.rotation.eulerAngles.z < 300f)
				{
					Flip();
				}
			}

			slideAudioSource.volume = Mathf.Lerp(slideAudioSource.volume, 1, Time.deltaTime * 5);
			body2d.velocity *= .99f;
			if (body2d.velocity.x < 15 && grounded)
			{
				slideAudioSource.volume = 0;
				body2d.velocity = new Vector2(15, 0);
				stopped = true;
				currentObralio.SetTrigger("Spinout");
				PlayObralioWoo(1);
				SledGameController.Instance.OnGameComplete();

				Invoke("CompletelyStop", 2.5f);
			}
		}

		/// <summary>
		/// Runs once per touchdown, since landing is set only on first ground contact. It awards a
		/// recorded flip and plays the land sound only after at least 0.25 s aloft.
		/// </summary>
		private void LandSled ()
		{
			if (didFlip)
			{
				SledGameController.Instance.OnDoFlip();
				PlayObralioWoo(.7f);
			}
			didFlip = false;
			currentObralio.SetTrigger("ExitJump");
			if (airTime >= .25f)
			{
				MKAudioManager.Play(land, false, 1, -1, Vector3.zero);
			}
			landing = false;
		}

		/// <summary>
		/// Hides the renderers for 0.05 s of every 0.25 s cycle. The loop checks the timer only
		/// after re-enabling them, so it ends with the renderers visible.
		/// </summary>
		protected IEnumerator InvulnerableUpdate ()
		{
			while (invulnerableTimeLeft > 0)
			{
				yield return new WaitForSeconds(.2f);
				foreach (Renderer r in flashingRenderers)
				{
					r.enabled = false;
				}
				yield return new WaitForSeconds(.05f);
				foreach (Renderer r in flashingRenderers)
				{
					r.enabled = true;
				}

			}
		}

		/// <summary>
		/// Speed eases toward the ground or air target and acts as a floor for x velocity, and the
		/// vector is then clamped to maxVelocity. For example, speed 8 and velocity (5, -3) give
		/// (8, -3), length about 8.54, which is unchanged when maxVelocity is 10.
		/// </summary>
		protected void Move ()
		{
			speed = Mathf.Lerp(speed, grounded ? groundSpeed : airSpeed, Time.deltaTime * acceleration);
			body2d.velocity = Vector3.ClampMagnitude(new Vector2(Mathf.Max(body2d.velocity.x, speed), body2d.velocity.y), maxVelocity);
		}
		
		protected void Jump ()
		{
			MKAudioManager.Play(jump, false, 1, -1, Vector3.zero);
			
			// The push follows the slope normal, so on a slant part of it goes forward; after
			// DisableJumpTrigger sets jumpForce to 0, only the sound remains.
			body2d.velocity += surfaceNormal.normalized * jumpForce;
		}
		
		/// <summary>
		/// A flip is recorded once z passes through 100–180 degrees; didFlip is cleared on landing
		/// or crash.
		/// </summary>
		protected void Flip ()
		{
			body2d.angularVelocity = Mathf.Lerp(body2d.angularVelocity, flipSpeed, Time.deltaTime * 5);
			if (!didFlip)
			{
				if (transform.eulerAngles.z > 100f)
				{
					if (transform.eulerAngles.z < 180f)
					{
						didFlip = true;
						Debug.Log("didFlip = true");
					}
				}
			}
		}

		/// <summary>
		/// Skips while angular velocity exceeds 50 degrees/s. A level normal (0,1) gives asin(1) =
		/// 90 and a target of 0; a normal (0.5, 0.866) gives 60 − 90 = −30.
		/// </summary>
		protected void SelfRight ()
		{
			if (body2d.angularVelocity > 50f)
				return;
			RaycastHit2D frontCast = Physics2D.Raycast(transform.position, -Vector2.up, 100, 1 << LayerMask.NameToLayer("Background"));
			if (frontCast.collider != null)
			{
				float currentAngle = body2d.rotation;
				float targetAngle = Mathf.Asin(frontCast.normal.y) * Mathf.Rad2Deg - 90;
				if (frontCast.normal.x < 0)
				{
					targetAngle = -targetAngle;
				}
				
				float newAngle = Quaternion.Slerp(Quaternion.Euler(0, currentAngle, 0), Quaternion.Euler(0, targetAngle, 0), selfRightSpeed * Time.deltaTime).eulerAngles.y;
				body2d.MoveRotation(newAngle);
			}
		}

		public void OnCollectGift ()
		{

		}

		/// <summary>
		/// Counts up to 0.25 s per airborne stretch; crossing that mark once starts the jump
		/// animation and voices the rider 33% of the time.
		/// </summary>
		protected void CheckAirTime ()
		{
			if (airTime >= .25f || grounded || snowBallTimeLeft > 0)
				return;
			airTime += Time.deltaTime;
			if (airTime >= .25f)
			{
				PlayObralioWoo(.33f);
				currentObralio.SetTrigger("StartJump");
				currentObralio.ResetTrigger("ExitJump");
			}
		}

		protected void PlayObralioWoo (float chance)
		{
			// Random.Range for floats includes 1, so chance 1 always plays; obralioVoices must not
			// be empty.
			if (UnityEngine.Random.Range(0f, 1f) > chance)
				return;
			MKAudioManager.Play(obralioVoices[UnityEngine.Random.Range(0, obralioVoices.Length)], false, 1, -1, Vector3.zero);
		}

		/// <summary>
		/// The guards stop a crash from retriggering during a snowball or invulnerability; turning
		/// the explosion off and then on restarts it.
		/// </summary>
		protected void StartSnowBall ()
		{
			if (snowBallTimeLeft > 0 || invulnerableTimeLeft > 0)
				return;

			SledGameController.Instance.OnSledCrash();
			Debug.Log("crash");
			didFlip = false;
			MKAudioManager.Play(crash, false, .5f, -1, Vector3.zero);
			foreach (Collider2D col in skidooColliders)
			{
				col.enabled = false;
			}
			upsideDown.gameObject.SetActive(false);
			upsideDown.upsideDown = false;

			snowBall.gameObject.SetActive(true);
			snowBall.localScale = Vector3.zero;
			snowBallTrail.SetActive(true);
			snowBallExplode.SetActive(false);
			snowBallExplode.SetActive(true);
			snowBallTimeLeft = snowBallTime;
			currentObralio.SetTrigger("StartSnowBall");
			landing = false;
		}

		protected void SnowBall ()
		{
			snowBallTimeLeft -= Time.deltaTime;
			if (snowBallTimeLeft <= 0)
			{
				ExitSnowBall();
			}
			else
			{
				// Negative torque rolls the ball clockwise while its scale grows toward
				// snowBallScale.
				body2d.AddTorque(-rollSpeed * Time.deltaTime);
				snowBall.localScale = Vector3.Lerp(snowBall.localScale, (Vector3.one * snowBallScale), Time.deltaTime * 10);
			}
		}

		protected void ExitSnowBall ()
		{
			foreach (Collider2D col in skidooColliders)
			{
				col.enabled = true;
			}
			body2d.angularVelocity = 0;
			// Lifts the sled 2 units before casting so the ray starts above the terrain; the
			// rotation then matches the slope below, or is level with no hit.
			transform.position += new Vector3(0, 2, 0);
			RaycastHit2D ray = Physics2D.Raycast(transform.position, -Vector2.up, 100, 1 << LayerMask.NameToLayer("Background"));
			if (ray.collider != null)
			{
				float targetAngle = Mathf.Asin(ray.normal.y) * Mathf.Rad2Deg - 90;
				if (ray.normal.x < 0)
				{
					targetAngle = -targetAngle;
				}
				transform.rotation = Quaternion.Euler(0, 0, targetAngle);
			}
			else
			{
				transform.rotation = Quaternion.identity;
			}
			invulnerableTimeLeft = invulnerabilityTime;
			StartCoroutine(InvulnerableUpdate());

			upsideDown.gameObject.SetActive(true);
			snowBallExplode.SetActive(false);
			snowBallExplode.SetActive(true);
			snowBallTrail.SetActive(false);
			snowBall.gameObject.SetActive(false);
			currentObralio.SetTrigger("ExitSnowBall");
		}

		protected void EnableParticles (bool enabled)
		{
			for (int i = 0; i < sledParticles.Length; i++) {
				if (enabled) {
					sledParticles[i].Play();
				}
				else {
					sledParticles[i].Stop();
				}
			}
		}

		/// <summary>
		/// Triggers are matched by GameObject name. SkiRockTop gives a free jump only when airborne
		/// and not a snowball, and SkiRock goes through StartSnowBall's guards.
		/// </summary>
		protected void OnTriggerEnter2D (Collider2D col) {
			if (col.name == "EndGameTrigger")
			{
				this.StartStopping();
			}
			else if (col.name == "SkiRockTop" && !grounded && snowBallTimeLeft <= 0)
			{
				Jump();
			}
			else if (col.name == "SkiRock")
			{
				StartSnowBall();
			}
			else if (col.name == "DisableJumpTrigger")
			{
				jumpForce = 0;
			}
		}

		/// <summary>
		/// The !grounded checks make the landing and the particle restart fire only on the first
		/// contact step, and no landing is queued mid-snowball.
		/// </summary>
		public void TriggerStay2DGroundCheck ()
		{
			if (!grounded && snowBallTimeLeft <= 0)
			{
				landing = true;
			}
			if (!grounded && started)
			{
				this.EnableParticles(true);
			}
			grounded = true;
		}

		public void TriggerExit2DGroundCheck ()
		{
			EnableParticles(false);
			grounded = false;
			// Resetting here lets CheckAirTime count the next flight from zero.
			airTime = 0;
		}
	}
}
