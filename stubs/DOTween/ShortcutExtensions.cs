// Stand-in for DOTween's DO* shortcuts (DG.Tweening ShortcutExtensions, Demigiant): tweens on transforms, cameras, renderers and materials.
using System;
using StandIn.Tweening;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // ---- Transform: position ----

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position, v => target.position = Snap(v, snapping), endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.x,
                x => { var p = target.position; p.x = Snap(x, snapping); target.position = p; }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.y,
                y => { var p = target.position; p.y = Snap(y, snapping); target.position = p; }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.y,
                y => { var p = target.localPosition; p.y = Snap(y, snapping); target.localPosition = p; }, endValue, duration);
        }

        // ---- Transform: scale ----

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        // Swings the scale around its start value by up to `punch` and back to the start.
        // vibrato is the number of swings; elasticity (0..1) sizes the swings back past the start.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            var tween = new ValueTweener<Vector3>(() => target.localScale, v => target.localScale = v, Vector3.zero, duration,
                (start, end, t) =>
                {
                    float wave = EaseMath.DecayingWave(t, vibrato / 2f);
                    if (wave < 0f) wave *= Mathf.Clamp01(elasticity);
                    return start + punch * wave;
                });
            tween.target = target;
            return TweenManager.Add(tween);
        }

        // ---- Transform: rotation ----

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Func<Quaternion, Quaternion, float, Quaternion> interpolate;
            switch (mode)
            {
                case RotateMode.FastBeyond360:
                    interpolate = (start, end, t) => Quaternion.Euler(TweenMath.Lerp(start.eulerAngles, endValue, t));
                    break;
                case RotateMode.WorldAxisAdd:
                    interpolate = (start, end, t) => Quaternion.Euler(endValue * t) * start;
                    break;
                case RotateMode.LocalAxisAdd:
                    interpolate = (start, end, t) => start * Quaternion.Euler(endValue * t);
                    break;
                default:
                    interpolate = Quaternion.SlerpUnclamped;
                    break;
            }
            // Only the float and Vector3 shortcuts give their tween a distance, so SetSpeedBased
            // on this rotation tween measures a length of 0 and sets the duration to 0, and the
            // rotation jumps to its end on the first update; DOTween instead reads the speed as
            // degrees per second.
            var tween = new ValueTweener<Quaternion>(() => target.localRotation, q => target.localRotation = q,
                Quaternion.Euler(endValue), duration, interpolate);
            tween.target = target;
            return TweenManager.Add(tween);
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            var tween = new ValueTweener<Quaternion>(() => target.rotation, q => target.rotation = q,
                endValue, duration, Quaternion.SlerpUnclamped);
            tween.target = target;
            return TweenManager.Add(tween);
        }

        // Shakes the rotation by up to `strength` degrees per axis and ends on the start rotation.
        // This stand-in shakes along a fixed wave; randomness is accepted and not used.
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            var tween = new ValueTweener<Quaternion>(() => target.localRotation, q => target.localRotation = q,
                Quaternion.identity, duration,
                (start, end, t) =>
                {
                    float wave = fadeOut
                        ? EaseMath.DecayingWave(t, vibrato / 2f)
                        : (t >= 1f ? 0f : Mathf.Sin(t * vibrato * Mathf.PI));
                    return start * Quaternion.Euler(strength * wave);
                });
            tween.target = target;
            return TweenManager.Add(tween);
        }

        // ---- RectTransform ----

        public static Tweener DOPivotX(this RectTransform target, float endValue, float duration)
        {
            return Float(target, () => target.pivot.x,
                x => { var p = target.pivot; p.x = x; target.pivot = p; }, endValue, duration);
        }

        // ---- Camera, renderers, materials ----

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return Float(target, () => target.orthographicSize, v => target.orthographicSize = v, endValue, duration);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            var tween = new ValueTweener<Color>(() => target.color, c => target.color = c, endValue, duration, TweenMath.Lerp);
            tween.target = target;
            return TweenManager.Add(tween);
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return Float(target, () => target.GetFloat(property), v => target.SetFloat(property, v), endValue, duration);
        }

        // ---- Kill ----

        // Kills the running tweens started on this component; returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.KillTarget(target, complete);
        }

        // ---- helpers ----

        static Tweener Float(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var tween = new ValueTweener<float>(getter, setter, endValue, duration, TweenMath.Lerp, (a, b) => Math.Abs(b - a));
            tween.target = target;
            return TweenManager.Add(tween);
        }

        static Tweener Vector(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            var tween = new ValueTweener<Vector3>(getter, setter, endValue, duration, TweenMath.Lerp, (a, b) => (b - a).magnitude);
            tween.target = target;
            return TweenManager.Add(tween);
        }

        static float Snap(float value, bool snapping) => snapping ? (float)Math.Round(value) : value;

        static Vector3 Snap(Vector3 value, bool snapping) =>
            snapping ? new Vector3(Snap(value.x, true), Snap(value.y, true), Snap(value.z, true)) : value;
    }
}
