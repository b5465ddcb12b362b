/*
 * Turns a press into a click only when it is short and still. OnPointerDown records the press
 * position through StickerPicker and arms held, and Update calls CheckDrag each frame while held
 * is set. OnPointerUp fires OnButtonClicked, with an optional sound, only if held survived and the
 * pointer was not dragging.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

using TorvaRa;

namespace Callarix.StationeryShop
{
    public abstract class GenericListButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField]
        protected float dragXThreshold = 100;
        [SerializeField]
        protected float dragYThreshold = 100;
        [SerializeField]
        protected float clickTime = 0.25f;
        [SerializeField]
        protected AudioClip onClickSound;

        protected Vector2 mousePos;
        protected bool held;
        protected float heldTime;

        private PointerEventData currentPointerData;

        protected abstract void OnButtonClicked();

        public void OnPointerDown(PointerEventData eventData)
        {
            // Without a StickerPicker instance the press is never armed, so no click fires.
            if (StickerPicker.Instance != null)
            {
                mousePos = StickerPicker.Instance.TouchToLocalPoint(eventData.position);
                held = true;
                // The press also cancels the picker's current touch.
                StickerPicker.Instance.CancelTouch();
                currentPointerData = eventData;
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (held && !eventData.dragging)
            {
                if (onClickSound != null)
                {
                    MKAudioManager.Play(onClickSound);
                }
                OnButtonClicked();
            }

            // Every release resets the state, whether or not it clicked.
            held = false;
            heldTime = 0;
            currentPointerData = null;
        }

        protected void Update()
        {
            if (held)
            {
                CheckDrag();
            }
        }

        protected void CheckDrag()
        {
            Vector2 mouseDrag = mousePos - StickerPicker.Instance.TouchToLocalPoint(currentPointerData.position);
            heldTime += Time.deltaTime;
            // Moving past either threshold, or holding longer than clickTime, disarms the press;
            // with 0.25 s, a 0.3 s hold never clicks.
            if (Mathf.Abs(mouseDrag.y) > dragYThreshold || Mathf.Abs(mouseDrag.x) > dragXThreshold || heldTime > clickTime)
            {
                held = false;
                return;
            }
        }
    }
}
