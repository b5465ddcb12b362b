using UnityEngine;
using System.Collections;

namespace Callarix.ItemHunt
{
	/// <summary>
	/// Moves toward a target point by turning first and then pushing the rigidbody along its
	/// facing. The player steers by pointer and rivals steer by nearest collectable. Speed is kept
	/// in [0, maxSpeed].
	/// </summary>
	public class ItemHuntCharacter : MonoBehaviour
	{
		[SerializeField] private Animator animator;			// Animator component

		[SerializeField] public bool isPlayer;				// Is this the controllable character?
		[SerializeField] private float turnSpeed;			// Rotation speed
		[SerializeField] private float acceleration;		// Acceleration
		[SerializeField] private float deceleration;		// Deceleration
		[SerializeField] private float minSpeed;			// Minimum speed
		[SerializeField] private float maxSpeed;			// Maximum speed

		[SerializeField] private Rigidbody body;			// Character body

		[SerializeField] private float searchDistance;		// Distance between character and target
		[SerializeField] private float checkTime;			// Time between checks

		private ItemHuntCollectable[] collectables;			// All collectables

		private ItemHuntCollectable targetCollectable = null;		// Closest collectable
		private Vector3 targetPoint;						// Target point if no collectables
		private bool bumped = false;						// Bump animation is playing

		/// <summary>
		/// Starts at zero so the first AI check after the start delay runs at once.
		/// </summary>
		private float checkTimeLeft = 0;					// Time left until next check
		private Plane groundPlane;							// Used during raycast

		/// <summary>
		/// Staggers the rivals so they don't all set off on the same frame.
		/// </summary>
		private float randomStartDelay;						// Start delay
		private bool validTouch;

		protected void Start()
		{
			animator = GetComponentInChildren<Animator>();
			groundPlane = new Plane(Vector3.up, 0.0f);

			collectables = FindObjectsOfType<ItemHuntCollectable>();
			randomStartDelay = Random.Range(0.75f, 1.25f);

			UpdateTarget();
		}

		protected float TurnToPoint(Vector3 point)
		{
			// Face target
			float targetRot = GetAngleToPoint(point);

			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0, targetRot, 0), turnSpeed * Time.deltaTime);

