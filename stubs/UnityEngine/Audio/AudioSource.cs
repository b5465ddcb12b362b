// Stand-in for UnityEngine.AudioSource (Unity engine): keeps its settings and a play clock; no sound is output.
// isPlaying is true after Play until Stop or Pause, or until the clip's length has passed (unscaled time, sped up
// by pitch) unless it loops; a PlayOneShot keeps it true for that clip's length.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        private bool playing;
        private bool paused;
        private float startedAt;      // unscaled time the current play began or resumed
        private float offset;         // seconds of clip played before startedAt
        private float oneShotsEndAt = float.NegativeInfinity;

        private static float Now => Time.unscaledTime;
        private float Rate => Mathf.Abs(pitch);

        private float Elapsed => playing && !paused ? offset + Mathf.Max(0f, Now - startedAt) * Rate : offset;

        public bool isPlaying
        {
            get
            {
                if (Now < oneShotsEndAt) return true;
                if (!playing || paused || clip == null) return false;
                return loop || Elapsed < clip.length;
            }
        }

        public float time
        {
            get
            {
                if (clip == null) return 0f;
                float e = Elapsed;
                return loop && clip.length > 0f ? e % clip.length : Mathf.Min(e, clip.length);
            }
            set
            {
                offset = value;
                startedAt = Now;
            }
        }

        public void Play()
        {
            playing = clip != null;
            paused = false;
            offset = 0f;
            startedAt = Now;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null || Rate <= 0f) return;
            float end = Now + clip.length / Rate;
            if (end > oneShotsEndAt) oneShotsEndAt = end;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            offset = 0f;
            oneShotsEndAt = float.NegativeInfinity;
        }

        public void Pause()
        {
            if (!playing || paused) return;
            offset = Elapsed;
            paused = true;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            startedAt = Now;
        }
    }
}
