/*
 * Drives one thrower character. SetObralio turns on one of several models and caches its animator,
 * its hand spawn point and its object, and every animation call depends on that cache. Start sets
 * an initial walk timer and facing, and can start a jump-in or a delayed appearance; both wait a
 * frame for that setup. Each frame Update advances the throw cooldown and eases rotation toward
 * targetRotation. Unless the character is stationary or mid-jump, and only while the controller
 * reports the game running, CheckWalk moves it along x and randomly switches between walking
 * either way and standing. ThrowPie gates throws on a cooldown and places the pie at the hand once
 * the throw animation has begun.
 */
using System.Collections;
using UnityEngine;

namespace Callarix.ChefClub
{
    public class ChefClubObralio : MonoBehaviour
    {
        /// <summary>
        /// Parallel to callarixHands: the same index picks a model and its throw spawn point, so
        /// both arrays must have the same length and order.
        /// </summary>
        [SerializeField] private GameObject[] callarix = null;
        [SerializeField] private Transform[] callarixHands = null;
        /// <summary>
        /// Set only by SetObralio, so it stays null until a model is chosen; ThrowPieIE reads its
        /// position.
        /// </summary>
        private Transform spawnPoint = null;
        [SerializeField] private float walkSpeed = 0;
        [SerializeField] private float turnSpeed = 0;
        [SerializeField] private float minX = 0;
        [SerializeField] private float maxX = 0;
        /// <summary>
        /// Seconds a walk or a stand must last before the random change in CheckWalk can fire.
        /// </summary>
        [SerializeField] private float minWalkTime = 0;
        /// <summary>
        /// Cooldown in seconds, compared with timeSinceThrow by CanThrow.
        /// </summary>
        [SerializeField] private float minThrowTime = 0;
        /// <summary>
        /// When true, CheckWalk is skipped entirely, but Update still eases the rotation.
        /// </summary>
        [SerializeField] public bool stationary = false;
        [SerializeField] public bool tallAllowed = false;

        /// <summary>
        /// Euler angles that Update eases toward: yaw -90 or 90 while walking, ForwardsRotation
        /// while standing.
        /// </summary>
        private Vector3 targetRotation;
        /// <summary>
        /// Both flags false means standing; WalkLeft and WalkRight keep at most one of them true.
        /// </summary>
        private bool walkingLeft;
        private bool walkingRight;
        /// <summary>
        /// Seconds since the last walk, turn or stop.
        /// </summary>
        private float walkTime;
        /// <summary>
        /// Starts at 0, so the first throw is refused until minThrowTime seconds have passed.
        /// </summary>
        private float timeSinceThrow;

        private Animator obralioAnimator;
        private GameObject obralioObject;

        [Header("Jump In")]
        [SerializeField] private bool jumping = false;
        [System.NonSerialized] private Vector3 jumpStartPosition;
        [System.NonSerialized] private Vector3 jumpEndPosition;
        /// <summary>
        /// The jump begins here and lands wherever the object was placed in the scene.
        /// </summary>
        [SerializeField] private Transform jumpStartTransform = null;
        [SerializeField] private float jumpDuration;
        [SerializeField] private float jumpHeight;
        [SerializeField] private iTween.EaseType jumpEaseType;

        [Header("Appear")]
        [SerializeField] private bool appearing = false;
        [SerializeField] private float appearDelay;

        private void Start()
        {
            // Starts the walk timer partway, between 0 and minWalkTime, so the first random change
            // can come sooner than a full minWalkTime.
            walkTime = Random.Range(0, minWalkTime);
            targetRotation = ForwardsRotation;

            // Both flags may be set; the jump and the appearance then run at the same time.
            if (jumping)
            {
                StartCoroutine(DoJump());
            }

            if (appearing)
            {
                StartCoroutine(DoAppear());
            }
        }

        public bool CanThrow
        {
            get { return timeSinceThrow >= minThrowTime; }
        }

        public int ObralioCount
        {
            // Valid SetObralio indices run from 0 to this count minus one.
            get { return callarix.Length; }
        }

        private Vector3 ForwardsRotation
        {
            get
            {
                // Uses the position as a direction from the world origin with y dropped, so the
                // character faces straight away from the origin in the XZ plane; for example, at
                // (0, 0, -5) the yaw is 180.
                Vector3 dir = transform.position;
                dir.y = 0;
                return Quaternion.LookRotation(dir).eulerAngles;
            }
        }

        public void SetObralio(int index)
        {
            // An index outside the range deactivates every model and leaves the cached references
            // as they were.
            for (int i = 0; i < callarix.Length; i++)
            {
                callarix[i].gameObject.SetActive(i == index);

                if (i == index)
                {
                    spawnPoint = callarixHands[i];

                    obralioObject = callarix[i];
                    obralioAnimator = callarix[i].GetComponent<Animator>();
                }
            }
        }

        private void Update()
        {
            // The cooldown keeps counting while standing, walking or jumping.
            timeSinceThrow += Time.deltaTime;

            if (!jumping)
            {
                // Lerp by turnSpeed * deltaTime gives an easing that slows as it nears the target;
                // a factor of 1 or more snaps at once.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(targetRotation), turnSpeed * Time.deltaTime);
            }

            // Requires ChefClubController.Instance to exist whenever a non-stationary character is
            // not jumping.
            if (!stationary && !jumping && ChefClubController.Instance.IsGameRunning)
            {
                CheckWalk();
            }
        }

