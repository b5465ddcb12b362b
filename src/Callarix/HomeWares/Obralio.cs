/*
 * Per-character component holding its type, links to its mover and dragger, and bump handling
 * between characters. Awake caches components, and Init, called after the controller attaches the
 * visual, sets the group and Animator. When two grounded characters tagged Player touch, each gets
 * a horizontal bounce; the first callback of the pair in a frame marks the other, and only that
 * first one goes on to bias, pause and trip the movers. Update clears the mark every frame.
 */
using UnityEngine;

namespace Callarix.HomeWares
{
    public class Obralio : MonoBehaviour
    {
        int _group;
        public int group
        {
            get { return _group; }
        }

        ObralioMover _mover;
        public ObralioMover mover
        {
            get { return _mover; }
        }

        ObralioDragger _dragger;
        public ObralioDragger dragger
        {
            get { return _dragger; }
        }

        Rigidbody _rb;
        Collider _collider;

        [System.NonSerialized]
        public bool hasCollisionBeenHandled;

        [System.NonSerialized]
        public GameObject obralioObject;

        public GameObject riserObject;

        Animator _animator;

        int _previousTripType;

        public bool disableCollisions;
        public bool IsCoin = false;

        bool initialised = false;

        /// <summary>
        /// The initialised guard lets Init call this directly without repeating the work when Unity
        /// calls it later.
        /// </summary>
        void Awake()
        {
            if (initialised) return;

            _mover = GetComponent<ObralioMover>();
            _dragger = GetComponentInChildren<ObralioDragger>();
            _rb = GetComponent<Rigidbody>();
            _collider = GetComponent<BoxCollider>();

            // A random previous trip type means the first Trip already differs from it.
            _previousTripType = Random.Range(0, ObralioMovement.NumBumps);
            disableCollisions = false;

            initialised = true;
        }

        public void Init(int group)
        {
            if (!initialised)
                Awake();

            _group = group;
            hasCollisionBeenHandled = false;

            // Read from the visual object, which must be assigned before Init.
            _animator = obralioObject.GetComponent<Animator>();
        }

        /// <summary>
        /// Clearing the flag each frame lets a pair of characters be handled again in a later
        /// frame.
        /// </summary>
        void Update()
        {
            hasCollisionBeenHandled = false;
        }

