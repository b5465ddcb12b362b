/*
 * Lane-switching player for ShelfRunner. The up arrow or an upward swipe raises the lane, and the
 * down arrow or a downward swipe lowers it, within -1 to 1. On the next Update it tweens its y to
 * the manager's height for that lane with DOTween. While a tween runs, new lane input is ignored,
 * though the lane value itself changes the moment input is accepted.
 */
using UnityEngine;
using DG.Tweening;

namespace ShelfRunner
{
    public class Player : MonoBehaviour
    {
#region Attributes
        /// <summary>
        /// Set by accepted input and consumed at the top of the next Update, so the tween starts
        /// one frame after the lane changes.
        /// </summary>
        private bool hasChangedLane = false;
        /// <summary>
        /// True from the tween's start until its OnComplete callback. Input that arrives during the
        /// frame between acceptance and tween start is still accepted.
        /// </summary>
        private bool isChangingLane = false; 

        [SerializeField]
        private float laneChangeTime = 0.5f;

        private Lane lane;

        private ShelfRunnerManager manager;

        public Lane Lane
        {
            get { return lane; }
        }

        //Swipe handler
        [SerializeField]
        private double tapInterval;
        
        private Vector2 startPressPosition;
        private Vector2 endPressPosition;
        private float buttonDownPhaseStart;

        private Vector2 currentSwipe;
#endregion

#region Unity Functions
        private void Start()
        {
            manager = (ShelfRunnerManager)Callarix.GameController.Instance;
        }

        private void Update()
        {
            if (!manager.IsGameRunning)
                return;

            if (hasChangedLane)
            {
                hasChangedLane = false;
                // Targets the height of the already-updated lane. Ease.InQuad starts slowly and
                // speeds up toward the end.
                Tween tween = transform.DOMoveY(((ShelfRunnerManager)Callarix.GameController.Instance).GetLaneHeight(lane), laneChangeTime, false);
                isChangingLane = true;
                tween.OnComplete(()=> {
                    isChangingLane = false;
                });
                tween.SetEase(Ease.InQuad);
                tween.Play();
            }

            //Only non Editor, is swipe
            bool isSwipeUp = false, isSwipeDown = false;
            
            // All touches share one start position and time, so with several fingers the latest
            // Began overwrites them.
            foreach (Touch touch in Input.touches)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        startPressPosition = touch.position;
                        endPressPosition = touch.position;
                        buttonDownPhaseStart = Time.time;
                        break;
                    case TouchPhase.Moved:
                        endPressPosition = touch.position;
                        break;
                    case TouchPhase.Ended:
                        if (Time.time - buttonDownPhaseStart > tapInterval)
                        {
                            endPressPosition = new Vector2(touch.position.x, touch.position.y);
                            currentSwipe = new Vector2(endPressPosition.x - startPressPosition.x, endPressPosition.y - startPressPosition.y);
                            currentSwipe.Normalize();

                            // The swipe angle is snapped to the nearest 90 degrees, so an upward
                            // swipe yields 90 and sets the up flag, and a downward swipe yields -90
                            // and sets the down flag.
                            float angle = Mathf.Round(Mathf.Atan2(currentSwipe.y, currentSwipe.x) * Mathf.Rad2Deg / 90) * 90;
                            // The 1 degree tolerance absorbs float error in the snapped angle. A
                            // snapped 0 or ±180 (a horizontal swipe) sets neither flag.
                            if (System.Math.Abs(angle - 90) < 1f)
                            {
                                isSwipeUp = true;
                            }
                            else if (System.Math.Abs(angle + 90) < 1f)
                            {
                                isSwipeDown = true;
                            }
                        }
                        break;
                }
            }

            if (Input.GetKeyDown(KeyCode.UpArrow) || isSwipeUp)
            {
                if (!isChangingLane)
                {
                    hasChangedLane = true;
                    // Clamping to 0..1 means up from -1 gives 0, from 0 gives 1, and from 1 stays
                    // 1.
                    lane = (Lane)Mathf.Clamp((int)lane + 1, 0, 1);
                }
            }

            if(Input.GetKeyDown(KeyCode.DownArrow) || isSwipeDown)
            {
                if (!isChangingLane)
                {
                    hasChangedLane = true;
                    // Clamping to -1..0 means down from 1 gives 0, from 0 gives -1, and from -1
                    // stays -1.
                    lane = (Lane)Mathf.Clamp((int)lane - 1, -1, 0);
                }
            }
        }
#endregion

        public void SetSprite(Sprite sprite)
        {
            GetComponent<SpriteRenderer>().sprite = sprite;
        }
    }

}
