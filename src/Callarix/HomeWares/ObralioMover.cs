/*
 * Drives a callarix in a series of cubic bezier legs through LTBezierPath. Init must run first,
 * because PrepareForStart uses the rigidbody, and Update and MoveToTarget do nothing until then.
 * MoveToTarget ray-tests for the freest direction and builds a leg, or starts a wait. FixedUpdate
 * advances along the leg by elapsed time and starts the next leg when one ends. Update polls for
 * blockers in front and resumes after waits or a backward spell. MoveToExit and ForceMoveToBottom
 * take over movement for good: the exit move blocks new targets, and the forced move stops at the
 * end of its leg.
 */
using UnityEngine;
using System;

namespace Callarix.HomeWares
{
	/// <summary>
	/// Moves a obralio along bezier paths toward a random point ahead, waits when another obralio
	/// blocks the way and walks into an exit door.
	/// </summary>
	public class ObralioMover : MonoBehaviour
	{
		[Serializable]
		public enum MovementType
		{
			Slow,
			Medium,
			Fast
		}

		public enum BiasSide
		{
			Left,
			Right,
			None
		}
		
		/// <summary>
		/// When isMovingForward is false, picked targets lie toward +z instead of -z. Update counts
		/// moveForwardIn down and turns forward movement back on when it reaches zero.
		/// </summary>
		[NonSerialized]
		public bool isMovingForward;
		[NonSerialized]
		public float moveForwardIn;
		[SerializeField]
		private float exitMoveSpeed;			// Speed when moving into exit door
		[SerializeField]
		private float chanceOfWaiting;			// Chance callarix decied to wait randomly
		public float waitTime;				// Time to wait when standing or waiting for obralio to be free

		private bool _isMoving;
		private float _moveStartTime;
		private bool _hasReachedTarget;
		private bool _isMovingToExit;
		private Range _targetXRange;
		private float _targetZPosition;

		private float _targetMoveSpeed;
		private BiasSide _targetBias;
		private float _moveSpeed;					// Actual move speed, different to path speed
		private MovementType _moveType;
		private bool _isWaiting;
		private float _timeToWait;
		private Obralio _obralio;
		private Rigidbody _rb;
		private Animator _animator;
		private LTBezierPath _path;

		/// <summary>
		/// Seconds left until the next raycast for a blocker in front. It is only decremented while
		/// a non-exit path is active.
		/// </summary>
		private float _timeTillCheckInfront;
		private int _obralioLayerMask;
		private bool _isMovingToWaypoint;
		private bool _forceMoveEndGamePos;
		private bool _initialised;
		private HomewaresController controller;
		bool counts_as_activated;
		uint obralio_id;

		/// <summary>
		/// Caches components and resets every movement flag. targetXRange bounds the x of picked
		/// points, and reaching z at or below targetZPosition counts as reaching the target.
		/// </summary>
		public void Init(Range targetXRange, float targetZPosition, float targetMoveSpeed, MovementType moveType, uint obralio_id)
		{
			_initialised = true;
			this.obralio_id = obralio_id;
			_rb = GetComponent<Rigidbody>();
			_obralio = GetComponent<Obralio>();
			if (_obralio == null)
			{
				Debug.Log (transform.name+" Not initialised during init");
			}
			_animator = _obralio.obralioObject.GetComponent<Animator>();

			_targetMoveSpeed = targetMoveSpeed;
			_moveType = moveType;
			_targetXRange = targetXRange;
			_targetZPosition = targetZPosition;

			_isMoving = false;
			_moveStartTime = -1f;
			_hasReachedTarget = false;
			_isMovingToExit = false;
			_forceMoveEndGamePos = false;

			_isWaiting = false;
			_timeToWait = 0f;

			_path = new LTBezierPath();
			_path.orientToPath = true;
			_obralioLayerMask = LayerMask.GetMask("Obralio");
			_targetBias = BiasSide.None;

			isMovingForward = true;
			moveForwardIn = 0f;
			_timeTillCheckInfront = ObralioMovement.CheckInfrontInterval;
			_isMovingToWaypoint = false;
		}

