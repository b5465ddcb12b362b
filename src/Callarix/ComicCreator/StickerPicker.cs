/*
 * Handles stickers on the comic page. Each frame Update reads touches through InputHelper: one
 * finger selects the topmost sticker under it and drags it, two fingers scale and rotate it, and
 * releasing a sticker left over the trash bucket destroys it. Spawn methods add new stickers
 * already in the moving state, and creations, moves, adjustments and removals are recorded on
 * UndoStack. The selection and the outline drawn behind it are changed together through
 * SetCurrentSticker and SetStickerOutline, and nested DisableTouches calls switch input off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Callarix.ComicCreator
{
	public class StickerPicker : MonoBehaviour
	{
		/// <summary>
		/// Bounds on the uniform localScale a pinch can reach.
		/// </summary>
		[SerializeField] private float maxSize = 6;
		[SerializeField] private float minSize = 0.5f;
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

		[SerializeField] private RectTransform trashBucket;
		[SerializeField] private CallaRixticker callaRixtickerPrefab;
		
		[SerializeField] private CallaRixticker speechStickerLeft;
		[SerializeField] private CallaRixticker speechStickerRight;

		[SerializeField] private EmoteSticker  genericSticker;
		[SerializeField] private GameObject    stickerParent;
		[SerializeField] private GameObject    buttonsParent;
		
		[SerializeField] private Camera        uiCamera;
		[SerializeField] private Canvas        canvas;

		
		[SerializeField] private RectTransform leftPanel;
		#region Touches
		/// <summary>
		/// Snapshot of the selected sticker when a gesture begins; the trash and cancel paths pass
		/// startPos and startRotation to UndoStack.RecordDestroy.
		/// </summary>
		private Vector2 startPos;
		private float startSize;
		private float startRotation;

		private float startAngle;
		private float startDis;
		private Vector2 touchStart1;
		private Vector2 touchStart2;
		int touch1index;
		int touch2index;

		#endregion

		private CallaRixticker currentSticker;
		private StickerOutline stickerOutline;

		private int touchCount;

		private bool queueMovementStack;

		/// <summary>
		/// A counter, not a flag, so nested DisableTouches calls each need a matching EnableTouches
		/// before Update runs again.
		/// </summary>
		private int touchesDisabledCount;
		public bool TouchesEnabled
		{
			get { return touchesDisabledCount == 0; }
		}

		#region StateMachine
		enum States
		{
			Nothing,
			Moving,
			Adjusting
		}
		States state = States.Nothing;
		#endregion
		
		

		public void CancelTouch()
		{
			StartCoroutine(CancelTouchIE());
		}

		protected IEnumerator CancelTouchIE()
		{
			// Waits one frame before removing the selected sticker with an undo record.
			yield return 0;
			if (currentSticker != null)
			{
				UndoStack.Instance
				         .RecordDestroy(currentSticker, startPos,
				             currentSticker.GetComponent<RectTransform>()
				                           .sizeDelta,
				             Quaternion.Euler(0, 0, startRotation),
				             currentSticker.transform.localScale);
				currentSticker.DestroyAnim();
			}

			SetCurrentSticker(null);
		}

		public void TrashSelectedSticker()
		{
			if (currentSticker)
			{
				UndoStack.Instance
				         .RecordDestroy(currentSticker, startPos,
				             currentSticker.GetComponent<RectTransform>()
				                           .sizeDelta,
				             Quaternion.Euler(0, 0, startRotation),
				             currentSticker.transform.localScale);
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
			if (!TouchesEnabled) return;

			// When the touch count is not exactly one, such as after the finger lifts, a sticker
			// still marked invalid over the bucket is trashed.
			if (InputHelper.touchCount != 1)
			{
				if (currentSticker != null && !currentSticker.Valid)
				{
					TrashSelectedSticker();
				}
			}

			touchCount = InputHelper.touchCount;
			//Touches
			{
				foreach (Touch touch in InputHelper.touches)
				{
					// Touches over any button are ignored, so pressing a button neither selects
					// nor adjusts a sticker.
					if (!TouchIsValid(touch)) continue;
					
					if (touch.phase == TouchPhase.Began)
					{
						//Select sticker closest to touch
						if (InputHelper.touchCount == 1)
						{

							SetCurrentSticker(GetClosestSticker(touch.position));

							if (currentSticker != null)
							{
								touch1index = touch.fingerId;
								touchStart1 = TouchToLocalPoint(touch.position);
								startPos = currentSticker.transform.localPosition;
								startSize =
									currentSticker.transform.localScale.x;
								startRotation = currentSticker.transform
								                              .localEulerAngles.z;
								state = States.Moving;
								queueMovementStack = true;
							}
						}
						//enter Adjust mode
						else if (InputHelper.touchCount == 2)
						{
							Vector2 position2 = touch.position;

							foreach (Touch t2 in InputHelper.touches)
							{
								if (touch.fingerId != t2.fingerId)
								{
									position2   = t2.position;
									touch2index = t2.fingerId;
									break;
								}
							}

							Vector2 center =
								position2 + (touch.position - position2) / 2f;

							// A sticker already held by the first finger is kept; otherwise the
							// one under the midpoint of both fingers is picked.
							if (currentSticker == null)
							{
								SetCurrentSticker(GetClosestSticker(center));
							}

							if (currentSticker != null)
							{
								touch1index = touch.fingerId;
								touchStart1 = TouchToLocalPoint(touch.position);
								touchStart2 = TouchToLocalPoint(position2);
								startDis = Vector2.Distance(touchStart1, touchStart2);
								startPos = currentSticker.transform.localPosition;
								startSize =
									currentSticker.transform.localScale.x;
								startRotation = currentSticker.transform
								                              .localEulerAngles
								                              .z;

								Vector2 vector = touchStart1 - touchStart2;
								vector.Normalize();
								// Atan2(x, y) measures from +y towards +x, so (1,0) gives 90 and
								// (0,1) gives 0.
								startAngle = Mathf.Atan2(vector.x, vector.y) *
								             Mathf.Rad2Deg;
								state = States.Adjusting;


								// Recorded before any change, so the snapshot holds the values
								// from the start of the pinch.
								UndoStack.Instance.RecordScaleAndRotation(
									currentSticker,
									currentSticker.SizeDelta,
									currentSticker.transform.rotation,
									currentSticker.transform.localScale);

							}
						}
					}
				}

				// All fingers up ends any gesture; losing one finger during a pinch also ends it
				// rather than falling back to moving.
				if (touchCount == 0)
					state = States.Nothing;

				if (state == States.Adjusting && touchCount < 2)
					state = States.Nothing;
				
				//Show/Hide bucket
				trashBucket.gameObject.SetActive(currentSticker != null);

				if (currentSticker != null)
				{
				
					//Act on sticker
					//Moving
					if (state == States.Moving)
					{
						// Moving follows touch 0, not the finger id stored at the start.
						Touch touch = InputHelper.GetTouch(0);
						Vector2 pos = TouchToLocalPoint(touch.position);
						// The offset keeps the grab point under the finger: with touchStart1
						// (100,50) and startPos (80,40) the offset is (20,10), so a finger at
						// (130,60) puts the sticker at (110,50).
						Vector2 offset = touchStart1 - startPos;
						pos -= offset;
						currentSticker.MoveToLocalPosition(pos);

						// The move is recorded once, only after the sticker has left its start by
						// more than 10 units, so a plain tap adds nothing to the undo stack.
						if (queueMovementStack &&
						    Vector2.Distance(
							    currentSticker.transform.localPosition,
							    startPos) > 10)
						{
							UndoStack.Instance.RecordMovement(currentSticker, startPos);
							queueMovementStack = false;
						}
						// This check runs after MoveToLocalPosition, which marks the sticker valid
						// after any move inside the page, so moving back off the bucket clears the
						// mark.
						if (RectTransformUtility
						    .RectangleContainsScreenPoint(trashBucket,
							    touch.position, canvas.worldCamera))
						{
							currentSticker.SetValid(false);
						}
					}
					//Adjusting
					else if (state == States.Adjusting)
					{
						Vector2 pos1 = TouchToLocalPoint(
							GetTouchPositionByFingerId(touch1index));
						Vector2 pos2 = TouchToLocalPoint(
							GetTouchPositionByFingerId(touch2index));
						
						float dis = Vector2.Distance(pos1, pos2);
						
						// The factor reduces to dis / startDis: starting 100 units apart at scale
						// 2, fingers 150 apart give 3, clamped to between minSize and maxSize.
						float disFactor = dis - startDis;

						float s = Mathf.Max(
							Mathf.Min((startDis + disFactor) / startDis * startSize, maxSize),
							minSize);

						currentSticker.transform.localScale = s * Vector3.one;
						
						Vector3 vector = pos1 - pos2;
						vector.Normalize();
						var angle = Mathf.Atan2(vector.x, vector.y) *
						            Mathf.Rad2Deg;
						// Atan2(x, y) grows clockwise while a positive z rotation turns
						// counter-clockwise, so the difference is taken as start minus current:
						// turning the fingers 30 degrees clockwise lowers z by 30.
						var dif = startAngle - angle;

						currentSticker.transform.localRotation =
							Quaternion.Euler(0, 0, startRotation + dif);
					}
				}
			}
		}

		public void SpawnCallaRixticker(string imagePath, Shopkin obralio)
		{
			SpawnCallaRixticker(imagePath, stickerParent.transform.position, obralio);
		}

		public void SpawnCallaRixticker(string imagePath, Vector3 pos, Shopkin obralio)
		{
			// Spawning needs exactly one active touch; otherwise nothing is created or recorded.
			if (InputHelper.touchCount != 1) return;
			Debug.Log("Spawn sticker");
			currentSticker =
				Instantiate(callaRixtickerPrefab, Vector3.zero,
				            Quaternion.identity);
			currentSticker.transform.SetParent(stickerParent.transform);
			currentSticker.transform.localScale = Vector2.one;
			currentSticker.transform.position = pos;
			// Setting touchStart1 to startPos makes the Moving offset zero, so the new sticker
			// jumps to the finger's point on the next frame and the spawning finger keeps dragging
			// it.
			touchStart1 = startPos;

			state = States.Moving;

			StickerImageManager.Instance.ApplyCallaRixticker(imagePath, currentSticker);

			UndoStack.Instance.RecordCreation(currentSticker.gameObject);
			
			SetStickerOutline();
		}

		public void SpawnGenericSticker(Texture2D texture)
		{
			SpawnGenericSticker(texture, stickerParent.transform.position);
		}
	
		public void SpawnGenericSticker(Texture2D texture, Vector3 pos)
		{
			if (InputHelper.touchCount != 1) return;

			currentSticker = Instantiate(genericSticker);
			currentSticker.transform.SetParent(stickerParent.transform, false);
			currentSticker.transform.position = pos;
			touchStart1 = startPos;
			currentSticker.SetImage(texture);

			state = States.Moving;
		
			UndoStack.Instance.RecordCreation(currentSticker.gameObject);
		
			SetStickerOutline();
		}

		#region Utilities
		public Vector2 TouchToLocalPoint(Vector2 touchPoint)
		{
			Vector2 outPoint = new Vector2();
			
			RectTransformUtility.ScreenPointToLocalPointInRectangle(
				stickerParent.GetComponent<RectTransform>(), touchPoint,
				canvas.worldCamera,
				out outPoint);
			
			return outPoint;
		}

		CallaRixticker GetClosestSticker(Vector2 touchPoint)
		{
			// Walks children from last to first, and later siblings draw on top, so the topmost
			// sticker under the point wins; dead ones and children without a CallaRixticker are
			// skipped.
			for (int i = stickerParent.transform.childCount; i > 0; i--)
			{
				CallaRixticker sticker = stickerParent.transform.GetChild(i-1)
				                               .GetComponent<CallaRixticker>();
				if (!sticker || sticker.Dead) continue;

				if (RectTransformUtility
				    .RectangleContainsScreenPoint(
					    sticker.GetComponent<RectTransform>(), touchPoint,
					    canvas.worldCamera))
				{

					return sticker;
				}
			}
			return null;
		}

		void SetStickerOutline()
		{
			// Looked up lazily, inactive objects included; with no outline under the sticker
			// parent the method does nothing.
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

				// Puts the outline directly before the sticker so it draws behind it. With the
				// outline at 2 and the sticker at 5, moving the outline shifts the sticker to 4,
				// so the outline goes to 4 and the sticker sits at 5.
				int outlineIndex = stickerOutline.transform.GetSiblingIndex();
				int stickerIndex = currentSticker.transform.GetSiblingIndex();

				if (outlineIndex < stickerIndex)
				{
					stickerIndex--;
				}

				stickerOutline.transform.SetSiblingIndex(stickerIndex);
			}
		}

		void SetCurrentSticker(CallaRixticker sticker)
		{
			currentSticker = sticker;
			SetStickerOutline();
		}

		public void EnableTouches()
		{
			touchesDisabledCount--;
		}

		public void DisableTouches()
		{
			touchesDisabledCount++;
			SetCurrentSticker(null); 
		}
		#endregion

		Vector2 GetTouchPositionByFingerId(int fingerId)
		{
			foreach (Touch t in InputHelper.touches)
			{
				if (t.fingerId == fingerId)
				{
					return t.position;
				}
			}
			// Falls back to the first touch when the finger id is gone.
			return InputHelper.GetTouch(0).position;
		}

		bool TouchIsValid(Touch touch)
		{
			if (ButtonsContainScreenPoint(touch.position))
			{
				return false;
			}
			return true;
		}

		private bool ButtonsContainScreenPoint(Vector2 point)
		{
			foreach (Transform child in buttonsParent.transform)
			{

				if (RectTransformUtility.RectangleContainsScreenPoint(
					child.GetComponent<RectTransform>(), point,
					canvas.worldCamera))
				{
					return true;
				}
			}
			return false;
		}
	}
}
