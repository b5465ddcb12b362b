/*
 * Drives all sticker input on the canvas: picking, dragging, two-finger pinch scaling and
 * rotation, deleting by dropping on the bin, and spawning new stickers from the list. A one-finger
 * touch selects the topmost live sticker under it and enters Moving. A second finger entering
 * selects or keeps a sticker and enters Adjusting. Every start value is captured when a touch
 * begins, and later frames derive position, scale and angle from those values. Each change is
 * recorded in UndoStack before or as it happens, and the selection is mirrored by a single shared
 * outline object. Other panels pause input by calling DisableTouches and EnableTouches in pairs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the input for creating and manipulating Stickers.
/// </summary>
namespace Callarix.StationeryShop
{
    public class StickerPicker : MonoBehaviour
    {
        private static StickerPicker _instance;
        public static StickerPicker Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<StickerPicker>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// minSize and maxSize clamp the uniform localScale during a pinch, not the rect size; a
        /// new sticker starts at scale 1.
        /// </summary>
        [SerializeField]
        private float minSize = 0.5f;
        [SerializeField]
        private float maxSize = 6.0f;

        [SerializeField]
        private RectTransform deleteButton;

        [SerializeField]
        private GameObject undoButton;

        [SerializeField]
        private CallaRixticker callaRixtickerPrefab;

        [SerializeField]
        private CallaRixticker speechStickerLeft;

        [SerializeField]
        private CallaRixticker speechStickerRight;

        [SerializeField]
        private EmoteSticker genericSticker;

        [SerializeField]
        private GameObject stickerParent;

        [SerializeField]
        private GameObject buttonsParent;

        [SerializeField]
        private Canvas canvas;

        [SerializeField]
        private RectTransform leftPanel;

        /// <summary>
        /// Nothing means no drag is active, Moving means one finger drags the selection, and
        /// Adjusting means two fingers scale and rotate it.
        /// </summary>
        private enum States
        {
            Nothing,
            Moving,
            Adjusting
        }

        /// <summary>
        /// Values captured when a gesture begins. startPos is also what a delete records, so
        /// undoing a delete puts the sticker back where the drag started.
        /// </summary>
        private Vector2 startPos;
        private float startSize;
        private float startRotation;
        private float startAngle;
        private float startDis;

        private Vector2 touchStart1;
        private Vector2 touchStart2;
        /// <summary>
        /// touch1index and touch2index hold fingerIds captured at the start of a pinch.
        /// </summary>
        private int touch1index;
        private int touch2index;

        private CallaRixticker currentSticker;
        private StickerOutline stickerOutline;

        private int touchCount = 0;
        /// <summary>
        /// Set when a one-finger drag begins, so that at most one Move action is recorded per drag.
        /// </summary>
        private bool queueMovementStack;


        /// <summary>
        /// A counter rather than a flag, so nested disable calls from several panels need the same
        /// number of enable calls before input returns.
        /// </summary>
        private int touchesDisabledCount = 0;

        private Panel gamePanel;

        private States state;

        private Coroutine cancelRoutine;

        public bool TouchesEnabled
        {
            get
            {
                return touchesDisabledCount == 0;
            }
        }

        public void CancelTouch()
        {
            // Deselection waits one frame, and the coroutine handle is kept so a sticker spawned
            // in the meantime can stop it.
            cancelRoutine = StartCoroutine(CancelTouchIE());
        }

        protected IEnumerator CancelTouchIE()
        {
            yield return 0;
            SetCurrentSticker(null);
            cancelRoutine = null;
        }

        public void TrashSelectedSticker()
        {
            if (currentSticker)
            {
                // Records the pre-drag position and rotation, so undo restores the sticker as it
                // was before it was dragged onto the bin.
                UndoStack.Instance.RecordDestroy(currentSticker, startPos, currentSticker.GetComponent<RectTransform>().sizeDelta, Quaternion.Euler(0, 0, startRotation), currentSticker.transform.localScale);
                currentSticker.DestroyAnim();
                SetCurrentSticker(null);
            }
        }

        public void ClearSelectedSticker()
        {
            SetCurrentSticker(null);
        }

        void Update()
        {
            // While paused, nothing changes, including the state, the selection and the visibility
            // of the delete and undo buttons.
            if (!TouchesEnabled || StationeryShopController.Instance.TouchDisabled)
            {
                return;
            }

            // Lifting the finger, which leaves a count other than one, drops a sticker that was
            // marked invalid over the delete bin, so the delete happens on release.
            if (InputHelper.touchCount != 1 && currentSticker != null)
            {
                if (!currentSticker.Valid)
                {
                    TrashSelectedSticker();
                }
            }

            touchCount = InputHelper.touchCount;
            foreach (var touch in InputHelper.touches)
            {
                // Touches that start over a UI button are skipped so the same tap does not also
                // pick a sticker.
                if (!TouchIsValid(touch))
                {
                    continue;
                }

                if (touch.phase == TouchPhase.Began)
                {
                    // A single new finger always replaces the selection, with null when it lands
                    // on empty canvas.
                    if (InputHelper.touchCount == 1)
                    {
                        SetCurrentSticker(GetClosestSticker(touch.position));
                        if (currentSticker != null)
                        {
                            // touchStart1 minus startPos is the grab offset; keeping it stops the
                            // sticker from jumping so its centre sits under the finger.
                            touch1index = touch.fingerId;
                            touchStart1 = TouchToLocalPoint(touch.position);
                            startPos = currentSticker.transform.localPosition;
                            startSize = currentSticker.transform.localScale.x;
                            startRotation = currentSticker.transform.localEulerAngles.z;

                            state = States.Moving;
                            queueMovementStack = true;
                        }
                    }
                    else if (InputHelper.touchCount == 2)
                    {
                        var secondTouchPos = touch.position;
                        foreach (var t in InputHelper.touches)
                        {
                            if (touch.fingerId != t.fingerId)
                            {
                                secondTouchPos = t.position;
                                touch2index = t.fingerId;
                                break;
                            }
                        }
                        // This is the midpoint of the two touches. For touches at (100,100) and
                        // (300,100) it gives (200,100), which picks a sticker when none is
                        // selected yet.
                        Vector2 touchCenter = secondTouchPos + (touch.position - secondTouchPos) / 2.0f;
                        if (currentSticker == null)
                        {
                            SetCurrentSticker(GetClosestSticker(touchCenter));
                        }

                        if (currentSticker != null)
                        {
                            touch1index = touch.fingerId;
                            touchStart1 = TouchToLocalPoint(touch.position);
                            touchStart2 = TouchToLocalPoint(secondTouchPos);
                            startDis = Vector2.Distance(touchStart1, touchStart2);
                            startPos = currentSticker.transform.localPosition;
                            startSize = currentSticker.transform.localScale.x;
                            startRotation = currentSticker.transform.localEulerAngles.z;
                            Vector2 aVec = touchStart1 - touchStart2;
                            aVec.Normalize();
                            // Atan2(x, y) measures the finger line clockwise from the up axis in
                            // degrees. Fingers from (0,0) to (0,100) give 0, and fingers from
                            // (0,0) to (100,0) give 90.
                            startAngle = Mathf.Atan2(aVec.x, aVec.y) * Mathf.Rad2Deg;
                            state = States.Adjusting;

                            // Recorded as soon as the pinch starts, so undo returns to the
                            // pre-pinch size, rotation and scale even if the fingers never move.
                            UndoStack.Instance.RecordScaleAndRotation(currentSticker, currentSticker.SizeDelta, currentSticker.transform.rotation, currentSticker.transform.localScale);
                        }
                    }
                }
            }

            if (touchCount == 0)
            {
                state = States.Nothing;
            }
            // Lifting one finger of a pinch ends the gesture; it does not fall back to Moving
            // until a new touch begins.
            if (state == States.Adjusting && touchCount < 2)
            {
                state = States.Nothing;
            }

            // The delete bin shows only while a sticker is selected, and the undo button takes its
            // place otherwise.
            deleteButton.gameObject.SetActive(currentSticker != null);
            undoButton.gameObject.SetActive(!deleteButton.gameObject.activeSelf);

            if (currentSticker != null)
            {
                if (state == States.Moving)
                {
                    var t = InputHelper.GetTouch(0);
                    Vector2 touchPos = TouchToLocalPoint(t.position);
                    // For example, with the sticker at (100,0) grabbed at (120,10), the offset is
                    // (20,10), and a finger at (220,10) places the sticker at (200,0).
                    Vector2 diff = touchStart1 - startPos;
                    touchPos = touchPos - diff;
                    currentSticker.MoveToLocalPosition(touchPos);
                    // Movement of 10 local units or less does not count as a move, so a tap that
                    // only selects pushes nothing onto the undo stack.
                    if (queueMovementStack && Vector2.Distance(currentSticker.transform.localPosition, startPos) > 10.0f)
                    {
                        UndoStack.Instance.RecordMovement(currentSticker, startPos);
                        queueMovementStack = false;
                    }
                    // Hovering over the bin only marks the sticker invalid; the trash happens on
                    // release.
                    if (RectTransformUtility.RectangleContainsScreenPoint(deleteButton, t.position, canvas.worldCamera))
                    {
                        currentSticker.SetValid(false);
                    }
                }
                else if (state == States.Adjusting)
                {
                    var t1 = TouchToLocalPoint(GetTouchPositionByFingerId(touch1index));
                    var t2 = TouchToLocalPoint(GetTouchPositionByFingerId(touch2index));

                    var dis = Vector2.Distance(t1, t2);
                    float newDis = dis - startDis;
                    // This works out to startSize times the ratio of the current finger distance
                    // to the starting one, clamped to [minSize, maxSize]. With startSize 1,
                    // fingers going from 200 apart to 300 apart give 1.5.
                    var newSize = Mathf.Max(Mathf.Min(((startDis + newDis) / startDis) * startSize, maxSize), minSize);

                    currentSticker.transform.localScale = newSize * Vector3.one;

                    Vector2 d = t1 - t2;
                    d.Normalize();
                    float newAngle = Mathf.Atan2(d.x, d.y) * Mathf.Rad2Deg;
                    // Twisting the fingers clockwise raises newAngle, so the difference lowers the
                    // z rotation by the same amount. In Unity that turns the sticker clockwise to
                    // follow the fingers.
                    float changeInAngle = startAngle - newAngle;
                    currentSticker.transform.localRotation = Quaternion.Euler(0, 0, (startRotation) + changeInAngle);
                }
            }
        }

        public void SpawnCallaRixticker(string imagePath, Shopkin obralio)
        {
            SpawnCallaRixticker(imagePath, stickerParent.transform.position, obralio);
        }

        public void SpawnCallaRixticker(string imagePath, Vector3 pos, Shopkin obralio)
        {
            // Spawning only works during a single-finger touch, because the new sticker goes
            // straight into Moving and follows that finger.
            if (InputHelper.touchCount != 1)
            {
                return;
            }

            // This stops a pending deselect from an undo so it cannot clear the sticker being
            // created this frame.
            if (cancelRoutine != null)
            {
                StopCoroutine(cancelRoutine);
            }
            cancelRoutine = null;

            currentSticker = GameObject.Instantiate(callaRixtickerPrefab, Vector3.zero, Quaternion.identity);
            currentSticker.transform.SetParent(stickerParent.transform);
            currentSticker.transform.localScale = Vector2.one;
            currentSticker.transform.position = pos;
            // Setting touchStart1 equal to startPos makes the grab offset zero, so a freshly
            // spawned sticker is centred on the finger while dragged.
            touchStart1 = startPos;
            state = States.Moving;

            StickerImageManager.Instance.ApplyCallaRixticker(imagePath, currentSticker);

            // The creation is pushed after the sticker is built, so undoing it destroys the whole
            // object.
            UndoStack.Instance.RecordCreation(currentSticker.gameObject);
            SetStickerOutline();
        }

        public void SpawnGenericSticker(Texture2D texture)
        {
            SpawnGenericSticker(texture, stickerParent.transform.position);
        }

        public void SpawnGenericSticker(Texture2D texture, Vector3 pos)
        {
            if (InputHelper.touchCount != 1)
            {
                return;
            }
            currentSticker = GameObject.Instantiate(genericSticker);
            currentSticker.transform.SetParent(stickerParent.transform, false);
            currentSticker.transform.position = pos;
            touchStart1 = startPos;
            currentSticker.SetImage(texture);
            state = States.Moving;

            UndoStack.Instance.RecordCreation(currentSticker.gameObject);
            SetStickerOutline();
        }

        public Vector2 TouchToLocalPoint(Vector2 touchPoint)
        {
            Vector2 point;
            // Converts a screen point into the sticker parent's local space through the canvas
            // camera. Stored sticker positions and drag offsets all use this space.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(stickerParent.GetComponent<RectTransform>(), touchPoint, canvas.worldCamera, out point);
            return point;
        }

        /// <summary>
        /// The search runs from the last child to the first because later siblings draw on top, so
        /// the topmost live sticker under the point wins rather than the nearest one.
        /// </summary>
        private CallaRixticker GetClosestSticker(Vector2 touchPoint)
        {
            //find if we're touching any existing sticker
            for (int i = stickerParent.transform.childCount; i > 0; --i)
            {
                var sticker = stickerParent.transform.GetChild(i - 1).GetComponent<CallaRixticker>();
                if (!sticker)
                {
                    continue;
                }

                // Stickers that are playing their destroy animation or waiting for undo stay in
                // the hierarchy and must not be picked.
                if (sticker.Dead)
                {
                    continue;
                }

                if (RectTransformUtility.RectangleContainsScreenPoint(sticker.GetComponent<RectTransform>(), touchPoint, canvas.worldCamera))
                {
                    return sticker;
                }
            }
            return null;
        }

        private void SetStickerOutline()
        {
            // The outline is looked up once among the sticker parent's children, inactive ones
            // included. Without one, selection still works with no visual marker.
            if (stickerOutline == null)
            {
                stickerOutline = stickerParent.GetComponentInChildren<StickerOutline>(true);
                if (stickerOutline == null)
                {
                    return;
                }
            }
            if (currentSticker == null)
            {
                stickerOutline.sticker = null;
                stickerOutline.gameObject.SetActive(false);
            }
            else
            {
                stickerOutline.gameObject.SetActive(true);
                stickerOutline.sticker = currentSticker;
                var outlineIndex = stickerOutline.transform.GetSiblingIndex();
                var stickerIndex = currentSticker.transform.GetSiblingIndex();
                // SetSiblingIndex first removes the outline, which shifts later siblings down by
                // one. With the outline at 2 and the sticker at 5, the target becomes 4, leaving
                // the outline at 4 directly beneath the sticker at 5.
                if (outlineIndex < stickerIndex)
                {
                    --stickerIndex;
                }
                stickerOutline.transform.SetSiblingIndex(stickerIndex);
            }
        }

        private void SetCurrentSticker(CallaRixticker sticker)
        {
            currentSticker = sticker;
            SetStickerOutline();
        }

        public void EnableTouches()
        {
            // This must be paired with an earlier DisableTouches; input resumes only when the
            // count returns to zero.
            --touchesDisabledCount;
        }

        public void DisableTouches()
        {
            ++touchesDisabledCount;
            // Pausing input also drops the selection, which hides the outline and, on the next
            // active frame, the delete button.
            SetCurrentSticker(null);
        }

        private Vector2 GetTouchPositionByFingerId(int fingerId)
        {
            foreach (var t in InputHelper.touches)
            {
                if (t.fingerId == fingerId)
                {
                    return t.position;
                }
            }
            return InputHelper.GetTouch(0).position;
        }

        private bool TouchIsValid(Touch touch)
        {
            if (ButtonsContainScreenPoint(touch.position))
            {
                return false;
            }
            return true;
        }

        private bool ButtonsContainScreenPoint(Vector2 point)
        {
            // Only direct children of buttonsParent are tested, not their nested children.
            foreach (var buttonRect in buttonsParent.transform)
            {
                bool containsPoint = RectTransformUtility.RectangleContainsScreenPoint(((Transform)buttonRect).GetComponent<RectTransform>(), point, canvas.worldCamera);
                if (containsPoint)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
