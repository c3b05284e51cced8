// Stand-in for DOTween's EaseManager (DOTween is not available here): the easing curves, standard Penner math.
using System;

namespace DG.Tweening.Core
{
    internal static class EaseManager
    {
        const float HalfPi = (float)(Math.PI / 2);
        const float TwoPi = (float)(Math.PI * 2);

        // Eased fraction (0 at time 0, 1 at duration; may overshoot) of time within duration.
        internal static float Evaluate(Ease ease, float time, float duration, float overshootOrAmplitude, float period)
        {
            if (duration <= 0) return 1;
            float t = time / duration;
            float s = overshootOrAmplitude;
            // Only the ten eases below have curves, and any other value gives the linear fraction,
            // whereas DOTween also has the In, Out and InOut forms of each family and
            // AnimationCurve eases.
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutSine:
                    return (float)Math.Sin(t * HalfPi);
                case Ease.OutQuad:
                    return -t * (t - 2);
                case Ease.OutCubic:
                    t -= 1;
                    return t * t * t + 1;
                case Ease.InExpo:
                    return time == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo:
                    return time == duration ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutBack:
                    t *= 2;
                    s *= 1.525f;
                    if (t < 1) return 0.5f * (t * t * ((s + 1) * t - s));
                    t -= 2;
                    return 0.5f * (t * t * ((s + 1) * t + s) + 2);
                case Ease.OutBounce:
                    return Bounce(t);
                case Ease.OutElastic:
                {
                    if (time == 0) return 0;
                    if (t >= 1) return 1;
                    if (period == 0) period = duration * 0.3f;
                    float s1;
                    if (s < 1)
                    {
                        s = 1;
                        s1 = period / 4;
                    }
                    else s1 = period / TwoPi * (float)Math.Asin(1 / s);
                    return s * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t * duration - s1) * TwoPi / period) + 1;
                }
            }
            return t;
        }

        static float Bounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
