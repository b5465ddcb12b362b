// Stand-in for DOTween's chained settings and controls (DG.Tweening TweenSettingsExtensions / TweenExtensions, Demigiant).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        // The duration given at creation becomes a speed in units per second.
        public static T SetSpeedBased<T>(this T t) where T : Tween
        {
            if (t != null && !t.started) t.speedBased = true;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        // Adds the tween after everything already in the sequence.
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.duration, t);
            return s;
        }

        // Adds the tween at the start time of the one appended or inserted last.
        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Add(s.LastStart, t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        // New tweens already play (nothing here pauses them), so this only hands the tween back.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }

        // Kills the tween; with complete, it first jumps to its end (end values, OnComplete).
        public static void Kill(this Tween t, bool complete = false)
        {
            t?.KillInternal(complete);
        }

        // A coroutine yield that waits until the tween has completed or been killed.
        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new WaitForTween(t);
        }

        sealed class WaitForTween : CustomYieldInstruction
        {
            readonly Tween tween;

            public WaitForTween(Tween tween)
            {
                this.tween = tween;
            }

            public override bool keepWaiting => tween != null && tween.active && !tween.completed;
        }
    }
}