		/// <summary>
		/// Teleports to start and clears the movement state, but keeps the configured ranges and
		/// speeds. It also re-arms the one-time Respawn trigger report in OnTriggerEnter.
		/// </summary>
		public void PrepareForStart(Vector3 start)
		{
			// Clean all
			transform.position = start;

			_isMoving = false;
			_moveStartTime = -1f;
			_hasReachedTarget = false;
			_isMovingToExit = false;
			_targetBias = BiasSide.None;
			_isWaiting = false;
			_timeToWait = 0f;
			_rb.isKinematic = false;
			_rb.useGravity = true;
			_isMovingToWaypoint = false;

			StartWalkingAnimation();

			counts_as_activated = false;
		}

		/// <summary>
		/// Accepts 3k+1 points, one start followed by three points per segment. Any other count
		/// returns early and leaves the previous path in place.
		/// </summary>
		private void SetPath(Vector3[] points)
		{
			if ((points.Length-1) % 3 != 0)
			{
				return;
			}

			int ratio = (points.Length - 1) / 3;
			Vector3[] newPath = new Vector3[ratio * 4 ];
			int newIndex = 0;
			// Every interior junction (index 3, 6, …) is written twice so that each segment gets
			// its own four points. For example, 7 input points give ratio 2 and 8 output points,
			// with index 3 repeated.
			for (int i = 0; i < points.Length; i++)
			{
				newPath[newIndex] = points[i];
				newIndex++;
				if (i != 0 && i != points.Length - 1 && i % 3 == 0)
				{
					newPath[newIndex] = points[i];
					newIndex++;
				}
			}

			for (int i = 0; i < points.Length; i++)
			{
				if ((i + 1) % 3 == 0)
				{
					Vector3 temp = points[i];
					points[i] = points[i-1];
					points[i - 1] = temp;
				}
			}
			_path.setPoints(newPath);
		}

		/// <summary>
		/// Progress is derived from Time.fixedTime minus the start time, so a new call always
		/// restarts at the beginning of the current path. The WalkSpeed integer is the enum index:
		/// Slow 0, Medium 1, Fast 2.
		/// </summary>
		private void FollowPath(float speed)
		{
			_isMoving = true;
			_hasReachedTarget = false;	
			_moveSpeed = speed;
			_moveStartTime = Time.fixedTime;
			_animator.SetInteger("WalkSpeed", (int)_moveType);
		}

		public void StartWalkingAnimation()
		{
			_animator.SetTrigger("WalkStart");
			_animator.ResetTrigger("WalkStop");
		}

		/// <summary>
		/// The anchors lie at 1/4 and 3/4 of the straight line, so the leg is straight. The
		/// waypoint flag makes a later wait resume re-aim directly instead of picking a random
		/// target.
		/// </summary>
		public void MoveDirectlyToWaypoint(Vector3 end, float speed)
		{
			_isMovingToWaypoint = true;
			Vector3 start = transform.position;
			// Calcualte anchor points
			Vector3 anchor1 = Vector3.Lerp(start, end, 0.25f);
			Vector3 anchor2 = Vector3.Lerp(start, end, 0.75f);

			SetPath(new Vector3[] { start, anchor2, anchor1, end });
			FollowPath(speed);
		}

		/// <summary>
		/// A move is skipped while exiting or while the dragger reports the obralio is not on land.
		/// An empty path from CalculatePathToTarget means no direction was free enough, so it waits
		/// instead.
		/// </summary>
		public void MoveToTarget()
		{
			if (!_initialised)
			{
				Debug.Log("Obralio mover not initialised yet, but MoveToTarget called");
				return;
			}
			if (_isMovingToExit)
			{
				return;
			}
			if (!_obralio.dragger.IsOnLand())
			{
				return;
			}

			Vector3[] acceptedPath = CalculatePathToTarget();
			if (acceptedPath.Length == 0)
			{
				WaitToContinue();
			}
			else
			{
				SetPath(acceptedPath);
				FollowPath(_targetMoveSpeed);
			}
		}