        void OnCollisionEnter(Collision col)
        {
            if (disableCollisions)
            {
                return;
            }
            
            if (col.other.tag != "Player")
            {
                return;
            }

            // Held characters and those heading to an exit ignore bumps; the dragger or the exit
            // move drives them.
            if (!dragger.IsOnLand() || mover.IsMovingToExit())
            {
                return;
            }


            Obralio otherObralio = col.other.GetComponent<Obralio>();
            // A held or exiting other character gives the stronger DraggerToObralioBounceVel.
            bool isOtherDragged = !otherObralio.dragger.IsOnLand() || otherObralio.mover.IsMovingToExit();    // Collison with a dragged obralio

            float bounceSpeed = 0f;
            if (isOtherDragged)
            {
                bounceSpeed = CollisionConsts.DraggerToObralioBounceVel;
            }
            else
            {
                bounceSpeed = CollisionConsts.ObralioToObralioBounceVel;
            }
            
            // Averages the contact normals and flattens them: normals (1, 0.2, 0) and (0, 0, 1)
            // sum to (1, 0.2, 1), become (1, 0, 1) and normalize to about (0.707, 0, 0.707).
            Vector3 bounceDir = Vector3.zero;
            for (int i = 0; i < col.contacts.Length; i++)
            {
                bounceDir += col.contacts[i].normal;
            }
            bounceDir.y = 0;
            bounceDir /= col.contacts.Length;
            bounceDir.Normalize();

            // The bounce applies even when the pair was handled; only the reactions below are
            // limited to once.
            _rb.velocity = bounceDir * bounceSpeed;

            // The first callback marks the other character, so the other's callback stops after
            // its own bounce.
            if (hasCollisionBeenHandled)
            {
                return;
            }
            else
            {
                otherObralio.hasCollisionBeenHandled = true;
            }

            // Against a held character only this one reacts: it biases to the side away from the
            // other, stops, waits briefly and trips.
            if (isOtherDragged)
            {
                if (transform.position.x > otherObralio.transform.position.x)
                {
                    mover.SetNextBias(ObralioMover.BiasSide.Right);
                }
                else
                {
                    mover.SetNextBias(ObralioMover.BiasSide.Left);
                }

                mover.StopCurrentAction();
                mover.WaitToContinue(Random.Range(Timing.OnHitSmallWaitMin, Timing.OnHitSmallWaitMax));

                Trip();

                ForceObralioHeight();
            }
            else
            {
                // Between two grounded characters, the left one is biased left and the right one
                // right; the one further along +z gets the long wait.
                Obralio rightObralio = null;
                Obralio leftObralio = null;
                if (transform.position.x > otherObralio.transform.position.x)
                {
                    rightObralio = this;
                    leftObralio = otherObralio;
                }
                else
                {
                    rightObralio = otherObralio;
                    leftObralio = this;
                }

                leftObralio.mover.SetNextBias(ObralioMover.BiasSide.Left);
                rightObralio.mover.SetNextBias(ObralioMover.BiasSide.Right);

                float smallWait = Random.Range(Timing.OnHitSmallWaitMin, Timing.OnHitSmallWaitMax);
                float bigWait = Random.Range(Timing.OnHitBigWaitMin, Timing.OnHitBigWaitMax);

                float leftWait = 0f;
                float rightWait = 0f;

                if (leftObralio.transform.position.z > rightObralio.transform.position.z)
                {
                    leftWait = bigWait;
                    rightWait = smallWait;
                }
                else
                {
                    leftWait = smallWait;
                    rightWait = bigWait;
                }

                // A character walking backward, such as a bottom spawn, is turned to walk forward
                // and sent to its target instead of waiting.
                if (leftObralio.mover.isMovingForward)
                {
                    leftObralio.mover.WaitToContinue(leftWait);
                }
                else
                {
                    leftObralio.mover.isMovingForward = true;
                    leftObralio.mover.MoveToTarget();
                }

                if (rightObralio.mover.isMovingForward)
                {
                    rightObralio.mover.WaitToContinue(rightWait);
                }
                else
                {
                    rightObralio.mover.isMovingForward = true;
                    rightObralio.mover.MoveToTarget();
                }

                leftObralio.Trip();
                rightObralio.Trip();
                ForceObralioHeight();
            }
        }

        /// <summary>
        /// Plays a random trip animation that differs from the last one, unless a bump-tagged state
        /// is playing and is still before RepeatBumpAfter. The reroll loop needs NumBumps of at
        /// least 2 to finish.
        /// </summary>
        public void Trip()
        {
            var currentState = _animator.GetCurrentAnimatorStateInfo(0);
            if (currentState.IsTag(ObralioMovement.BumpState) && currentState.normalizedTime < ObralioMovement.RepeatBumpAfter)
            {
                return;
            }

            int tripType = Random.Range(0, ObralioMovement.NumBumps);
            while (tripType == _previousTripType)
            {
                tripType = Random.Range(0, ObralioMovement.NumBumps);
            }

            _animator.SetInteger("TripType", tripType);
            _previousTripType = tripType;

            _animator.SetTrigger("HasTripped");
        }

        /// <summary>
        /// Clamps a grounded character's height so bounces cannot lift it above ObralioMaxHeight.
        /// </summary>
        public void ForceObralioHeight()
        {
            if (!_dragger.IsOnLand())
            {
                return;
            }

            if (_rb.position.y > ObralioMovement.ObralioMaxHeight)
            {
                _rb.position = new Vector3(_rb.position.x, ObralioMovement.ObralioMaxHeight, _rb.position.z);
            }
        }

        /// <summary>
        /// Hands the disappearance to the HomewaresCoin found in the children.
        /// </summary>
        public void CoinDissapear()
        {
            HomewaresCoin coin = GetComponentInChildren<HomewaresCoin>();
            coin.CoinDissapear(this);
        }
    }
}
