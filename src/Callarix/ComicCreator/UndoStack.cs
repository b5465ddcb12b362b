/*
 * Keeps a last-in-first-out history of sticker edits in the comic creator and reverts the newest
 * one on request. Each Record method pushes one entry holding the earlier values its caller passes
 * in. UndoLastAction pops a single entry and writes those values back according to its action
 * type. Entries are structs, so the stack holds copies of the vectors and rotation but only
 * references to the sticker and object.
 */
namespace Callarix.ComicCreator
{
	using System.Collections.Generic;
	using UnityEngine;
	
	
	public class UndoStack : MonoBehaviour
	{
		private static UndoStack _instance;
	
		public enum ActionTypes
		{
			Create = 0,
			Move,
			ScaleAndRotate,
			Destroy
		}
		
		
		/// <summary>
		/// Only the fields that matter for actionType are filled in and the rest keep their default
		/// values; Create entries use gameObject, and all other types use sticker.
		/// </summary>
		private struct StickerAction
		{
			public CallaRixticker sticker;
			public GameObject gameObject;
			public Vector2 position;
			public Vector2 sizeDelta;
			public Quaternion rotation;
			public Vector2 scale;
			public ActionTypes actionType;
		}
		
		private Stack<StickerAction> undoStack = new Stack<StickerAction>();
		
		/// <summary>
		/// Searches the scene on first access and caches the result; if no UndoStack exists it
		/// stays null, so each later access searches again.
		/// </summary>
		public static UndoStack Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<UndoStack>();
				}
				return _instance;
			}
		}
		
		public void RecordCreation(GameObject obj)
		{
			this.undoStack.Push(new StickerAction(){gameObject = obj, actionType = ActionTypes.Create});
		}
		
		public void RecordMovement(CallaRixticker obj, Vector2 lastPos)
		{
			this.undoStack.Push(new StickerAction(){sticker = obj, position = lastPos, actionType = ActionTypes.Move});
		}
		
		public void RecordScaleAndRotation(CallaRixticker obj, Vector2 lastSize, Quaternion lastRotation, Vector2 lastScale)
		{
			this.undoStack.Push(new StickerAction(){sticker = obj, sizeDelta = lastSize, rotation = lastRotation, scale = lastScale, actionType = ActionTypes.ScaleAndRotate});
		}
		
		public void RecordDestroy(CallaRixticker obj, Vector2 lastPosition, Vector2 lastSize, Quaternion lastRotation, Vector2 lastScale)
		{
			this.undoStack.Push(new StickerAction(){sticker = obj, position = lastPosition, sizeDelta = lastSize, rotation= lastRotation, scale = lastScale, actionType = ActionTypes.Destroy});
		}
		
		public void UndoLastAction()
		{
			// With nothing to undo, the method returns before the picker's touch is cancelled.
			if (undoStack.Count == 0)
			{
				return;
			}
			
			StickerPicker.Instance.CancelTouch();
			
			StickerAction stickerAction = undoStack.Pop();
			CallaRixticker sticker = stickerAction.sticker;
			
			switch (stickerAction.actionType)
			{
				case ActionTypes.Create:
					Destroy(stickerAction.gameObject);
					break;
				case ActionTypes.Move:
					sticker.transform.localPosition = stickerAction.position;
					break;
				case ActionTypes.ScaleAndRotate:
					sticker.SizeDelta = stickerAction.sizeDelta;
					// Rotation is written in world space, unlike the local position and scale.
					sticker.transform.rotation = stickerAction.rotation;
					sticker.transform.localScale = stickerAction.scale;
					break;
				case ActionTypes.Destroy:
					// Destroy is the only entry type that holds position, size, rotation and scale
					// together, so all four are reapplied after the sticker is revived and
					// reactivated.
					sticker.SetAlive();
					sticker.gameObject.SetActive(true);
					sticker.SizeDelta = stickerAction.sizeDelta;
					sticker.transform.rotation = stickerAction.rotation;
					sticker.transform.localPosition = stickerAction.position;
					sticker.transform.localScale = stickerAction.scale;
					break;
			}
		}
	}
}