		/// <summary>
		/// Disabling drag and setting the exit flag here stops MoveToTarget, ForceMoveToBottom and
		/// the blocker checks from interrupting the exit walk.
		/// </summary>
		public void MoveToExit(ExitDoor exit)
		{
			_isMovingToExit = true;
			_obralio.dragger.isDragEnabled = false;

			Vector3 start = transform.position;
			// Both goal points come from the door's collider centres, converted to world space and
			// flattened to the obralio's current height.
			Vector3 end = exit.gameObject.transform.TransformPoint(exit.leaveDoorObject.GetComponent<SphereCollider>().center);
			end.y = start.y;
			Vector3 endExit = exit.gameObject.transform.TransformPoint(exit.hitExitObject.GetComponent<BoxCollider>().center);
			endExit.y = start.y;

			// Calcualte anchor points
			Vector3 facing = transform.rotation * Vector3.forward;
			// If moving away in z, flip
			if (Mathf.Sign(facing.z) != Mathf.Sign(end.z - start.z))
			{
				facing.z *= -1;
			}
			// If moving away in x, flip
			if (Mathf.Sign(facing.x) != Mathf.Sign(end.x - start.x))
			{
				facing.x *= -1;
			}

			// The control point's distance grows with the distance to the door, and it lies along
			// the facing direction flipped per axis toward the door.
			float localAnchorWeight = ObralioMovement.ExitAnchorWeight * Vector3.Distance(start, end);
			Vector3 anchor = start + facing * localAnchorWeight;
			Vector3 anchor2 = end;

			// Seven points make two segments: a curve to the leave point, then an almost straight
			// leg from there to the exit collider.
			SetPath(new Vector3[] { start, anchor2, anchor, end, end, endExit, endExit });
			FollowPath(exitMoveSpeed);
		}

		/// <summary>
		/// _hasReachedTarget is also latched here whenever z drops to the target line, independent
		/// of any path.
		/// </summary>
		void FixedUpdate()
		{
			if (transform.position.z <= _targetZPosition)
			{
				_hasReachedTarget = true;
			}
			if (_isMoving)
			{
				// Example: at speed 2 on a path 10 long, 2.5 s after FollowPath gives delta 5 and
				// percent 0.5.
				float delta = (Time.fixedTime - _moveStartTime) * _moveSpeed;
				float percent = delta / _path.length;

				Vector3 p = new Vector3(transform.position.x, transform.position.y, transform.position.z);
				Quaternion r = new Quaternion(transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w);

				// place poses the transform only to read the new pose. The old pose is restored
				// and the new one is sent through the rigidbody's MovePosition and MoveRotation,
				// so the physics engine does the actual move.
				_path.place(transform, percent);

				Vector3 newPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
				Quaternion newRot = new Quaternion(transform.rotation.x, transform.rotation.y, transform.rotation.z, transform.rotation.w);

				transform.position = p;
				transform.rotation = r;

				_rb.MovePosition(newPos);
				_rb.MoveRotation(newRot);

				if (!_isMovingToExit)
				{
					// Outside the exit walk, height is held at the pre-step y so the bezier does
					// not lift or sink the body.
					_rb.position = new Vector3(_rb.position.x, p.y, _rb.position.z);
				}

				// At the end of a normal leg, drag is re-enabled and the next leg chains from here
				// unless the end-game move is active. At the end of the exit path, the target is
				// marked reached.
				if (percent >= 1f)
				{
					_isMoving = false;
					_isMovingToWaypoint = false;

					if (!_isMovingToExit)
					{
						_obralio.dragger.isDragEnabled = true;
						if (!_forceMoveEndGamePos)
						{
							MoveToTarget();
						}
						else
						{
							_animator.SetTrigger("WalkStop");
						}
					}
					else
					{
						_hasReachedTarget = true;
					}
				}
			}

			if (_initialised)
			{
				_obralio.ForceObralioHeight();
			}
		}

