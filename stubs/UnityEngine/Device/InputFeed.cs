// Host-facing feed for the UnityEngine.Input stand-in: the host's `touch X Y` and `drag X1 Y1 X2 Y2`
// commands queue per-frame input; BeginFrame (called at the start of each StandIn.Player.Frame) applies
// the next queued frame, so Update sees it. Coordinates are screen pixels, origin at the bottom left.
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    public static class InputFeed
    {
        // What one frame holds: at most one finger (id 0), the mouse it drives, and keys pressed.
        class FrameInput
        {
            public bool hasTouch;
            public TouchPhase phase;
            public Vector2 position;
            public readonly List<KeyCode> keysDown = new List<KeyCode>();
        }

        static readonly List<FrameInput> s_Queue = new List<FrameInput>();
        static Vector2 s_LastTouchPosition;

        // Frames a drag spends moving between its Began and Ended frames.
        public static int DragMoveFrames = 5;

        public static int PendingFrames => s_Queue.Count;

        // A tap: the finger goes down this frame (Began, mouse button down) and lifts the next (Ended, mouse button up).
        public static void Touch(float x, float y)
        {
            Vector2 p = new Vector2(x, y);
            Enqueue(TouchPhase.Began, p);
            Enqueue(TouchPhase.Ended, p);
        }

        // A swipe: Began at the start, Moved over DragMoveFrames frames in even steps, Ended at the end.
        public static void Drag(float x1, float y1, float x2, float y2)
        {
            Vector2 from = new Vector2(x1, y1), to = new Vector2(x2, y2);
            Enqueue(TouchPhase.Began, from);
            int steps = System.Math.Max(1, DragMoveFrames);
            for (int i = 1; i <= steps; i++)
                Enqueue(TouchPhase.Moved, Vector2.Lerp(from, to, (float)i / steps));
            Enqueue(TouchPhase.Ended, to);
        }

        // A key pressed in the next frame (GetKeyDown and GetKey) and released the frame after.
        public static void KeyDown(KeyCode key)
        {
            if (s_Queue.Count == 0) s_Queue.Add(new FrameInput());
            s_Queue[0].keysDown.Add(key);
        }

        // A held value that stays until changed: the tilt sensor.
        public static void SetAcceleration(Vector3 acceleration) => Input.s_Acceleration = acceleration;

        static void Enqueue(TouchPhase phase, Vector2 position)
        {
            s_Queue.Add(new FrameInput { hasTouch = true, phase = phase, position = position });
        }

        // Applies the next queued frame to Input, or an idle frame (no finger, no key) when none is queued.
        public static void BeginFrame()
        {
            FrameInput f = null;
            if (s_Queue.Count > 0)
            {
                f = s_Queue[0];
                s_Queue.RemoveAt(0);
            }
            Apply(f);
        }

        // The finger of a tap that the event system delivers (StandIn.Pointer): on the screen at that point, in
        // that phase, over the frame's own input until Lift.
        internal static void Finger(TouchPhase phase, Vector2 position)
        {
            FrameInput frame = s_Current;
            Apply(new FrameInput { hasTouch = true, phase = phase, position = position });
            s_Current = frame;
        }

        internal static void Lift() => Apply(s_Current);

        static FrameInput s_Current;

        static void Apply(FrameInput f)
        {
            s_Current = f;
            Input.s_KeysDown.Clear();
            Input.s_KeysHeld.Clear();
            Input.s_MouseDown = false;
            Input.s_MouseUp = false;
            Input.s_MouseHeld = false;
            Input.s_Touches = new Touch[0];
            if (f == null) return;

            foreach (KeyCode k in f.keysDown)
            {
                Input.s_KeysDown.Add(k);
                Input.s_KeysHeld.Add(k);
            }

            if (!f.hasTouch) return;
            Vector2 delta = f.phase == TouchPhase.Began ? Vector2.zero : f.position - s_LastTouchPosition;
            s_LastTouchPosition = f.position;
            Input.s_Touches = new[]
            {
                new Touch
                {
                    fingerId = 0,
                    position = f.position,
                    deltaPosition = delta,
                    deltaTime = Time.FrameSeconds,
                    tapCount = 1,
                    phase = f.phase
                }
            };
            Input.s_MousePosition = new Vector3(f.position.x, f.position.y, 0f);
            Input.s_MouseDown = f.phase == TouchPhase.Began;
            Input.s_MouseUp = f.phase == TouchPhase.Ended;
            Input.s_MouseHeld = f.phase != TouchPhase.Ended;
        }

        // Drops queued input and held values (for a fresh start, e.g. between tests).
        public static void Reset()
        {
            s_Queue.Clear();
            Input.s_Axes.Clear();
            Input.s_Acceleration = new Vector3(0f, 0f, -1f);
            Input.s_MousePosition = Vector3.zero;
            s_LastTouchPosition = Vector2.zero;
            BeginFrame();
        }
    }
}
