/*
 * Base behaviour for an entry in a scrolling sticker list. A tap spawns a sticker through the
 * subclass's SpawnSticker, while a mostly rightward drag creates a floating icon under the canvas
 * that follows the pointer until the drag ends; other drags are handed to the parent, such as a
 * ScrollRect. The static flag lets only one item drag at a time, and StickerPicker touches stay
 * disabled for the length of that drag.
 */
using Callarix;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Callarix.ComicCreator
{
    public abstract class GenericListItem :
    MonoBehaviour,
    IBeginDragHandler,
    IPointerDownHandler,
    IPointerClickHandler,
    IDragHandler,
    IPointerUpHandler,
    IEndDragHandler
    {
        /// <summary>
        /// Shared by all list items; set in BeginDrag and cleared in OnEndDrag.
        /// </summary>
        private static bool ItemIsBeingDragged;

        [SerializeField] protected RawImage image;

        protected Vector2 mousePos;
        protected bool held;
        protected float dragXThreshold = 200;
        protected float dragYThreshold = 300;
        protected bool isDragging;

        ComicCreatorController               gameController;
        protected bool                       allowTouch = true;
        PointerEventData                     currentPointerData;
        Transform                            draggedImage;
        [SerializeField] protected GameObject draggedImagePrefab;

        private Canvas _canvas;

        protected Canvas canvas
        {
            get
            {
                if (_canvas == null)
                {
                    _canvas = GetComponentInParent<Canvas>();
                }
                return _canvas;
            }
        }

        protected void Awake()
        {
            if (image) { image.rectTransform.localScale = Vector3.one; }
            gameController = FindObjectOfType<ComicCreatorController>();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // When touch is blocked, held is never set, so OnPointerClick does nothing.
            if (!allowTouch) { return; }

            mousePos = StickerPicker.Instance.TouchToLocalPoint(eventData.position);
            held     = true;
            // One frame later this removes, with an undo record, any sticker still selected on the
            // page.
            StickerPicker.Instance.CancelTouch();
            currentPointerData = eventData;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            var scrollRect = GetComponentInParent<ScrollRect>();
            scrollRect.enabled = true;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (held)
            {
                SpawnSticker(true);
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // The drag counts as an item drag only within 60 degrees of straight right: a drag
            // toward (1,1) gives a dot of about 0.71 and is kept, an upward drag gives 0 and a
            // leftward one is negative, so both go to the parent.
            if (Vector2.Dot((eventData.position - eventData.pressPosition)
                .normalized, Vector2.right) < 0.5f || !allowTouch
                                                   || ItemIsBeingDragged)
            {
                var target = ExecuteEvents.ExecuteHierarchy(transform.parent
                                                                  .gameObject,
                    eventData, ExecuteEvents.beginDragHandler);
                // Redirecting pointerDrag makes the later drag events go to the parent handler
                // instead of this item.
                eventData.pointerDrag = target;
                isDragging            = false;
                return;
            }

            BeginDrag(eventData);
        }

        protected virtual void BeginDrag(PointerEventData eventData)
        {
            isDragging         = true;
            ItemIsBeingDragged = true;
            draggedImage       = SpawnIcon();
            draggedImage.name  = gameObject.name + "_dragged";
            // Parenting to the canvas with local values kept lets OnDrag set positions in the
            // canvas's own space; the last sibling is drawn above the list.
            draggedImage.transform.SetParent(canvas.transform, false);
            draggedImage.transform.SetAsLastSibling();
            StickerPicker.Instance.DisableTouches();
        }

        public abstract void SpawnSticker(bool        atDefaultLocation  = false,
                                          Vector3? atSpecificLocation = null);

        public abstract Transform SpawnIcon();

        public void OnDrag(PointerEventData eventData)
        {
            if (!isDragging) { return; }

            RectTransformUtility
               .ScreenPointToLocalPointInRectangle(canvas
                                                      .transform as RectTransform,
                    eventData.position, eventData.pressEventCamera,
                    out Vector2 position);
            draggedImage.transform.localPosition = position;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!isDragging) { return; }
            // Paired with BeginDrag: the counter in StickerPicker must be released exactly once
            // per started drag.
            Destroy(draggedImage.gameObject);
            draggedImage = null;
            StickerPicker.Instance.EnableTouches();
            ItemIsBeingDragged = false;
        }

        public void SetImage(Texture2D tex)
        {
            image.texture = tex;
            image.enabled = true;
        }
    }
}
