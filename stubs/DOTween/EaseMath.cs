// Stand-in helper shared by the DOTween, iTween and LeanTween stand-ins: the usual easing curves, written from their formulas.
using System;

namespace StandIn.Tweening
{
    internal enum Curve
    {
        Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    internal static class EaseMath
    {
        const float BackOvershoot = 1.70158f;

        // t runs from 0 to 1; the result is 0 at the start and 1 at the end (Back and Elastic go past both).
        public static float Evaluate(Curve curve, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (curve)
            {
                case Curve.Linear: return t;
                case Curve.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Curve.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Curve.InOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2f;
                case Curve.InQuad: return In(t, 2);
                case Curve.OutQuad: return Out(t, 2);
                case Curve.InOutQuad: return InOut(t, 2);
                case Curve.InCubic: return In(t, 3);
                case Curve.OutCubic: return Out(t, 3);
                case Curve.InOutCubic: return InOut(t, 3);
                case Curve.InQuart: return In(t, 4);
                case Curve.OutQuart: return Out(t, 4);
                case Curve.InOutQuart: return InOut(t, 4);
                case Curve.InQuint: return In(t, 5);
                case Curve.OutQuint: return Out(t, 5);
                case Curve.InOutQuint: return InOut(t, 5);
                case Curve.InExpo: return (float)Math.Pow(2, 10 * t - 10);
                case Curve.OutExpo: return 1f - (float)Math.Pow(2, -10 * t);
                case Curve.InOutExpo:
                    return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;
                case Curve.InCirc: return 1f - (float)Math.Sqrt(1 - t * t);
                case Curve.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Curve.InOutCirc:
                    return t < 0.5f
                        ? (1f - (float)Math.Sqrt(1 - 4 * t * t)) / 2f
                        : ((float)Math.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1f) / 2f;
                case Curve.InElastic: return 1f - OutElastic(1f - t);
                case Curve.OutElastic: return OutElastic(t);
                case Curve.InOutElastic:
                    return t < 0.5f ? (1f - OutElastic(1f - 2 * t)) / 2f : (1f + OutElastic(2 * t - 1)) / 2f;
                case Curve.InBack: return InBack(t, BackOvershoot);
                case Curve.OutBack: return 1f - InBack(1f - t, BackOvershoot);
                case Curve.InOutBack:
                    {
                        float s = BackOvershoot * 1.525f;
                        return t < 0.5f ? InBack(2 * t, s) / 2f : (2f - InBack(2 - 2 * t, s)) / 2f;
                    }
                case Curve.InBounce: return 1f - OutBounce(1f - t);
                case Curve.OutBounce: return OutBounce(t);
                case Curve.InOutBounce:
                    return t < 0.5f ? (1f - OutBounce(1f - 2 * t)) / 2f : (1f + OutBounce(2 * t - 1)) / 2f;
            }
            return t;
        }

        static float In(float t, int power) => (float)Math.Pow(t, power);

        static float Out(float t, int power) => 1f - (float)Math.Pow(1 - t, power);

        static float InOut(float t, int power) =>
            t < 0.5f ? In(2 * t, power) / 2f : 1f - In(2 - 2 * t, power) / 2f;

        // Dips below zero by about 10% before rising to one.
        static float InBack(float t, float s) => t * t * ((s + 1) * t - s);

        // A decaying sine that settles on one: three swings in the first half.
        static float OutElastic(float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            return (float)(Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * (2 * Math.PI / 3)) + 1);
        }

        // Four parabolic hops of falling height, touching one at the end of each.
        static float OutBounce(float t)
        {
            const float k = 7.5625f;
            if (t < 1f / 2.75f) return k * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return k * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return k * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return k * t * t + 0.984375f;
        }

        // A shake or punch offset: a sine of `cycles` full swings whose size falls to zero at t = 1.
        public static float DecayingWave(float t, float cycles)
        {
            if (t <= 0f || t >= 1f) return 0f;
            return (float)Math.Sin(t * cycles * 2 * Math.PI) * (1f - t);
        }
    }
}
