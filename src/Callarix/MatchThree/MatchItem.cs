/*
 * A board piece registers its column and row with the shared controller and glides each frame
 * toward a target world position. It reports to the controller when it starts moving and again
 * when it lands. A touch that moves past the swipe threshold swaps the piece with its neighbour in
 * the main direction of the drag. A touch released without a swipe selects the piece instead.
 * Being matched marks the piece destroyed and removes its object.
 */
using System.Collections;
using UnityEngine;

namespace Callarix.MatchThree
{
    public class MatchItem : MonoBehaviour
    {
        public int matchType;
        public bool isCoin;

        protected bool falling;
        protected float fallSpeed;
        protected float targetFallspeed;
        protected Coroutine squishRoutine;
        protected float squishDelay;
        protected Animator animator;
        protected Vector2 targetPos;
        protected Vector3 mouseStart;
        /// <summary>
        /// Set on press and cleared when a swipe fires, so one press triggers at most one swap and
        /// a release after a swipe does not also select.
        /// </summary>
        protected bool clicked;
        protected bool dragged;

        #region Properties
        /// <summary>
        /// Once set, Update no longer moves the piece.
        /// </summary>
        public bool Destroyed {
            get;
            protected set;
        }

        public int Column {
            get;
            protected set;
        }

        public int Row {
            get;
            protected set;
        }
        #endregion

        private void Start()
        {
            animator = GetComponent<Animator>();
        }

        public void Configure(int column, int row)
        {
            MatchThreeController.Instance.SetItemForPosition(this, column, row);
            fallSpeed = MatchThreeController.Instance.moveSpeed;
            SetTargetPosition(MatchThreeController.Instance.GetPositionForGrid(column, row));

            Column = column;
            Row = row;
        }

        public void SetTargetPosition(Vector2 pos)
        {
            targetPos = pos;
            // Only a piece that is not already at its target reports a move and starts falling, so
            // a piece placed exactly in position never gets a landing callback.
            if ((Vector2)transform.position != targetPos) {
                MatchThreeController.Instance.OnItemMoved(this);
                falling = true;
            }

            // Fetches the Animator here because this can run before Unity calls Start, for example
            // right after the piece is created.
            Start();
            // Clears any Land trigger still pending from an earlier landing so it cannot fire
            // after this Fall.
            animator.ResetTrigger("Land");
            animator.SetTrigger("Fall");
        }

        public void OnMatched(bool skipAnims)
        {
            Destroyed = true;
            // Stops movement so a matched piece never reports a landing.
            falling = false;
            if (skipAnims) {
                Destroy(gameObject);
            } else {
                StartCoroutine(OnMatchedRoutine());
            }
        }

        public void OnMouseDown()
        {            
            if (Destroyed || !MatchThreeController.Instance.IsGameRunning)
                return;

            clicked = true;
            mouseStart = Camera.main.ScreenToWorldPoint(InputHelper.GetTouch(0).position);
        }

        public void OnMouseDrag()
        {
            if (!clicked || !MatchThreeController.Instance.IsGameRunning)
                return;

            // Start minus current, so a finger moving left gives a positive x. Starting at x = 2
            // and now at x = 1.4 gives delta.x = 0.6, which counts as a swipe left if the
            // threshold is 0.5.
            Vector2 delta = mouseStart - Camera.main.ScreenToWorldPoint(InputHelper.GetTouch(0).position);

            if (Mathf.Abs(delta.x) > MatchThreeController.Instance.minSwipeAmount || Mathf.Abs(delta.y) > MatchThreeController.Instance.minSwipeAmount) {
                clicked = false;

                // The larger axis decides the direction, and a tie such as (0.6, 0.6) counts as
                // vertical.
                if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) {
                    //Horizontal swipe
                    if (delta.x > 0) {
                        //Swipe left
                        MatchThreeController.Instance.SwitchItem(this, MatchThreeController.Instance.GetItemForPosition(Column - 1, Row));
                    } else {
                        //Swipe right
                        MatchThreeController.Instance.SwitchItem(this, MatchThreeController.Instance.GetItemForPosition(Column + 1, Row));
                    }
                } else {
                    //Vertical swipe
                    if (delta.y > 0) {
                        //Swipe down
                        MatchThreeController.Instance.SwitchItem(this, MatchThreeController.Instance.GetItemForPosition(Column, Row - 1));
                    } else {
                        //Swipe up
                        MatchThreeController.Instance.SwitchItem(this, MatchThreeController.Instance.GetItemForPosition(Column, Row + 1));
                    }
                }
            }
        }

        public void OnMouseUp()
        {
            // Selects only when the press never became a swipe.
            if (clicked) {
                clicked = false;
                MatchThreeController.Instance.SelectItem(this);
            }            
        }

        private IEnumerator OnMatchedRoutine()
        {
            float animTime = 1f;

            // The Animator can still be null if the piece is matched before Start has run.
            if (animator == null)
                animator = GetComponent<Animator>();

            animator.SetTrigger("matched");

            yield return new WaitForSeconds(animTime);

            Destroy(this.gameObject);
        }

        public void Update()
        {
            if (Singleton<MasterController>.Instance.GamePaused)
                return;

            if (Destroyed)
                return;
            if (falling) {
                // MoveTowards moves the piece by at most fallSpeed × deltaTime per frame and never
                // overshoots. At speed 10 and a 0.02 s frame, that is 0.2 units per frame.
                transform.position = Vector3.MoveTowards(transform.localPosition, targetPos, fallSpeed * Time.deltaTime);

                if ((Vector2)transform.position == targetPos) {
                    // Falling is cleared before the callbacks, so the landing is reported only
                    // once per move.
                    falling = false;
                    Land();
                    MatchThreeController.Instance.OnItemLanded(this);
                }
            }
        }

        protected void Land()
        {
            animator.SetTrigger("Land");
        }

        public void TriggerHint()
        {
            animator.SetTrigger("Hint");
        }
    }
}
