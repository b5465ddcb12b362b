// Stand-in hook (no Unity counterpart): the host's taps and drags on an object, delivered as Unity's event system and mouse messages would deliver them.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

namespace StandIn
{
    public static class Pointer
    {
        // The object under the press being delivered, or null between presses.
        public static GameObject Pressed { get; private set; }

        // Whether the press being delivered is over a UI object (one with a RectTransform).
        public static bool IsOverUI
        {
            get { return Pressed != null && Pressed.GetComponent<RectTransform>() != null; }
        }

        // A tap on go: pointer down (with OnMouseDown), up (with OnMouseUp/OnMouseUpAsButton), click, exit (a finger lifted leaves the object).
        // The finger is on the screen at the object while they are delivered (Input's touch and mouse).
        // Returns whether any handler or OnMouse* method received it.
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            Vector2 position = ScreenPosition(go);
            PointerEventData data = NewEventData(go, position);
            bool handled = false;
            Pressed = go;
            try
            {
                InputFeed.Finger(TouchPhase.Began, position);
                handled |= Press(go, data);
                InputFeed.Finger(TouchPhase.Ended, position);
                handled |= Release(go, data);
            }
            finally
            {
                InputFeed.Lift();
                Pressed = null;
            }
            return handled;
        }

        // A drag that starts on go at from and ends at to (over dropTarget, if given): pointer down, begin drag,
        // drag steps, pointer up, drop, end drag. As in Unity, a drag handled by another object than the press cancels the click.
        public static bool Drag(GameObject go, Vector2 from, Vector2 to, GameObject dropTarget = null)
        {
            if (go == null || !go.activeInHierarchy) return false;
            PointerEventData data = NewEventData(go, from);
            bool handled = false;
            Pressed = go;
            try
            {
                handled |= Press(go, data);

                GameObject dragHandler = ExecuteEvents.GetEventHandler<IDragHandler>(go);
                data.pointerDrag = dragHandler;
                if (dragHandler != null)
                {
                    handled = true;
                    const int steps = 4;
                    Vector2 last = from;
                    for (int i = 1; i <= steps; i++)
                    {
                        Vector2 p = Vector2.Lerp(from, to, (float)i / steps);
                        data.position = p;
                        data.delta = p - last;
                        last = p;
                        if (!data.dragging)
                        {
                            ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
                            data.dragging = true;
                        }
                        if (data.pointerPress != data.pointerDrag)
                        {
                            ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                            data.eligibleForClick = false;
                            data.pointerPress = null;
                            data.rawPointerPress = null;
                        }
                        ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
                    }
                }
                else
                {
                    data.position = to;
                }
                data.delta = Vector2.zero;

                GameObject over = dropTarget != null ? dropTarget : go;
                data.pointerCurrentRaycast = new RaycastResult { gameObject = over, screenPosition = to };
                handled |= Release(over, data);
                if (data.dragging)
                {
                    if (dropTarget != null) ExecuteEvents.ExecuteHierarchy(dropTarget, data, ExecuteEvents.dropHandler);
                    ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
                    data.dragging = false;
                }
                data.pointerDrag = null;
            }
            finally
            {
                Pressed = null;
            }
            return handled;
        }

        // The collider the next mouse press lands on, and the one held since that press.
        private static GameObject s_MouseTarget, s_MouseHeld;

        // The next press of the mouse (the host's touch or drag) lands on go's collider: as Unity's
        // mouse events, go gets OnMouseDown, then OnMouseDrag each frame the button stays down, and
        // OnMouseUp when it is released.
        public static void PressOn(GameObject go) => s_MouseTarget = go;

        // Unity's SendMouseEvents, each frame before Update.
        internal static void SendMouseEvents()
        {
            if (Input.GetMouseButtonDown(0) && s_MouseTarget != null)
            {
                s_MouseHeld = s_MouseTarget;
                s_MouseTarget = null;
                Message(s_MouseHeld, "OnMouseDown");
            }
            else if (s_MouseHeld != null && Input.GetMouseButton(0))
                Message(s_MouseHeld, "OnMouseDrag");
            else if (s_MouseHeld != null)
            {
                GameObject released = s_MouseHeld;
                s_MouseHeld = null;
                Message(released, "OnMouseUp");
            }
        }

        private static PointerEventData NewEventData(GameObject go, Vector2 position)
        {
            var hit = new RaycastResult { gameObject = go, screenPosition = position };
            return new PointerEventData(EventSystem.current)
            {
                pointerId = -1,
                button = PointerEventData.InputButton.Left,
                position = position,
                pressPosition = position,
                pointerCurrentRaycast = hit,
                pointerPressRaycast = hit
            };
        }

        // Down on go (or the nearest ancestor handling it), then OnMouseDown.
        private static bool Press(GameObject go, PointerEventData data)
        {
            bool handled = false;
            data.pointerEnter = go;

            GameObject press = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
            handled |= press != null;
            if (press == null) press = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            data.pointerPress = press;
            data.rawPointerPress = go;
            data.eligibleForClick = true;

            handled |= Message(go, "OnMouseDown");
            return handled;
        }

        // OnMouseUp/OnMouseUpAsButton on the pressed object, then up on the press handler, click if still eligible, and exit.
        private static bool Release(GameObject over, PointerEventData data)
        {
            bool handled = false;
            GameObject pressed = data.rawPointerPress != null ? data.rawPointerPress : Pressed;
            handled |= Message(pressed, "OnMouseUp");
            if (over == pressed) handled |= Message(pressed, "OnMouseUpAsButton");

            if (data.pointerPress != null)
            {
                handled |= ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            }
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            if (data.eligibleForClick && clickHandler != null && data.pointerPress == clickHandler)
            {
                handled |= ExecuteEvents.Execute(clickHandler, data, ExecuteEvents.pointerClickHandler);
            }
            data.eligibleForClick = false;
            data.pointerPress = null;
            data.rawPointerPress = null;

            if (data.pointerEnter != null) ExecuteEvents.ExecuteHierarchy(data.pointerEnter, data, ExecuteEvents.pointerExitHandler);
            data.pointerEnter = null;
            return handled;
        }

        // SendMessage(name, DontRequireReceiver) on an active object; true if a script on it has that method.
        private static bool Message(GameObject go, string method)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool hasReceiver = false;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                if (mb == null || !mb.enabled) continue;
                for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    if (t.GetMethod(method, flags, null, Type.EmptyTypes, null) != null) { hasReceiver = true; break; }
                }
            }
            go.SendMessage(method, SendMessageOptions.DontRequireReceiver);
            return hasReceiver;
        }

        // A UI object's position is already in screen space (overlay canvas); a scene object is projected by the main camera.
        private static Vector2 ScreenPosition(GameObject go)
        {
            Vector3 p = go.transform.position;
            if (go.GetComponent<RectTransform>() != null) return p;
            Camera cam = Camera.main;
            return cam != null ? (Vector2)cam.WorldToScreenPoint(p) : (Vector2)p;
        }
    }
}
