// Stand-in for UnityEngine.Time (Unity engine): simulated clock; each StandIn.Player.Frame() is 1/60 s of real time, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameSeconds = 1f / 60f;

        private static float s_Time, s_DeltaTime, s_UnscaledTime, s_UnscaledDeltaTime, s_FixedTime;
        private static int s_FrameCount;
        private static float s_TimeScale = 1f;
        internal static bool s_InFixedStep;

        public static float time => s_InFixedStep ? s_FixedTime : s_Time;
        public static float deltaTime => s_InFixedStep ? fixedDeltaTime : s_DeltaTime;
        public static float unscaledTime => s_UnscaledTime;
        public static float unscaledDeltaTime => s_UnscaledDeltaTime;
        public static float fixedTime => s_FixedTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount => s_FrameCount;
        /// <summary>
        /// In Unity this reads the wall clock and changes within a frame. Here it equals
        /// unscaledTime and moves only when Advance runs.
        /// </summary>
        public static float realtimeSinceStartup => s_UnscaledTime;

        public static float timeScale
        {
            get => s_TimeScale;
            set
            {
                if (value < 0f) { Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100."); return; }
                s_TimeScale = value;
            }
        }

        internal static void Advance()
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = FrameSeconds;
            s_UnscaledTime += FrameSeconds;
            s_DeltaTime = FrameSeconds * s_TimeScale;
            s_Time += s_DeltaTime;
        }

        // One fixed step is due when the fixed clock is behind the scaled clock.
        internal static bool NextFixedStep()
        {
            if (fixedDeltaTime <= 0f || s_FixedTime + fixedDeltaTime > s_Time + 1e-5f) return false;
            s_FixedTime += fixedDeltaTime;
            return true;
        }

        internal static void Reset()
        {
            s_Time = s_DeltaTime = s_UnscaledTime = s_UnscaledDeltaTime = s_FixedTime = 0f;
            s_FrameCount = 0;
            s_TimeScale = 1f;
            s_InFixedStep = false;
            fixedDeltaTime = 0.02f;
        }
    }
}
