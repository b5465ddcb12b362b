/*
 * Drives a single cake through its states. It is Floating during a start delay, then Falling,
 * where it slides toward TargetColumn and eases toward a target speed. When it hits the grid floor
 * or a settled cake it becomes Landed, snaps to its cell and reports to CakeDropController. After
 * a match it is Destroyed and removes itself once its animation ends. The controller owns the
 * grid, and the cake reads it through Instance both to detect landing and to block sideways moves.
 */
using UnityEngine;
using System.Collections;

namespace Callarix.CakeDrop
{
    public class FallingCake : MonoBehaviour
    {
        public CakeDropController.CakeColors CakeColor;
        [SerializeField] protected GameObject onMatchParticle;
        [SerializeField] protected GameObject wildCardGlow;

        public bool Destroyed { get; protected set; }
        public bool Floating { get; protected set; }
        public bool Falling { get; protected set; }
        public int TargetColumn { get; protected set; }
        public int CurrentRow { get; protected set; }
        public bool Landed { get; protected set; }
        public bool fallingFast = false;

        protected Animator animator;
        protected float squishDelay;
        protected Coroutine squishRoutine;

        protected float targetFallspeed;
        protected float fallSpeed;
        [SerializeField] protected float fallSpeedAccel = 9.8f;

        private void Start()
        {
            animator = this.GetComponent<Animator>();
        }

        /// <summary>
        /// Moves one cell at a time from the current column toward the requested one, checking only
        /// CurrentRow, and stops before the first occupied cell. Example: at column 2, asking for 4
        /// with (3, row) occupied leaves the cake at 2.
        /// </summary>
        public void SetTargetColumn(int column)
        {
            column = Mathf.Clamp(column, 0, CakeDropController.NumColumns-1);
            if (column == TargetColumn)
            {
                return;
            }

            if (column > TargetColumn)
            {
                for (int i = TargetColumn; i <= column; i++)
                {
                    if (CakeDropController.Instance.GetCakeForPosition(i, CurrentRow) != null)
                    {
                        break;
                    }
                    else
                    {
                        TargetColumn = i;
                    }
                }
            }
            else
            {
                for (int i = TargetColumn; i >= column; i--)
                {
                   if (CakeDropController.Instance.GetCakeForPosition(i, CurrentRow) != null)
                    {
                        break;
                    }
                    else
                    {
                        TargetColumn = i;
                    }
                }
            }
        }

        /// <summary>
        /// Used by the controller to push a cake up one row when its landing cell is already taken.
        /// </summary>
        public void ForceSetRow(int row)
        {
            CurrentRow = row;
        }

        public void Configure(int startColumn, float fallSpeed) {
            TargetColumn = startColumn;
            this.StartFallingDelayed(fallSpeed, 0.15f, true); 
        }

        /// <summary>
        /// With instant false, the current fallSpeed is kept and Update eases it toward the target.
        /// This is how cakes dropped after a match pick up speed.
        /// </summary>
        public void StartFalling(float speed, bool instant)
        {
            Floating = false;
            Landed = false;
            Falling = true;
            fallingFast = false;
            targetFallspeed = speed;
            if (instant)
            {
                fallSpeed = targetFallspeed;
            }
        }

        public void StartFallingDelayed(float speed, float delay, bool instant)
        {
            // Floating is set before the delay, so the controller's CheckForFalling sees the cake
            // as busy during the wait.
            Floating = true;
            StartCoroutine(this.StartFallingDelayedRoutine(speed, delay, instant));
        }

        IEnumerator StartFallingDelayedRoutine(float speed, float delay, bool instant)
        {
            yield return new WaitForSeconds(delay);
            this.StartFalling(speed, instant);
        }

