/*
 * Moves a shopping bag along the conveyor tread with iTween and reports Shopkins that drop into
 * it. Once Init runs, Update accumulates pauseTime; when that reaches _stopTime, AnimatePosition
 * tweens the bag to a new random x, and on completion ResetAnimation zeroes the timer and re-arms
 * the next move. The wait depends on the player's total rounds, so newer players see a bag that
 * effectively stays put. A Shopkin entering the trigger always makes the bag wiggle, and it raises
 * onLootLandOnbag only while it is neither jumping off nor landed.
 */
using UnityEngine;
using System;
using System.Collections;
using TorvaRa;

namespace Callarix.SmallMart
{
    public class ShopkinBag : MonoBehaviour
    {
        public float bagSpeed;

        [HideInInspector]
        public bool initialized = false;

        public ShopkinEvent onLootLandOnbag;

        private Animator _animator;

        private const float SCENE_SCALE = .1f;
        private float[] positions = new float[] { CONVEYOR_TREAD_START_X, CONVEYOR_TREAD_END_X };

        private const float CONVEYOR_TREAD_START_X = 13f;
        private const float CONVEYOR_TREAD_END_X = 18f;

        private float pauseTime;
        private const float PAUSE_DURATION = 4;
        private bool isPaused;
        private int xPos;
        private bool startMoving;
        private bool movingBag;

        private const float MIN_DISTANCE = 1.5f;

        /// <summary>
        /// 999 seconds keeps the bag still unless Start lowers the wait for experienced players.
        /// </summary>
        private float _stopTime = 999f;

        [SerializeField]
        private AudioClip _audioBagMove;
        private AudioSource _audioBagMoveSource = null;

        public void Init()
        {
            initialized = true;
            startMoving = true;
        }

        public void DeInit()
        {
            initialized = false;
        }

        private void Awake()
        {
            // Reseeds Unity's global generator from the clock, which affects every later Random
            // call, not only this bag's.
            UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
            landParticles = GetComponentsInChildren<ParticleSystem>();
        }
        private void Start()
        {
            pauseTime = 0;
            isPaused = false;
            xPos = -1;
            _audioBagMoveSource = null;

            // The checks run in ascending order so the highest matching tier wins; 250 rounds sets
            // 10 and then 7, leaving 7 seconds.
            if (PlayerController.Instance.TotalRounds >= 50)
            {
                _stopTime = 10f;
            }
            if (PlayerController.Instance.TotalRounds >= 200)
            {
                _stopTime = 7f;
            }
            if (PlayerController.Instance.TotalRounds >= 400)
            {
                _stopTime = 5f;
            }
        }

        #region Bag Animated Movement

        private void AnimatePositionMoving()
        {
            xPos = (xPos == 0) ? 1 : 0;
            Hashtable args = new Hashtable();
            args.Add("position", new Vector3(positions[xPos], transform.position.y, transform.position.z));
            args.Add("speed", 20f);
            args.Add("easetype", "easeInOutSine");
            args.Add("oncomplete", "AnimatePositionMoving");
            iTween.MoveTo(gameObject, args);
        }

        private float CalculateNextPosition()
        {
            // Picks a uniform x between 13 and 18, the tread's full span.
            return CONVEYOR_TREAD_START_X + UnityEngine.Random.Range(0f, 5f);
        }

        private void AnimatePosition()
        {
            float next = CalculateNextPosition();
            // Redraws until the move is at least 1.5 units long; from any x in 13–18 one end is at
            // least 2.5 away, so a valid value exists. With prevPos 15, a draw of 15.8 is rejected
            // and 17.2 is accepted.
            while (Math.Abs(next - prevPos) < MIN_DISTANCE)
            {
                next = CalculateNextPosition();
            }

            // Moving left (prevPos above next) sets MoveStartR, and moving right sets MoveStartL.
            if (prevPos > next)
            {
                BagAnimatorComponent().SetTrigger(BagAnimations.MoveStartR.trigger);
            }
            else
            {
                BagAnimatorComponent().SetTrigger(BagAnimations.MoveStartL.trigger);
            }

            prevPos = next;

            Hashtable args = new Hashtable();
            args.Add("position", new Vector3(next, transform.position.y, transform.position.z));
            args.Add("time", .7f);
            args.Add("easetype", "easeInOutSine");
            // iTween calls ResetAnimation by name on this object when the 0.7 s move ends.
            args.Add("oncomplete", "ResetAnimation");
            iTween.MoveTo(gameObject, args);

            _audioBagMoveSource = MKAudioManager.Play(_audioBagMove);
        }

        private void ResetAnimation()
        {
            if (_audioBagMoveSource != null)
            {
                _audioBagMoveSource.Stop();
            }

            pauseTime = 0f;
            // startMoving re-arms AnimateToLocation, which waits for pauseTime to reach _stopTime
            // again.
            startMoving = true;
        }
        private Animator BagAnimatorComponent()
        {
            var bagSprite = gameObject.transform.FindChild("ShoppingBag").gameObject;
            Animator animator = bagSprite.GetComponent<Animator>();
            return animator;
        }
        private float prevPos = 15f;

        #endregion

        private void Update()
        {
            if (initialized)
            {
                // pauseTime counts only while initialized, so DeInit freezes the schedule without
                // resetting it.
                pauseTime += Time.deltaTime;
                if (movingBag)
                {
                    MovingAnimation();
                }
                else if (startMoving)
                {
                    AnimateToLocation();
                }
            }
        }

        private void AnimateToLocation()
        {
            if (pauseTime >= _stopTime)
            {
                startMoving = false;
                AnimatePosition();
            }
        }
        private void MovingAnimation()
        {
            // Pause and resume act on all iTween tweens in the scene; while running, the limit is
            // a fresh integer from 5 to 9, drawn each frame.
            if (pauseTime >= ((isPaused) ? PAUSE_DURATION : UnityEngine.Random.Range(5, 10)))
            {
                pauseTime = 0f;
                if (isPaused)
                {
                    iTween.Resume();
                }
                else
                {
                    iTween.Pause();
                }
                isPaused = !isPaused;
            }
        }
        private ParticleSystem[] landParticles;
        private void OnTriggerEnter(Collider collision)
        {
            // Looks for the Shopkin on the entering collider's object or any of its parents, so
            // hits on child colliders count.
            var shopkin = collision.GetComponent<Collider>().gameObject.GetComponentInParent<Shopkin>();
            if (shopkin != null)
            {
                
                BagAnimatorComponent().SetTrigger(BagAnimations.Wiggle2.trigger);
                if (shopkin.jumpOffscreen == false && !shopkin.HasLanded)
                {
                    onLootLandOnbag.Invoke(shopkin);
                    
                    foreach (var landPar in landParticles)
                    {
                        // Emits one particle from each particle system cached in Awake, on this
                        // object or its children.
                        landPar.Emit(1);
                    }
                }
            }
            return;
        }
    }

    /// <summary>
    /// A concrete subclass lets the Shopkin-typed event be serialized and wired in the Inspector.
    /// </summary>
    [System.Serializable]
    public class ShopkinEvent : UnityEngine.Events.UnityEvent<Shopkin> { }
}
