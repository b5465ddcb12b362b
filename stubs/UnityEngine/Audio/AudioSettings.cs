// Stand-in for UnityEngine.AudioSettings (Unity engine): the audio clock.
namespace UnityEngine
{
    public static class AudioSettings
    {
        // The audio clock runs with the player's unscaled time (seconds since start).
        public static double dspTime => Time.unscaledTime;
    }
}
