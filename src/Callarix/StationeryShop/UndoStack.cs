/*
 * Keeps a single last-in, first-out history of sticker creations, moves, pinch adjustments and
 * deletions, along with effect creations, and reverts them one at a time. Callers push a record
 * holding the state before the change. Undo pops the newest record, schedules the current
 * selection to be cleared on the next frame, and writes the saved values back. Records hold direct
 * object references, so a Create record owns the only path back to its object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Callarix.StationeryShop
{
    public class UndoStack : MonoBehaviour
    {
        private static UndoStack _instance;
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

        public enum ActionTypes
        {
            Create,
            Move,
            ScaleAndRotate,
            Destroy,
        }

        /// <summary>
        /// Create records fill only gameObject; the other types fill only sticker plus the fields
        /// their undo writes back.
        /// </summary>
        private struct StickerAction
        {
            public GameObject gameObject;
            public CallaRixticker sticker;
            public Vector2 position;
            public Vector2 sizeDelta;
            public Quaternion rotation;
            public Vector2 scale;

            public ActionTypes actionType;
        }  

        /// <summary>
        /// The stack has no size limit and is never cleared here, so records last for the
        /// component's lifetime.
        /// </summary>
        private Stack<StickerAction> undoStack = new Stack<StickerAction>();

        public void RecordCreation(GameObject obj)
        {
            undoStack.Push(new StickerAction { gameObject = obj, actionType = ActionTypes.Create });
        }

        public void RecordMovement(CallaRixticker obj, Vector2 lastPos)
        {
            undoStack.Push(new StickerAction { sticker = obj, position = lastPos, actionType = ActionTypes.Move });
        }

        public void RecordScaleAndRotation(CallaRixticker obj, Vector2 lastSize, Quaternion lastRotation, Vector2 lastScale)
        {
            undoStack.Push(new StickerAction { sticker = obj, sizeDelta = lastSize, rotation = lastRotation, scale = lastScale, actionType = ActionTypes.ScaleAndRotate });
        }

        public void RecordDestroy(CallaRixticker obj, Vector2 lastPosition, Vector2 lastSize, Quaternion lastRotation, Vector2 lastScale)
        {
            undoStack.Push(new StickerAction { sticker = obj, position = lastPosition, sizeDelta = lastSize, rotation = lastRotation, scale = lastScale, actionType = ActionTypes.Destroy });
        }

        public void UndoLastAction()
        {
            // Undo on an empty history is a no-op and leaves the selection as it is.
            if (undoStack.Count == 0)
            {
                return;
            }

            // Clearing the selection first keeps the outline and delete bin from pointing at a
            // sticker that is about to be destroyed or changed.
            StickerPicker.Instance.CancelTouch();

            var action = undoStack.Pop();
            var sticker = action.sticker;

            switch (action.actionType)
            {
                case ActionTypes.Create:
                    // This works for both stickers and particle effects because it only needs the
                    // root GameObject.
                    Destroy(action.gameObject);
                    break;

                case ActionTypes.Move:
                    sticker.transform.localPosition = action.position;
                    break;

                case ActionTypes.ScaleAndRotate:
                    sticker.SizeDelta = action.sizeDelta;
                    sticker.transform.rotation = action.rotation;
                    sticker.transform.localScale = action.scale;
                    break;

                case ActionTypes.Destroy:
                    // A deleted sticker is only deactivated and marked dead, not destroyed, so
                    // undo can bring back the same object with its saved layout.
                    sticker.SetAlive();
                    sticker.gameObject.SetActive(true);
                    sticker.SizeDelta = action.sizeDelta;
                    sticker.transform.rotation = action.rotation;
                    sticker.transform.localPosition = action.position;
                    sticker.transform.localScale = action.scale;
                    break;
            }
        }
    }

}
