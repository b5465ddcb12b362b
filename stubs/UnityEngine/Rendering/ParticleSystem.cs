// Stand-in for UnityEngine.ParticleSystem and ParticleSystemRenderer (Unity engine): keeps its settings and a
// play state; no particles are simulated. A non-looping system stops playing once its delay and duration have
// passed; emitted particles count as alive for their start lifetime.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool playing;
        private float startedAt;
        private int emitted;
        private float lastEmitAt = float.NegativeInfinity;
        private readonly TriggerModule _trigger = new TriggerModule();

        [Obsolete("Use main.loop instead.")] public bool loop { get; set; } = true;
        [Obsolete("Use main.playOnAwake instead.")] public bool playOnAwake { get; set; } = true;
        [Obsolete("Use main.startDelay instead.")] public float startDelay { get; set; }
        [Obsolete("Use main.startLifetime instead.")] public float startLifetime { get; set; } = 5f;
        [Obsolete("Use main.startSize instead.")] public float startSize { get; set; } = 1f;
        [Obsolete("Use main.startColor instead.")] public Color startColor { get; set; } = Color.white;
        [Obsolete("Use emission.enabled instead.")] public bool enableEmission { get; set; } = true;
        [Obsolete("Use main.duration instead.")] public float duration { get; set; } = 5f;

        public TriggerModule trigger => _trigger;

#pragma warning disable CS0618
        public bool isPlaying => playing && (loop || Time.time - startedAt < startDelay + duration);

        // Alive while playing or while emitted particles would still live.
        public bool IsAlive(bool withChildren)
        {
            // Playing emits nothing here, so once play ends only Emit keeps the system alive,
            // whereas Unity keeps particles made during play alive for their lifetime.
            if (isPlaying || (emitted > 0 && Time.time - lastEmitAt < startLifetime))
                return true;
            if (withChildren)
                foreach (ParticleSystem child in Children())
                    if (child.IsAlive(false)) return true;
            return false;
        }
#pragma warning restore CS0618

        // Play, Stop and Clear act on the child systems too, as Unity's defaults do.
        public void Play()
        {
            foreach (ParticleSystem p in WithChildren())
            {
                p.playing = true;
                p.startedAt = Time.time;
            }
        }

        public void Stop()
        {
            foreach (ParticleSystem p in WithChildren())
                p.playing = false;
        }

        public void Clear()
        {
            foreach (ParticleSystem p in WithChildren())
            {
                p.emitted = 0;
                p.lastEmitAt = float.NegativeInfinity;
            }
        }

        public void Emit(int count)
        {
            emitted += Math.Max(0, count);
            lastEmitAt = Time.time;
        }

        private ParticleSystem[] WithChildren() => GetComponentsInChildren<ParticleSystem>(true);

        private ParticleSystem[] Children() => Array.FindAll(WithChildren(), p => p != this);

        public class TriggerModule
        {
            private readonly Component[] colliders = new Component[6];

            public bool enabled { get; set; }
            public ParticleSystemOverlapAction inside { get; set; } = ParticleSystemOverlapAction.Kill;
            public ParticleSystemOverlapAction outside { get; set; } = ParticleSystemOverlapAction.Ignore;

            /// <summary>
            /// The colliders are stored but never read, so no inside, outside or callback action
            /// ever happens here.
            /// </summary>
            public void SetCollider(int index, Component collider) => colliders[index] = collider;
        }
    }

    public enum ParticleSystemOverlapAction
    {
        Ignore = 0,
        Kill = 1,
        Callback = 2
    }

    public class ParticleSystemRenderer : Renderer
    {
    }
}