        public void Squish(float delay)
        {
            if (Destroyed)
            {
                return;
            }


            // Keeps the earliest pending wobble: a new request replaces the scheduled one only if
            // its delay is shorter. With 0.08 s pending, a request at 0 restarts the timer and one
            // at 0.12 is ignored. Once the wobble fires, squishRoutine is null again, so the next
            // request is always taken.
            if (squishRoutine == null || delay < squishDelay)
            {
                squishDelay = delay;
                if (squishRoutine != null)
                {
                    StopCoroutine(squishRoutine);
                }
                squishRoutine = StartCoroutine(SquishRoutine(delay));
            }
        }


        public IEnumerator SquishRoutine(float delay)
        {
            yield return new WaitForSeconds(delay);

            animator.SetTrigger("wobble");
            squishRoutine = null;
        }

        public void SetFallingSpeed(float speed)
        {
            targetFallspeed = speed;
            fallSpeed = speed;
        }

        public void OnMatched()
        {
            Destroyed = true;
            Falling = false;
            Landed = false;
            StartCoroutine(OnMatchedRoutine());
        }

        IEnumerator OnMatchedRoutine()
        {
            // Gives the match animation 1 second before the object is destroyed. The particle
            // spawns offset 15 units along negative z.
            var animTime = 1f;
            animator.SetTrigger("matched");
            Instantiate(onMatchParticle, transform.position + new Vector3(0, 0, -15), Quaternion.identity);

            if (CakeColor == CakeDropController.CakeColors.WildCard) {
                wildCardGlow.SetActive(false);
            }

            yield return new WaitForSeconds(animTime);
            Destroy(gameObject);
        }

        public void Update()
        {
            if(MasterController.Instance.GamePaused)
            {
                return; 
            }
            // A matched cake stays in its cell while animating, because it keeps aligning to the
            // grid instead of falling.
            if (Destroyed)
            {
                UpdatePosition(true);
                return;
            }

            if (Falling)
            {
                // SmoothStep moves the speed part of the way toward targetFallspeed each frame, so
                // a slower start accelerates smoothly.
                fallSpeed = Mathf.SmoothStep(fallSpeed, targetFallspeed, fallSpeedAccel * Time.deltaTime);
                Landed = false;
                transform.localPosition -= new Vector3(0, fallSpeed * Time.deltaTime);
                // The row comes from a floor of local y. It drops to the row below as soon as the
                // cake passes under its cell's lower edge.
                CurrentRow = CakeDropController.Instance.GetRowForPosition(transform.localPosition);

                UpdatePosition(false);

                // When blocked, the cake steps back up to the row it came from. Passing below row
                // 0 clamps to 0. Example: a cake moving into row 2 where a cake already sits
                // settles at row 3 and reports the landing.
                var obstructed = CakeDropController.Instance.GetCakeForPosition(TargetColumn, CurrentRow) != null;
                if (CurrentRow < 0 || obstructed)
                {
                    if (obstructed)
                    {
                        CurrentRow += 1;
                    }
                    // Fix position in case it's off
                    if (CurrentRow < 0)
                    {
                        CurrentRow = 0;
                    }
                    Falling = false;
                    Landed = true;
                    CakeDropController.Instance.OnCakeLanded(this);
                }
            }
        }

        private void LateUpdate()
        {
            // After landing, the cake keeps easing onto its exact cell each frame until it is
            // matched or made to fall again.
            if (Landed)
            {
                fallSpeed = 0;
                UpdatePosition(true);
            }
        }

        protected void UpdatePosition(bool alignToGrid)
        {
            if (alignToGrid)
            {
                // Lerping as Vector2 sets z to 0, which drops the extra depth given to wild cards
                // once they are landed or matched.
                transform.localPosition = Vector2.Lerp(transform.localPosition, CakeDropController.Instance.GetPositionForGrid(TargetColumn, CurrentRow), 20 * Time.deltaTime);
            }
            else
            {
                // While falling, only x eases toward the target column. Y is left to the fall
                // logic, and z is kept.
                transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(CakeDropController.Instance.GetColumnPosition(TargetColumn), transform.localPosition.y, transform.localPosition.z), 20 * Time.deltaTime);
            }
        }
    }
}