			return targetRot;
		}

		protected float GetAngleToPoint(Vector3 point)
		{
			// Points from the target back to the character, which is why the angle formula below
			// subtracts from -90.
			Vector3 targetVec = (transform.position - point);
			targetVec.Normalize();

			// Angle between character and target
			float targetRot = -90f - Mathf.Atan2(targetVec.z, targetVec.x) * Mathf.Rad2Deg;

			return targetRot;
		}

		/// <summary>
		/// The animator speed is a 0..1 ratio. For example, 6 divided by a maxSpeed of 12 gives
		/// 0.5. A maxSpeed of zero would divide by zero.
		/// </summary>
		public void Update()
		{
			// Game controller not running or bumped; slows down until it stops
			if (!ItemHuntController.Instance.IsGameRunning || bumped)
			{
				Decelerate();
				animator.SetFloat("Speed", body.velocity.magnitude / maxSpeed);
				return;
			}

			if (isPlayer)
				PlayerUpdate();
			else
				AIUpdate();
			
			// Set animator speed
			animator.SetFloat("Speed", body.velocity.magnitude / maxSpeed);
		}

		protected void PlayerUpdate()
		{
			// Raycast
			if (Input.GetMouseButtonDown(0))
				validTouch = !InputHelper.IsPointerOverUI();
			if (Input.GetMouseButton(0) && (validTouch || !InputHelper.IsPointerOverUI()))
			{
				validTouch = true;

				Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
				float rayDis;

				// Acceleration
				if (groundPlane.Raycast(ray, out rayDis))
				{
					TurnToPoint(ray.GetPoint(rayDis));
					Accelerate();
				}
			}
			else
			{
				Decelerate();
			}
		}

		/// <summary>
		/// Rivals re-pick a target only when they have none. Otherwise the collectable's callback
		/// re-picks when it moves.
		/// </summary>
		protected void AIUpdate()
		{
			randomStartDelay -= Time.deltaTime;
			if (randomStartDelay > 0)
				return;
			
			checkTimeLeft -= Time.deltaTime;
			if (checkTimeLeft <= 0 && targetCollectable == null)
			{
				checkTimeLeft = checkTime;
				UpdateTarget();
			}

			// Accelerate or decelerate
			if (CheckFrontClear() || body.velocity.magnitude < minSpeed)
			{
				if (targetCollectable != null)
				{
					// Face target
					float targetRot = TurnToPoint(targetCollectable.transform.position);

					float rot = transform.eulerAngles.y - targetRot;
					float dis = Vector3.Distance(transform.position, targetCollectable.transform.position);

					// Get closest full rotation
					while (rot > 180)
						rot -= 360;
					while (rot < -180)
						rot += 360;
					
					// Accelerate if facing close enough to target
					if (Mathf.Abs(rot) < Mathf.Lerp(10, 160, dis / searchDistance))
					{
						Accelerate();
					}
					else
					{
						Decelerate();
					}
				}
				else
				{
					TurnToPoint(targetPoint);
					Accelerate();
				}
			}
			else
			{
				// targetRot and rot are computed here, but only the sidestep turn below uses a
				// result.
				float targetRot = 0.0f;

				// Angle between character and target
				if (targetCollectable != null)
				{
					targetRot = GetAngleToPoint(targetCollectable.transform.position);
				}
				else
				{
					targetRot = GetAngleToPoint(targetPoint);
				}
				

				float rot = transform.eulerAngles.y - targetRot;

				// Get closest full rotation
				while (rot > 180)
					rot -= 360;
				while (rot < -180)
					rot += 360;
				
				// Face target
				TurnToPoint(transform.TransformPoint(transform.forward - new Vector3(1, 0 , 0)));
				Decelerate();
			}
		}

		protected void Accelerate()
		{
			body.velocity += transform.forward * acceleration * Time.deltaTime;
			body.velocity = Vector3.ClampMagnitude(body.velocity, maxSpeed);
		}

		protected void Decelerate()
		{
			// Avoids normalizing a zero vector.
			if (body.velocity.magnitude == 0)
				return;

			body.velocity -= body.velocity.normalized * deceleration * Time.deltaTime;
			// Snaps small speeds to zero, since subtracting a fixed step would otherwise overshoot
			// and make the velocity jitter.
			if (body.velocity.magnitude < 0.1f)
				body.velocity = Vector3.zero;
		}

		protected bool CheckFrontClear()
		{
			// Check for any objects in front
			Ray ray = new Ray(transform.position, transform.forward);
			RaycastHit hit;
			// Only a collectable counts as clear. Any other hit within 5 units, using a
			// 2.5-unit-radius sphere, blocks the path.
			if (Physics.SphereCast(ray, 2.5f, out hit, 5.0f))
			{
				return hit.transform.GetComponent<ItemHuntCollectable>() != null;
			}

			return true;
		}

		protected void UpdateTarget()
		{
			// Unregister & reset previous target
			if (targetCollectable != null)
			{
				// Unregisters before choosing again so the callback isn't stacked on an old
				// target.
				targetCollectable.UnRegister(UpdateTarget);
			}
			targetCollectable = null;

			float dis = float.MaxValue;

			// Find new target
			for (int i = 0; i < collectables.Length; i++)
			{
				float thisDis = Vector3.Distance(transform.position, collectables[i].transform.position);
				// Collectables beyond searchDistance are ignored. If none is in range, a random
				// point is chosen instead.
				if (thisDis < searchDistance && thisDis < dis)
				{
					targetCollectable = collectables[i];
					dis = thisDis;
				}
			}

			// Register to new target 
			if (targetCollectable != null)
			{
				targetCollectable.Register(UpdateTarget);
			}
			else
			{
				// No target found; move to random point
				targetPoint = new Vector3(Random.Range(-40, 40), transform.position.y, Random.Range(-ItemHuntController.Instance.arenaSize, ItemHuntController.Instance.arenaSize));
			}
		}

		public void OnTriggerEnter(Collider other)
		{
			ItemHuntCollectable col = other.GetComponent<ItemHuntCollectable>();
			if (col == null)
				return;

			if (isPlayer)
				ItemHuntController.Instance.OnItemCollected();

			col.OnCollected();
			animator.SetInteger("CollectType", Random.Range(0, 2));
			animator.SetTrigger("Collect");
		}

		public void OnCollisionEnter(Collision col)
		{
			// Ignores further hits during a bump so the knockback and score penalty apply once.
			if (bumped)
				return;
			
			// Knocks the character directly away from what it hit at full maxSpeed.
			body.velocity = (transform.position - col.transform.position).normalized * maxSpeed;

			if (isPlayer)
				ItemHuntController.Instance.OnPlayerBumped();
			
			StartCoroutine(BumpRoutine());
		}

		/// <summary>
		/// Locks out control for about 1 second: 0.5 s turning to face the knockback, then 0.5 s
		/// idle.
		/// </summary>
		protected IEnumerator BumpRoutine()
		{
			bumped = true;

			// Play bump animation, turn to direction
			animator.SetInteger("BumpType", Random.Range(0, 2));
			animator.SetTrigger("Bump");

			// Turn to direction of velocity after a moment
			float time = 0;
			while (time < 0.5f)
			{
				TurnToPoint(transform.position + body.velocity);
				time += Time.deltaTime;
				yield return 0;
			}
			yield return new WaitForSeconds(0.5f);

			bumped = false;
		}

		protected void OnDrawGizmos()
		{
			if (isPlayer)
				return;

			// Gizmos check to target

			if (targetCollectable != null)
			{
				Gizmos.DrawLine(transform.position, targetCollectable.transform.position);
			}
			else
			{
				Gizmos.DrawLine(transform.position, targetPoint);
			}
		}
	}
}
