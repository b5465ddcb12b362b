/*
 * Drives grabbing for one character through three states: on land, held, or committed to an exit.
 * The controller's HandleTouch calls OnTouchStart, OnTouchMove and OnTouchEnd, and its OnLeaveDoor
 * calls DropToExit. While held, FixedUpdate moves the kinematic body to the last clamped touch
 * point; coin characters are collected on touch instead of grabbed.
 */
using UnityEngine;
using TorvaRa;

namespace Callarix.HomeWares
{
    public class ObralioDragger : MonoBehaviour
    {
        #region INNER CLASSES & TYPES
        enum State
        {
            NotSelected,
            Selected,
            MovingExit
        }
        #endregion

        #region INSPECTOR
        [SerializeField]
        RectSides dragBounds;
        #endregion

        #region FIELDS
        /// <summary>
        /// NotSelected is what IsOnLand reports; Obralio uses it to decide whether bumps apply.
        /// </summary>
        State _state;
        [System.NonSerialized]
        public bool isDragEnabled;

        Vector3 _destPos;

        Rigidbody _rb;
        Animator _obralioAnimator;
        Animator _riseAnimator;
        BoxCollider _baseCollider;
        BoxCollider _draggerCollider;
        ObralioMover _mover;

        [System.NonSerialized]
        public Obralio obralio;

        bool _hasBeenGrabbed;
        bool _coinCollected;

        [Header("Sound Effects")]
        AudioSource _sfxSource;
        [SerializeField]
        AudioClip _grabSfx;

        #endregion

        #region UNITY

        void Awake()
        {
            _hasBeenGrabbed = false;
            _sfxSource = GetComponentInParent<AudioSource>();
        }

        /// <summary>
        /// While held, the body jumps to the clamped touch point, keeping its current height.
        /// </summary>
        void FixedUpdate()
        {
            if (_state != State.Selected)
            {
                return;
            }

            _destPos.y = _rb.position.y;
            _rb.position = _destPos;
        }
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// Must run after the Obralio's visual object is assigned, since the animator lookups use
        /// it. Drag stays disabled until spawning enables it.
        /// </summary>
        void OnEnable()
        {
            // A coin shown again can be collected again.
            _coinCollected = false;
        }

        /// <summary>
        /// Finds the Obralio on the parent transform and takes the body, colliders, mover and both
        /// animators through it; grabs stay disabled until the controller enables them.
        /// </summary>
        public void Init()
        {
            _state = State.NotSelected;

            Transform obralioObject = transform.parent;
            obralio = obralioObject.GetComponent<Obralio>();

            if (obralio == null)
            {
                Debug.Log("there is no obralio in " + transform.parent.name);
            }

            _rb = obralio.GetComponent<Rigidbody>();
            _baseCollider = obralio.GetComponent<BoxCollider>();
            _draggerCollider = GetComponent<BoxCollider>();
            _mover = obralio.GetComponent<ObralioMover>();
            _obralioAnimator = obralio.obralioObject.GetComponentInChildren<Animator>();
            _riseAnimator = obralio.riserObject.GetComponent<Animator>();

            isDragEnabled = false;
            _coinCollected = false;
        }

        /// <summary>
        /// Speed cap applied in Drop.
        /// </summary>
        [SerializeField]
        float maxThrowVelocity = 7f;

        public void OnTouchStart(Vector3 touchPos)
        {
            // CHECK IF COIN
            if (obralio.IsCoin && !Singleton<MasterController>.Instance.GamePaused)
            {
                // _coinCollected blocks a second award until OnEnable clears it.
                if (_coinCollected)
                {
                    return;
                }
                _coinCollected = true;
                Singleton<GameController>.Instance.IncreaseCoins(1, string.Empty);
                obralio.CoinDissapear();

                return;
            }

            // Stops the mover and makes the body kinematic, then sets the target at once so the
            // first FixedUpdate uses this touch, not an old position.
            _state = State.Selected;

            _mover.StopCurrentAction();
            _obralioAnimator.SetTrigger("HasGrabbed");
            _riseAnimator.SetBool("IsGrabbed", true);

            _rb.isKinematic = true;
            OnTouchMove(touchPos);

            _hasBeenGrabbed = true;

            _sfxSource.clip = _grabSfx;
            if (MKAudioManager.SoundEffectsEnabled)
            {
                _sfxSource.Play();
            }
        }

        /// <summary>
        /// Clamps to dragBounds: with left -3 and right 3, a touch at x = 5 gives x = 3.
        /// </summary>
        public void OnTouchMove(Vector3 touchPos)
        {
            _destPos = touchPos;
            _destPos.x = Mathf.Clamp(_destPos.x, dragBounds.left, dragBounds.right);
            _destPos.z = Mathf.Clamp(_destPos.z, dragBounds.bottom, dragBounds.top);
        }

        public void OnTouchEnd()
        {
            if (_state == State.MovingExit)
            {
                // If we are moving to an exit, we dont drop the touch
                return;
            }
            
            Drop();
        }

        /// <summary>
        /// Hands the body back to physics; a speed of 14 with the default cap of 7 is scaled to 7
        /// in the same direction.
        /// </summary>
        public void Drop()
        {
            _state = State.NotSelected;
            _rb.isKinematic = false;
            _obralioAnimator.SetTrigger("HasReleased");
            _riseAnimator.SetBool("IsGrabbed", false);

            // Cap velocity to max throw velocity
            if (_rb.velocity.magnitude > maxThrowVelocity)
            {
                _rb.velocity = _rb.velocity.normalized * maxThrowVelocity;
            }
        }

        /// <summary>
        /// Makes IsOnLand false and makes later OnTouchEnd calls return early.
        /// </summary>
        public void DropToExit()
        {
            _state = State.MovingExit;
        }

        public bool IsOnLand()
        {
            return _state == State.NotSelected;
        }

        public void OnLand()
        {
            _state = State.NotSelected;
        }

        public bool HasBeenGrabbed()
        {
            return _hasBeenGrabbed;
        }
        #endregion
    }
}
