/*
 * Drives a hub character on a navmesh as a small state machine kept in the flags idling,
 * interacting and autoAction, which Update advances every frame. While wandering it walks to
 * random sampled points, and once it is near one with no look target, an idle timer sends it to a
 * new point. MoveToCafeObject, called from outside, walks it to a cafe object, where UseCafeObject
 * plays a wave or sit clip until actionTimer runs out. A tap through Interact stops it and plays
 * an interact animation in a coroutine, after which it wanders again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;

using DG.Tweening;

namespace Callarix.Hub {
    /// <summary>
    /// The brireza wanders to random navmesh points, idles, and walks to cafe objects to wave at
    /// them or sit on them.
    /// </summary>
    public class HubInteractableBrireza : HubInteractableObject {
        [SerializeField] private float walkRadius = 50;
        [SerializeField] private float idleTime = 5;
        /// <summary>
        /// Seconds an interaction lasts. It starts at 5 and is replaced by 2.5 times the wave or
        /// sit clip length, so a 2 s clip gives 5 s, and it keeps that value for later
        /// interactions.
        /// </summary>
        private float actionTime = 5;

        private NavMeshAgent navAgent;
        private Rigidbody rigidbody;

        private bool idling = true;
        private bool interacting;
        /// <summary>
        /// Set once the object has been reached and UseCafeObject has run, so Update does not start
        /// the action again on later frames.
        /// </summary>
        private bool autoAction;

        private float idleTimer;
        private float actionTimer;

        /// <summary>
        /// While this is set, Update does not switch to idling; MoveToRandomPoint clears it.
        /// </summary>
        public Transform LookAtTarget { get; set; }
        [SerializeField] private float lookAtRotationSpeed = 5.0f;

        private CafeObject interactObject;
        private Tween rotateToFace;

		#region Unity

		void Awake() {
            navAgent = GetComponent<NavMeshAgent>();
            rigidbody = GetComponent<Rigidbody>();
            LookAtTarget = null;
        }

        // Use this for initialization
        void Start() {
            if (navAgent != null) {
                MoveToRandomPoint();
            }
        }

		// Update is called once per frame
		void Update() {
            if (navAgent != null && navAgent.enabled) {
                if (interacting && interactObject == null) {
                    // A tap routine is running; it starts wandering again itself when done.
                } else if (interacting) {
                    // The check against 2 sits above the stopping distance of 1 used for cafe
                    // objects, so it triggers as the agent arrives.
                    if (navAgent.remainingDistance < 2 && !autoAction) {
                        navAgent.ResetPath();
                        UseCafeObject();
                    }
                    // After actionTime seconds of interacting, the brireza wanders off again.
                    if (actionTimer < actionTime) {
                        actionTimer += Time.deltaTime;
                    } else if (actionTimer >= actionTime) {
                        // The timer counts from the moment the interaction began, walking time
                        // included, and is reset only here.
                        actionTimer = 0;
                        MoveToRandomPoint();
                    }
                } else if (navAgent.remainingDistance < 5 && LookAtTarget == null) {
                    idling = true;
                }

                if (idling) {
                    if (idleTimer < idleTime) {
                        idleTimer += Time.deltaTime;
                    } else if (idleTimer >= idleTime) {
                        idleTimer = 0;
                        // MoveToRandomPoint clears idling, so the idle timer runs again only after
                        // the next arrival.
                        MoveToRandomPoint();
                    }
                }

                // Feeds the agent's speed to the animator on every frame the agent is active.
                animator.SetFloat("WalkSpeed", navAgent.velocity.magnitude);
            }
        }
		#endregion

		/// <summary>
		/// Replaces the base behaviour entirely, so no Use trigger or interaction sound plays.
		/// Clearing interactObject puts Update in the branch that leaves movement to the coroutine.
		/// Clearing idling keeps the idle timer from sending the character off mid-animation.
		/// </summary>
		public override void Interact() {
            if (interacting) {
                return; //Fixes weird spam bug by adding one extra check. Without this interaction stacks?
            }
            interacting = true;
            idling = false;
            interactObject = null;
            StartCoroutine(InteractRoutine());
        }

        /// <summary>
        /// The agent's velocity is halved each frame until it stops, then the brireza turns to face
        /// the default rotation and plays one of three random interact variants.
        /// </summary>
        private IEnumerator InteractRoutine () {
            navAgent.Stop();
            while (navAgent.velocity.magnitude > 0) {
                navAgent.velocity /= 2;
                yield return 0;
            }
            navAgent.velocity = Vector3.zero;
            // Turns to the identity rotation over 0.2 s, and the wait below matches that tween
            // length.
            rotateToFace = transform.DORotateQuaternion(Quaternion.identity, 0.2f);
            yield return new WaitForSeconds(0.2f);
            animator.SetTrigger("Interact");
            animator.SetInteger("InteractRandom", Random.Range(0, 3));

            // The routine then waits until the animator's Walk parameter reads false before
            // wandering again.
            animator.SetTrigger("Walk");
            while (animator.GetBool("Walk")) {
                yield return 0;
            }
            // MoveToRandomPoint already clears interacting and autoAction; the lines below set
            // them again after the agent resumes.
            MoveToRandomPoint();
            navAgent.Resume();
            interacting = false;
            autoAction = false;
        }

        private bool ClickThrough() {
            EventSystem eventSys = Singleton<MasterController>.Instance.EventSystem;
            if (eventSys.IsPointerOverGameObject()) {
                return true;
            }
            for (int i = 0; i < 10; i++) {
                if (eventSys.IsPointerOverGameObject(i)) {
                    return true;
                }
            }
            return false;
        }

        public void MoveToRandomPoint() {
            // Stopping distance 5 matches the arrival check in Update.
            navAgent.stoppingDistance = 5;

            animator.SetTrigger("Walk");
            // Picks a random point inside a sphere of walkRadius around the current position, up
            // to 50 units away with walkRadius 50. SamplePosition then snaps it to the nearest
            // navmesh point within the same radius on area mask 1.
            Vector3 randomDirection = Random.insideUnitSphere * walkRadius;

            randomDirection += transform.position;

            NavMeshHit navMeshHit;
            NavMesh.SamplePosition(randomDirection, out navMeshHit, walkRadius, 1);

            if (navAgent != null && navAgent.enabled) {
                navAgent.SetDestination(navMeshHit.position);
            }

            // Clears all three state flags and the look target, which ends the idle, interaction
            // and tap states.
            LookAtTarget = null;
            idling = false;
            interacting = false;
            autoAction = false;
        }

        /// <summary>
        /// Walking toward another brireza that is moving means staying put and facing it. Otherwise
        /// the brireza walks to the given transform and later faces along its rotation.
        /// </summary>
        public void MoveToCafeObject(CafeObject cafeObject, Transform moveTransform) {
            // Stopping distance 1 lets the agent get close enough for Update's arrival check of 2.
            navAgent.stoppingDistance = 1;
            interacting = true;
            idling = false;
            autoAction = false;
            // A non-null interactObject together with interacting puts Update in the walk-then-use
            // branch.
            interactObject = cafeObject;
            LookAtTarget = moveTransform;
            if (navAgent != null) {
                // Reads the target's NavMeshAgent when its type is Brireza. If that agent is
                // disabled, this character walks to the target like any other object.
                if (cafeObject.InteractType == CafeInteractable.Brireza && cafeObject.GetComponent<NavMeshAgent>().enabled) {
                    navAgent.ResetPath();
                    LookAtTarget = cafeObject.transform;
                } else {
                    navAgent.SetDestination(moveTransform.position);
                    LookAtTarget = moveTransform;
                }
            }
        }
        
        private void UseCafeObject() {
            interacting = true;
            autoAction = true;
            idling = false;
            // For a brireza target, LookAtTarget is the other character's transform, so this one
            // turns to match its rotation over 1 s.
            if (LookAtTarget != null) {
                rotateToFace = transform.DORotateQuaternion(LookAtTarget.rotation, 1);
            }

            // If the clip is missing or the type is None, no animation plays and actionTime keeps
            // its previous value.
            AnimationClip clip = null;
            switch (interactObject.InteractType) {
                case CafeInteractable.None:
                    break;
                case CafeInteractable.Brireza:

                    clip = GetAnimation("Wave");
                    if (clip != null) {
                        animator.SetTrigger("Wave");
                        actionTime = GetAnimation("Wave").length * 2.5f;
                    }
                    break;
                case CafeInteractable.Chair:

                    clip = GetAnimation("Sit");
                    if (clip != null) {
                        animator.SetTrigger("Sit");
                        actionTime = GetAnimation("Sit").length * 2.5f;
                    }
                    break;
            }
        }

        /// <summary>
        /// Searches the controller's clips in order by exact name and returns the first match, or
        /// null if none has that name.
        /// </summary>
        private AnimationClip GetAnimation(string animationName) {
            foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips) {
                if (clip.name == animationName) {
                    return clip;
                }
            }
            return null;
        }

    }
}