        private void CheckWalk()
        {
            // walkingLeft moves toward +x and walkingRight toward -x, by walkSpeed units per
            // second.
            if (walkingLeft)
            {
                transform.position += new Vector3(walkSpeed * Time.deltaTime, 0, 0);
            }
            else if (walkingRight)
            {
                transform.position -= new Vector3(walkSpeed * Time.deltaTime, 0, 0);
            }

            walkTime += Time.deltaTime;

            // Past maxX the character steps back one frame's movement, then with even odds walks
            // right (toward -x) or stops; minX mirrors this.
            if (transform.position.x > maxX)
            {
                transform.position -= new Vector3(walkSpeed * Time.deltaTime, 0, 0);

                if (Random.Range(0, 2) == 0)
                {
                    WalkRight();
                }
                else
                {
                    StopWalking();
                }
            }
            else if (transform.position.x < minX)
            {
                transform.position += new Vector3(walkSpeed * Time.deltaTime, 0, 0);

                if (Random.Range(0, 2) == 0)
                {
                    WalkLeft();
                }
                else
                {
                    StopWalking();
                }
            }
            else if (walkTime > minWalkTime && Random.Range(0, 100) == 0)
            {
                // Walking either way, it either reverses or stops with even odds; standing, it
                // starts walking one way or the other.
                if (walkingLeft)
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        WalkRight();
                    }
                    else
                    {
                        StopWalking();
                    }
                }
                else if (walkingRight)
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        WalkLeft();
                    }
                    else
                    {
                        StopWalking();
                    }
                }
                else
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        WalkRight();
                    }
                    else
                    {
                        WalkLeft();
                    }
                }
            }
        }

        private void WalkLeft()
        {
            // Faces yaw -90, fires WalkStart and restarts the walk timer.
            targetRotation = new Vector3(0, -90, 0);
            obralioAnimator.SetTrigger("WalkStart");
            walkingLeft = true;
            walkingRight = false;
            walkTime = 0;
        }

        private void WalkRight()
        {
            targetRotation = new Vector3(0, 90, 0);
            obralioAnimator.SetTrigger("WalkStart");
            walkingRight = true;
            walkingLeft = false;
            walkTime = 0;
        }

        public void StopWalking()
        {
            // Does nothing when already facing forwards, so repeated calls while standing neither
            // re-fire Idle nor reset walkTime.
            if (targetRotation != ForwardsRotation)
            {
                obralioAnimator.SetTrigger("Idle");
                targetRotation = ForwardsRotation;
                walkingLeft = false;
                walkingRight = false;
                walkTime = 0;
            }
        }

        public bool ThrowPie(ThrownPie pie)
        {
            // A refused throw leaves the pie untouched and inactive.
            if (!CanThrow)
            {
                return false;
            }

            // The cooldown is reset at once rather than after the 0.2 s delay, so a second call in
            // that window is refused.
            timeSinceThrow = 0;
            StartCoroutine(ThrowPieIE(pie));

            return true;
        }

        protected IEnumerator ThrowPieIE(ThrownPie pie)
        {
            // Stops walking first, so the throw plays facing forwards.
            StopWalking();

            obralioAnimator.SetTrigger("Throw");
            yield return new WaitForSeconds(0.2f);

            // Puts the walk timer just under minWalkTime, so the random walk change becomes
            // possible again about 0.1 s later.
            walkTime = minWalkTime - 0.1f;

            // Activating the pie at the hand runs ThrownPie.OnEnable, which aims from this
            // position.
            pie.transform.position = spawnPoint.position;
            pie.gameObject.SetActive(true);
        }

        protected IEnumerator DoJump()
        {
            jumping = true;

            jumpStartPosition = jumpStartTransform.position;
            // The landing point is the scene position captured before the object is moved to the
            // start.
            jumpEndPosition = transform.position;

            transform.position = jumpStartPosition;
            // Waits one frame so SetObralio has assigned the animator before the trigger is set.
            yield return new WaitForEndOfFrame();

            Vector3 lookForwards = jumpStartPosition - jumpEndPosition;
            lookForwards.y = 0;
            transform.rotation = Quaternion.LookRotation(lookForwards);
            obralioAnimator.SetTrigger("Jump");

            // Signed drop from the apex to the landing. With start y 0, jumpHeight 2 and end y 1
            // this is -1, so jumpRiseLerp = 2 / (2 + 1) ≈ 0.67 and the apex sits about two thirds
            // of the way along.
            float jumpFallHeight = jumpEndPosition.y - (jumpStartPosition.y + jumpHeight);
            float jumpRiseLerp = Mathf.Abs(jumpHeight) / (Mathf.Abs(jumpHeight) + Mathf.Abs(jumpFallHeight));

            Vector3 jumpRisePosition = Vector3.Lerp(jumpStartPosition, jumpEndPosition, jumpRiseLerp);
            jumpRisePosition.y = jumpStartPosition.y + jumpHeight;

            // iTween moves along a curved path through start, apex and landing over jumpDuration.
            iTween.MoveTo(gameObject, iTween.Hash(
                "path", new Vector3[] { jumpStartPosition, jumpRisePosition, jumpEndPosition },
                "time", jumpDuration,
                "easetype", jumpEaseType
            ));

            // The second Jump trigger fires 0.25 s before the path ends.
            yield return new WaitForSeconds(jumpDuration - 0.25f);
            obralioAnimator.SetTrigger("Jump");

            yield return new WaitForSeconds(0.25f);
            // Clears the flag at about jumpDuration in total, which hands rotation and walking
            // back to Update.
            jumping = false;
            targetRotation = ForwardsRotation;
        }

        protected IEnumerator DoAppear()
        {
            // Waits one frame so obralioObject has been set by SetObralio before it is hidden.
            yield return new WaitForEndOfFrame();

            // The chosen model is hidden for appearDelay seconds, then shown again.
            appearing = true;
            obralioObject.SetActive(false);
            yield return new WaitForSeconds(appearDelay);
            obralioObject.SetActive(true);
            appearing = false;
        }
    }
}
