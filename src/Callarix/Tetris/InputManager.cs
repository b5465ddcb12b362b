/*
 * Turns the player's input into one command for the falling piece per frame. The input method
 * picks the source: the keyboard (horizontal axis, up and down arrows, space), the mouse, or the
 * first finger. With the mouse or a finger, dragging sideways moves the piece one cell per
 * swipeDistance pixels, a downward swipe drops it, and a tap (or an upward swipe) turns it.
 */
using UnityEngine;

namespace Callarix.Tetris
{
    public class InputManager : MonoBehaviour
    {
        public enum ShapeCommand
        {
            None,
            Left,
            Right,
            Rotate,
            Down,
            Drop
        }

        [SerializeField] private InputMethod inputMethod = InputMethod.TouchInput;

        /// <summary>
        /// Screen pixels a press must travel to count as a swipe rather than a tap.
        /// </summary>
        [SerializeField] private float swipeDistance = 60f;

        private Vector2 pressStart;
        private Vector2 lastStep;
        private bool pressed;
        private bool movedSideways;
        private float lastHorizontal;

        /// <summary>
        /// Called once per frame by the current shape. Returns None when nothing was asked.
        /// </summary>
        public ShapeCommand ReadCommand()
        {
            switch (inputMethod)
            {
                case InputMethod.KeyboardInput:
                    return ReadKeyboard();
                case InputMethod.MouseInput:
                    return ReadPointer(Input.GetMouseButtonDown(0), Input.GetMouseButton(0), Input.GetMouseButtonUp(0), Input.mousePosition);
                default:
                    if (Input.touchCount == 0)
                        return ShapeCommand.None;
                    Touch touch = Input.GetTouch(0);
                    return ReadPointer(touch.phase == TouchPhase.Began,
                        touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary,
                        touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled,
                        touch.position);
            }
        }

        /// <summary>
        /// Left and right come from the "Horizontal" axis, one step each time it leaves rest, so
        /// holding a key moves the piece once.
        /// </summary>
        private ShapeCommand ReadKeyboard()
        {
            float horizontal = Input.GetAxis("Horizontal");
            float previous = lastHorizontal;
            lastHorizontal = horizontal;
            if (horizontal < 0f && previous >= 0f)
                return ShapeCommand.Left;
            if (horizontal > 0f && previous <= 0f)
                return ShapeCommand.Right;
            if (Input.GetKeyDown(KeyCode.UpArrow))
                return ShapeCommand.Rotate;
            if (Input.GetKeyDown(KeyCode.DownArrow))
                return ShapeCommand.Down;
            if (Input.GetKeyDown(KeyCode.Space))
                return ShapeCommand.Drop;
            return ShapeCommand.None;
        }

        /// <summary>
        /// Sideways steps are given while the press moves, at most one per frame; a press that
        /// made no sideways step is read on release as a drop (downward swipe) or a turn.
        /// </summary>
        private ShapeCommand ReadPointer(bool down, bool held, bool up, Vector2 position)
        {
            if (down)
            {
                pressed = true;
                movedSideways = false;
                pressStart = position;
                lastStep = position;
                return ShapeCommand.None;
            }

            if (!pressed)
                return ShapeCommand.None;

            if (held || up)
            {
                float dx = position.x - lastStep.x;
                // Half a pixel of slack, so a drag of exactly two steps gives two.
                if (Mathf.Abs(dx) >= swipeDistance - 0.5f)
                {
                    lastStep.x += Mathf.Sign(dx) * swipeDistance;
                    movedSideways = true;
                    // A release on the step frame still ends the press.
                    pressed = !up;
                    return dx > 0 ? ShapeCommand.Right : ShapeCommand.Left;
                }
            }

            if (!up)
                return ShapeCommand.None;

            pressed = false;
            if (movedSideways)
                return ShapeCommand.None;

            Vector2 swipe = position - pressStart;
            if (swipe.y <= -swipeDistance && Mathf.Abs(swipe.y) > Mathf.Abs(swipe.x))
                return ShapeCommand.Drop;
            return ShapeCommand.Rotate;
        }
    }
}