		/// <summary>
		/// The x range is one side of the play area picked by the sign of x, reaching just past
		/// centre by SideThreshold. Mathf.Sign returns 1 for 0, so x = 0 counts as the positive
		/// side.
		/// </summary>
		public Vector3 GetRandomPosition(BiasSide bias)
		{
			Vector3 pos = transform.position;

			Range sideRange;
			sideRange = new Range();

			// Only use side
			if (Mathf.Sign(pos.x) == 1)
			{
				sideRange.min = -ObralioMovement.SideThreshold;
				sideRange.max = _targetXRange.max;
			}
			else
			{
				sideRange.min = _targetXRange.min;
				sideRange.max = ObralioMovement.SideThreshold;
			}

			// Left bias draws between the range minimum and the current x, and Right between
			// current x and the maximum, so the bias only shifts x one way.
			if (bias == BiasSide.Left)
			{
				pos.x = UnityEngine.Random.Range(sideRange.min, pos.x);
			}
			else if (bias == BiasSide.Right)
			{
				pos.x = UnityEngine.Random.Range(pos.x, sideRange.max);
			}
			else
			{
				pos.x = UnityEngine.Random.Range(sideRange.min, sideRange.max);
			}

			// Forward means decreasing z, so a look-ahead of 3 moves the point from z = 10 to z =
			// 7, and backward moves it to 13.
			float lookAhead = UnityEngine.Random.Range(ObralioMovement.MinLookAhead, ObralioMovement.MaxLookAhead);
			if (!isMovingForward)
			{
				lookAhead = lookAhead * -1.0f;
			}
			// Look ahead
			pos.z -= lookAhead;

			return pos;
		}

		public bool HasReachedTarget()
		{
			return _hasReachedTarget;
		}

		public void StopCurrentAction()
		{
			_isMoving = false;
		}

		void Update()
		{
			if (!_initialised)
			{
				return;
			}
			if (_forceMoveEndGamePos)
			{
				return;
			}
			// A blocker found here switches to waiting without resetting the check timer. The
			// resume path below resets it instead.
			if (_isMoving && !_isMovingToExit)
			{
				_timeTillCheckInfront -= Time.deltaTime;
				if (_timeTillCheckInfront <= 0f)
				{
					// Check if something in front
					if (isMovingForward && IsObjectInfront())
					{
						// Have to wait
						WaitToContinue();
					}
					else
					{
						_timeTillCheckInfront += ObralioMovement.CheckInfrontInterval;
					}
				}
			}

			// Waiting only counts down while on land, so a dragged obralio stays paused.
			if (_isWaiting && _obralio.dragger.IsOnLand())
			{
				_timeToWait -= Time.deltaTime;
				if (_timeToWait <= 0f)
				{
					// Still something in front, wait
					if (isMovingForward && IsObjectInfront())
					{
						WaitToContinue();
						return;
					}
					else
					{
						// Resume
						_isWaiting = false;
						_timeTillCheckInfront = ObralioMovement.CheckInfrontInterval;
						StartWalkingAnimation();
						// Resume path
						if (_isMovingToWaypoint)
						{
							// A waypoint leg interrupted by a wait is restarted from the current
							// position toward _path.point(1), using the normal target speed.
							MoveDirectlyToWaypoint(_path.point(1), _targetMoveSpeed);
						}
						else
						{
							MoveToTarget();
						}
					}
				}
			}

			// This countdown runs even while waiting or moving, and its expiry calls MoveToTarget
			// regardless of the current leg.
			if (!isMovingForward)
			{
				moveForwardIn -= Time.deltaTime;
				if (moveForwardIn <= 0f)
				{
					isMovingForward = true;
					MoveToTarget();
				}
			}
		}

