/*
 * Base for the entries in the scrolling sticker lists; it turns a press into either a tap or a
 * drag. A press records the touch point in StickerPicker space and cancels any touch StickerPicker
 * has in progress, and a later click spawns the sticker at its default spot. A drag that starts
 * mostly rightward creates a floating icon through SpawnIcon, puts it on the canvas, moves it with
 * the pointer and destroys it when the drag ends. Any other drag is handed up to the parent
 * hierarchy. A static flag lets only one item across all lists drag at a time, and StickerPicker
 * touches stay disabled while it does.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using TMPro;

namespace Callarix.StationeryShop
{
	public abstract class GenericListItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
	{
		
		[SerializeField] protected RawImage image;
		//Variables to mouse Held
		protected Vector2 mousePos ;
		protected bool held = false;
		protected bool isDragging = false;

		protected float dragXThreshold = 200f;
		protected float dragYThreshold = 300f;
		protected bool allowTouch = true;

		/// <summary>
		/// Shared by every list item: set in BeginDrag and cleared in OnEndDrag, so a second finger
		/// cannot start another item drag while one is in progress.
		/// </summary>
		private static bool ItemIsBeingDragged = false;

		private PointerEventData currentPointerData;

		Transform draggedImage = null;
		[SerializeField] protected GameObject draggedImagePrefab;

		/// <summary>
		/// Cached on first use as the nearest Canvas above this item; the dragged icon is parented
		/// to it so it can move outside the list's viewport.
		/// </summary>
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

		public abstract void SpawnSticker(bool atDefaultLocation = false, Vector3? atSpecificLocation = null);
		public abstract Transform SpawnIcon();


		protected void Awake()
		{
			if (image)
			{
				image.rectTransform.localScale = Vector3.one;
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (!allowTouch)
			{
				return;
			}
			mousePos = StickerPicker.Instance.TouchToLocalPoint(eventData.position);
			held = true;
			StickerPicker.Instance.CancelTouch();
			currentPointerData = eventData;
		}
		

		/// <summary>
		/// Turns the enclosing ScrollRect back on after every release, whether the press was a tap
		/// or a drag.
		/// </summary>
		public void OnPointerUp(PointerEventData eventData)
		{
			ScrollRect scrollrec = GetComponentInParent<ScrollRect>();
			scrollrec.enabled = true;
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
			// A normalized dot product of 0.5 equals cos 60°, so only drags within 60° of straight
			// right start a sticker drag; a vertical swipe gives 0 and a leftward one gives -1,
			// and both go to the parent.
			if (Vector2.Dot((eventData.position - eventData.pressPosition).normalized, Vector2.right) < 0.5f || !allowTouch || ItemIsBeingDragged)
			{
				// check whether parent can handle the drag instead
				GameObject target = ExecuteEvents.ExecuteHierarchy(transform.parent.gameObject, eventData, ExecuteEvents.beginDragHandler);
				// Handing pointerDrag to the ancestor that accepted begin-drag sends the rest of
				// this gesture's drag events to that ancestor; isDragging stays false so this
				// item's OnDrag and OnEndDrag do nothing.
				eventData.pointerDrag = target;
				isDragging = false;
				return;
			}
			BeginDrag(eventData);
		}

		protected virtual void BeginDrag(PointerEventData eventData)
		{
			isDragging = true;
			ItemIsBeingDragged = true;
			draggedImage = SpawnIcon();
			draggedImage.name = gameObject.name + "_dragged";
			// Passing false keeps the prefab's local scale and rotation under the canvas, and
			// moving it to the last sibling draws it above everything else.
			draggedImage.transform.SetParent(canvas.transform, false);
			draggedImage.transform.SetAsLastSibling();
			StickerPicker.Instance.DisableTouches();
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (!isDragging)
			{
				return;
			}
			Vector2 targetPosition;
			// Converts the screen point into the canvas's local space with the camera that saw the
			// press, so the icon stays under the finger on any canvas render mode.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, eventData.position,
				eventData.pressEventCamera, out targetPosition);
			draggedImage.transform.localPosition = targetPosition;
		}


		public void OnEndDrag(PointerEventData eventData)
		{
			if (!isDragging)
			{
				return;
			}
			// Only the icon is removed here. Touches are re-enabled and the shared flag is
			// cleared, so the next item may start a drag.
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
