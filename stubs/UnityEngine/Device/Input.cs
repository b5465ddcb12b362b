// Stand-in for UnityEngine.Input (Unity engine): touches, mouse, keys, axes and tilt of the current
// frame, as StandIn.InputFeed sets them from the host's commands.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static Touch[] s_Touches = new Touch[0];
        internal static Vector3 s_MousePosition;
        internal static bool s_MouseHeld, s_MouseDown, s_MouseUp;
        internal static readonly HashSet<KeyCode> s_KeysHeld = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        internal static Vector3 s_Acceleration = new Vector3(0f, 0f, -1f);

        public static int touchCount => s_Touches.Length;

        // A copy, as Unity gives.
        public static Touch[] touches => (Touch[])s_Touches.Clone();

        public static Touch GetTouch(int index) => s_Touches[index];

        // Screen pixels, origin at the bottom left.
        public static Vector3 mousePosition => s_MousePosition;

        // Only the primary button (0) is fed; a touch drives it as on a phone.
        public static bool GetMouseButton(int button) => button == 0 && s_MouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_MouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_MouseUp;

        public static bool GetKey(KeyCode key) => s_KeysHeld.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);

        public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out float v) ? v : 0f;

        // The device lying flat and face up reads (0, 0, -1).
        public static Vector3 acceleration => s_Acceleration;
    }
}