		bool IsObjectInfront()
		{
			// A single ray along facing, limited to the Obralio layer, so only other callarix
			// block.
			Vector3 direction = transform.rotation * Vector3.forward;
			RaycastHit hit;
			RaycastController.Instance.RegisterRaycast();
			bool isHit = Physics.Raycast(transform.position, direction, out hit, ObralioMovement.RaycastDist, _obralioLayerMask);
			return isHit;
		}

		/// <summary>
		/// -1 is a sentinel that selects ObralioMovement.WaitTime. Stopping clears _isMoving, so
		/// FixedUpdate freezes the path until the wait ends.
		/// </summary>
		public void WaitToContinue(float time = -1f)
		{
			if (time == -1f)
			{
				time = ObralioMovement.WaitTime;
			}
			StopCurrentAction();
			_isWaiting = true;
			_timeToWait = time;
			_animator.SetTrigger("WalkStop");
		}

		private Vector3[] CalculatePathToTarget()
		{
			Vector3 start = transform.position;
			Vector3 end = GetRandomPosition(_targetBias);
			Vector3 direction = end - start;
			direction.Normalize();

			// Ray angles in degrees, with v as AngleRaycastVariation. Left bias gives 0, v, 2v…;
			// Right gives 0, -v, -2v…; no bias alternates 0, v, -v, 2v, -2v….
			float[] raycastAngles = new float[ObralioMovement.MaxSearchRaycasts];
			for (int i = 0; i < raycastAngles.Length; i++)
			{
				if (_targetBias == BiasSide.Left)
				{
					raycastAngles[i] = i * ObralioMovement.AngleRaycastVariation;
				}
				else if (_targetBias == BiasSide.Right)
				{
					raycastAngles[i] = -i * ObralioMovement.AngleRaycastVariation;
				}
				else
				{
					if (i % 2 == 0)
					{
						raycastAngles[i] = -1f * ObralioMovement.AngleRaycastVariation * i / 2f;
					}
					else
					{
						raycastAngles[i] = ObralioMovement.AngleRaycastVariation * (i + 1) / 2f;
					}
				}
			}


			// Keeps the direction with the longest free distance; if none reaches the walk stop
			// distance the wait branch below is taken.
			float longestNoObstableDistance = 0f;
			bool done = false;
			// The search stops at the first ray that hits nothing. Its distance equals
			// RaycastDist, the most any ray can score, so it becomes the chosen direction.
			for (int raycastIdx = 0; !done && raycastIdx < ObralioMovement.MaxSearchRaycasts; raycastIdx++)
			{
				Vector3 offsetDir = end - start;
				float offsetAngle = raycastAngles[raycastIdx];
				Quaternion rayRotation = Quaternion.LookRotation(offsetDir) * Quaternion.Euler(0, offsetAngle, 0);
				offsetDir = rayRotation * Vector3.forward;
				offsetDir.Normalize();

				RaycastHit hit;
				RaycastController.Instance.RegisterRaycast();
				bool isHit = Physics.Raycast(start, offsetDir, out hit, ObralioMovement.RaycastDist, _obralioLayerMask);
				float distance = isHit ? hit.distance : ObralioMovement.RaycastDist;
				if (!isHit)
				{
					done = true;
				}
				if (distance > longestNoObstableDistance)
				{
					direction = offsetDir;
					longestNoObstableDistance = distance;
				}
			}

			// Go to the next test position
			_targetBias = BiasSide.None;

			// The bias applies to one search only and is reset to None for the next leg.
			float objectXMax = _targetXRange.max;
			float objectXMin = _targetXRange.min;
			
			// If even the best direction has a blocker closer than WalkStopDistance, the empty
			// array makes MoveToTarget wait.
			if (longestNoObstableDistance < ObralioMovement.WalkStopDistance)
			{
				// Wait
				return new Vector3[0];
			}

			float lookAhead = UnityEngine.Random.Range(ObralioMovement.MinLookAhead, ObralioMovement.MaxLookAhead);

			Vector3 finalEnd = transform.position + direction * lookAhead;
			// The end point is clamped to the x range here; anchors are pulled back further down.
			finalEnd.x = Mathf.Clamp(finalEnd.x, objectXMin, objectXMax);

			Vector3 facing = transform.rotation * Vector3.forward;
			facing.Normalize();
			// Attempted anchor weight
			float distance1 = Vector3.Distance(start, finalEnd);
			// The first control point extends from the start along current facing by AnchorWeight
			// times the leg length, so the leg leaves in the way the obralio already faces.
			Vector3 anchor = start + facing * distance1 * ObralioMovement.AnchorWeight;

			// If |anchor.x| exceeds |max|, the anchor is pulled back toward the start by the
			// overshoot share. Example: start.x 2, anchor.x 6, max 5 gives overshoot 1, width 4,
			// percent 0.75 and anchor.x 5.
			float xExceeded = Mathf.Abs(anchor.x) - Mathf.Abs(_targetXRange.max);
			if (xExceeded > 0)
			{
				float oXWidth = Mathf.Abs(anchor.x - start.x);
				float percent = (oXWidth - xExceeded) / oXWidth;
				anchor = Vector3.Lerp(start, anchor, percent);
			}

			// The second control point uses facing mirrored in z, placed off the end point, and is
			// clamped the same way toward finalEnd.
			facing.z *= -1;

			Vector3 anchor2 = finalEnd + facing * distance1 * ObralioMovement.AnchorWeight;
			
			float xExceeded2 = Mathf.Abs(anchor2.x) - Mathf.Abs(_targetXRange.max);
			if (xExceeded2 > 0)
			{
				float oXWidth2 = Mathf.Abs(anchor2.x - finalEnd.x);
				float percent2 = (oXWidth2 - xExceeded2) / oXWidth2;
				anchor2 = Vector3.Lerp(finalEnd, anchor2, percent2);
			}
			return new Vector3[] { start, anchor2, anchor, finalEnd };
		}

