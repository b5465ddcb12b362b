// Stand-in for DOTween's Tween, Tweener and Sequence (DG.Tweening, Demigiant): tweens that run on the stand-in's frames.
using System;
using System.Collections.Generic;
using StandIn.Tweening;

namespace DG.Tweening
{
    // A tween lives from its creation until it is killed. It plays for `duration` seconds; at
    // the end the value is the end value, OnComplete runs and the tween is killed.
    public abstract class Tween
    {
        internal object target;
        internal Ease ease = Ease.OutQuad;
        internal float duration;
        internal bool speedBased;
        internal TweenCallback onComplete;

        internal bool active = true;      // false once killed
        internal bool started;            // start values read
        internal bool completed;
        internal float elapsed;           // seconds played
        internal Sequence parent;         // set when nested in a sequence

        // Reads start values; speed-based tweens turn their speed into a duration here.
        internal abstract void Startup();

        // Sets the value for a play fraction (0..1, before easing).
        internal abstract void Render(float fraction);

        // Moves the tween to `time` seconds from its start.
        internal void GotoElapsed(float time)
        {
            if (!active || completed) return;
            elapsed = Math.Max(0f, time);
            if (!started)
            {
                started = true;
                Startup();
            }
            float position = Math.Min(elapsed, duration);
            Render(duration <= 0f ? 1f : position / duration);
            if (position >= duration)
            {
                completed = true;
                onComplete?.Invoke();
            }
        }

        // True when the tween's target is a Unity object that has been destroyed.
        internal bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        internal void KillInternal(bool complete)
        {
            if (!active) return;
            if (complete && !completed)
            {
                GotoElapsed(float.MaxValue);
            }
            active = false;
            TweenManager.Remove(this);
        }

        internal float EasedFraction(float fraction)
        {
            return EaseMath.Evaluate(ToCurve(ease), fraction);
        }

        static Curve ToCurve(Ease ease)
        {
            if (ease == Ease.Unset) return Curve.OutQuad;
            return (Curve)((int)ease - 1);
        }
    }

    public abstract class Tweener : Tween
    {
    }

    // A tween of one value of type T between what the getter gives at start and an end value.
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T endValue;
        readonly Func<T, T, float, T> interpolate;
        readonly Func<T, T, float> distance;
        T startValue;

        public ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> interpolate, Func<T, T, float> distance = null)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.interpolate = interpolate;
            this.distance = distance;
        }

        internal override void Startup()
        {
            startValue = getter();
            if (speedBased)
            {
                // The duration given was a speed in units per second.
                float speed = duration;
                float length = distance != null ? distance(startValue, endValue) : 0f;
                duration = speed > 0f ? length / speed : 0f;
            }
        }

        internal override void Render(float fraction)
        {
            setter(interpolate(startValue, endValue, EasedFraction(fraction)));
        }
    }

    // Child tweens placed on a time line; the sequence plays them as its own time passes.
    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> children = new List<(float, Tween)>();
        float lastStart;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal void Add(float at, Tween tween)
        {
            if (tween == null || !tween.active || tween.parent != null) return;
            TweenManager.Remove(tween);
            tween.parent = this;
            children.Add((at, tween));
            lastStart = at;
            duration = Math.Max(duration, at + tween.duration);
        }

        internal float LastStart => lastStart;

        internal override void Startup()
        {
        }

        internal override void Render(float fraction)
        {
            float position = fraction * duration;
            foreach (var (at, tween) in children.ToArray())
            {
                if (tween.completed) continue;
                if (fraction >= 1f)
                {
                    tween.GotoElapsed(float.MaxValue);
                }
                else if (position >= at)
                {
                    tween.GotoElapsed(position - at);
                }
            }
        }
    }
}
