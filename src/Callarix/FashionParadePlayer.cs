/*
 * Moves the player forward continuously on a one-unit grid, turning on angles given by the caller
 * and buffering a blocked turn until that side opens. Update skips all movement while time is up,
 * while the game is paused or not running, and before the first MovePlayer call. It stops forward
 * steps while a wall lies within one unit ahead or while the controller sets PlayerStopped.
 * Pickups call SpeedUpPlayer for a timed speed boost that Update counts down.
 */
using UnityEngine;

namespace Callarix{
    public class FashionParadePlayer : MonoBehaviour{
        float gridSize = 1;
        float playerspeed = 15;
        protected bool firstMove;
        /// <summary>
        /// Vector3.one means no buffered turn, since a real direction has only one nonzero axis.
        /// </summary>
        Vector3 storedDirection = Vector3.one;
        bool playerStopped;
        Quaternion storedAngle;
        Animator animator;
        public bool timeUp;
        Vector3 pos1 = Vector3.zero;
        Vector3 pos2 = Vector3.zero;

        [SerializeField]
        GameObject speedParticles;
        [SerializeField]
        float playerMinSpeed = 15;
        [SerializeField]
        float playerMaxSpeed = 22;
        [SerializeField]
        float speedBonusTimer = 300;
        float speedTime;
        bool speedUp;

        #region Properties
        public Animator Animator {
            get { return animator; }
        }
        public bool PlayerStopped
        {
            get { return playerStopped; }
            set
            {
                playerStopped = value;
            }
        }
        #endregion

        void Start(){
            animator = GetComponent<Animator>();
            firstMove = false;
            timeUp = false;
        }

        void Update(){
            if (timeUp)
            {
                return;
            }
            if (Singleton<MasterController>.Instance.GamePaused || !FashionParadeGameController.Instance.IsGameRunning)
            {
                return;
            }
            if (speedUp)
            {
                if (speedTime > 0)
                {
                    speedTime = speedTime - (1 * Time.deltaTime);
                }
                else if (speedTime <= 0)
                {
                    animator.speed = 1;
                    speedParticles.SetActive(false);
                    playerspeed = playerMinSpeed;
                    speedUp = false;
                }
            }

            pos1 = transform.position;
            // pos2 is where this frame's step would land; comparing it with pos1 shows whether the
            // player is heading toward positive x or z.
            pos2 = transform.position + (new Vector3(transform.forward.x * playerspeed, transform.forward.y, transform.forward.z * playerspeed) * Time.deltaTime);

            // A buffered turn is applied once nothing lies within gridSize in its direction.
            // Before the rotation, x is snapped up to the next integer when moving toward positive
            // x or z and down otherwise, so an x of 3.4 becomes 4 or 3.
            if (storedDirection != Vector3.one && !Physics.Raycast(transform.position, storedDirection, gridSize))
            {
                if ((pos2.x - pos1.x > 0) || (pos2.z - pos1.z > 0))
                {
                    transform.position = new Vector3(Mathf.CeilToInt(transform.position.x), transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(Mathf.FloorToInt(transform.position.x), transform.position.y, transform.position.z);
                }
                gameObject.transform.localRotation = storedAngle;
                storedDirection = Vector3.one;
            }

            // Forward movement is gated each frame by a 1-unit raycast. Reaching a wall sets Idle
            // once and leaves the player in place.
            if (Physics.Raycast(transform.position, transform.forward, 1) == false)
            {
                if (firstMove && !playerStopped)
                {
                    transform.position = transform.position + (new Vector3(transform.forward.x * playerspeed, transform.forward.y, transform.forward.z * playerspeed) * Time.deltaTime);
                }
            }
            else
            {
                if (!animator.GetBool("Idle"))
                {
                    animator.SetBool("Idle", true);
                }
            }
        }

        /// <summary>
        /// Maps the four accepted angles to grid directions: 90 is back, 180 or -180 is left, -90
        /// is forward and 0 is right. The facing rotation is angle + 90 degrees about y. Any other
        /// angle keeps a zero direction.
        /// </summary>
        public void MovePlayer(float angle){
            firstMove = true;
            RaycastHit hit;
            Vector3 direction = new Vector3();
            if (angle == 90)
            {
                direction = Vector3.back;
            }
            else if (angle == 180 || angle == -180)
            {
                direction = Vector3.left;
            }
            else if (angle == -90)
            {
                direction = Vector3.forward;
            }
            else if (angle == 0)
            {
                direction = Vector3.right;
            }
            // When a wall lies within one unit in the requested direction, the turn is stored for
            // Update instead of applied, so a turn given just before a junction takes effect
            // there.
            if (Physics.Raycast(transform.position, direction, gridSize))
            {
                storedAngle = Quaternion.Euler(0, angle + 90, 0);
                storedDirection = direction;
            }
            else
            {
                if (!playerStopped)
                {
                    animator.SetTrigger("Run");
                    animator.SetBool("Idle", false);
                }
                gameObject.transform.localRotation = Quaternion.Euler(0, angle + 90, 0);
            }
        }

        /// <summary>
        /// Each pickup resets the boost timer to speedBonusTimer seconds rather than adding to it.
        /// When the timer runs out, Update restores the normal speed, animation rate and particles.
        /// </summary>
        public void SpeedUpPlayer()
        {
            playerspeed = playerMaxSpeed;
            speedTime = speedBonusTimer;
            speedParticles.SetActive(true);
            animator.speed = 1.5f;
            speedUp = true;
        }
    }
}