		/// <summary>
		/// Snaps the transform to where the current path would be advance seconds later, then
		/// starts a straight leg from there toward _path.point(1) at the current speed.
		/// </summary>
		public void AdvanceMover(float advance)
		{
			// Move the obralio along
			float delta = (Time.fixedTime + advance - _moveStartTime) * _moveSpeed;
			float percent = delta / _path.length;
			
			_path.place(transform, percent);
			MoveDirectlyToWaypoint(_path.point(1), _moveSpeed);
		}

		public void SetNextBias(BiasSide bias)
		{
			_targetBias = bias;
		}

		public bool IsMovingToExit()
		{
			return _isMovingToExit;
		}

		public float GetTargetMoveSpeed()
		{
			return _targetMoveSpeed;
		}

		public bool IsWaiting()
		{
			return _isWaiting;
		}

		/// <summary>
		/// Reports this obralio to the controller the first time it enters a Respawn-tagged trigger
		/// after PrepareForStart. The controller is looked up once and cached.
		/// </summary>
		void OnTriggerEnter(Collider otherCollider)
		{
			if(otherCollider.tag == "Respawn" && !counts_as_activated)
			{
				counts_as_activated = true;
				if (controller == null) controller = GameController.Instance as HomewaresController;
				controller.RegisterShopkinActive(obralio_id, this.transform);
			}
		}

		/// <summary>
		/// Ignored during the exit walk. The end-game flag makes Update return early and stops the
		/// walk animation when this leg ends, instead of picking a new target.
		/// </summary>
		public void ForceMoveToBottom(Vector3 position, float moveBottomSpeed)
		{
			if (_isMovingToExit)
			{
				return;
			}

			StopCurrentAction();
			MoveDirectlyToWaypoint(position, moveBottomSpeed);
			_obralio.disableCollisions = true;
			_forceMoveEndGamePos = true;
		}
	}
}
