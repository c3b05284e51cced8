// Stand-in for DOTween's plugin namespaces (DOTween is not available here): per-type value plugins and their options.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions
    {
    }

    public struct FloatOptions
    {
        internal bool snapping;
    }

    public struct VectorOptions
    {
        internal AxisConstraint axisConstraint;
        internal bool snapping;
    }

    public struct ColorOptions
    {
        internal bool alphaOnly;
    }

    public struct QuaternionOptions
    {
        internal RotateMode rotateMode;
    }
}

namespace DG.Tweening.Plugins.Core
{
    // Reads the start value, works out the change and writes the value for an eased fraction.
    internal abstract class ABSTweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct
    {
        /// <summary>
        /// Plugins here only read the start value, set the change and evaluate, whereas DOTween's
        /// plugins also handle relative end values, From tweens and speed-based durations.
        /// </summary>
        internal abstract T2 ConvertToStartValue(TweenerCore<T1, T2, TPlugOptions> t, T1 value);
        internal abstract void SetChangeValue(TweenerCore<T1, T2, TPlugOptions> t);
        internal abstract void Evaluate(TweenerCore<T1, T2, TPlugOptions> t, float e);
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // The game only names this namespace in a using line; no path tweens are used.
    internal static class PathCorePlaceholder
    {
    }
}

namespace DG.Tweening.Plugins
{
    using DG.Tweening.Plugins.Core;

    internal sealed class FloatPlugin : ABSTweenPlugin<float, float, FloatOptions>
    {
        internal static readonly FloatPlugin Instance = new FloatPlugin();

        internal override float ConvertToStartValue(TweenerCore<float, float, FloatOptions> t, float value) => value;

        internal override void SetChangeValue(TweenerCore<float, float, FloatOptions> t) => t.changeValue = t.endValue - t.startValue;

        internal override void Evaluate(TweenerCore<float, float, FloatOptions> t, float e) =>
            t.setter(Snap(t, t.startValue + t.changeValue * e));

        static float Snap(TweenerCore<float, float, FloatOptions> t, float v) => t.plugOptions.snapping ? (float)Math.Round(v) : v;
    }

    internal sealed class LongPlugin : ABSTweenPlugin<long, long, NoOptions>
    {
        internal static readonly LongPlugin Instance = new LongPlugin();

        internal override long ConvertToStartValue(TweenerCore<long, long, NoOptions> t, long value) => value;

        internal override void SetChangeValue(TweenerCore<long, long, NoOptions> t) => t.changeValue = t.endValue - t.startValue;

        internal override void Evaluate(TweenerCore<long, long, NoOptions> t, float e) =>
            t.setter((long)Math.Round(t.startValue + t.changeValue * (double)e));
    }

    internal sealed class Vector2Plugin : ABSTweenPlugin<Vector2, Vector2, VectorOptions>
    {
        internal static readonly Vector2Plugin Instance = new Vector2Plugin();

        internal override Vector2 ConvertToStartValue(TweenerCore<Vector2, Vector2, VectorOptions> t, Vector2 value) => value;

        internal override void SetChangeValue(TweenerCore<Vector2, Vector2, VectorOptions> t) => t.changeValue = t.endValue - t.startValue;

        /// <summary>
        /// The axis constraint and snapping in VectorOptions are ignored for Vector2, whereas
        /// DOTween's Vector2 plugin honours both.
        /// </summary>
        internal override void Evaluate(TweenerCore<Vector2, Vector2, VectorOptions> t, float e) =>
            t.setter(new Vector2(t.startValue.x + t.changeValue.x * e, t.startValue.y + t.changeValue.y * e));
    }

    // Vector3 with an optional single axis: the other axes are left as they are at each update.
    internal sealed class Vector3Plugin : ABSTweenPlugin<Vector3, Vector3, VectorOptions>
    {
        internal static readonly Vector3Plugin Instance = new Vector3Plugin();

        internal override Vector3 ConvertToStartValue(TweenerCore<Vector3, Vector3, VectorOptions> t, Vector3 value) => value;

        internal override void SetChangeValue(TweenerCore<Vector3, Vector3, VectorOptions> t) => t.changeValue = t.endValue - t.startValue;

        internal override void Evaluate(TweenerCore<Vector3, Vector3, VectorOptions> t, float e)
        {
            Vector3 s = t.startValue, c = t.changeValue;
            Vector3 v;
            switch (t.plugOptions.axisConstraint)
            {
                case AxisConstraint.X: v = t.getter(); v.x = s.x + c.x * e; break;
                case AxisConstraint.Y: v = t.getter(); v.y = s.y + c.y * e; break;
                case AxisConstraint.Z: v = t.getter(); v.z = s.z + c.z * e; break;
                default: v = new Vector3(s.x + c.x * e, s.y + c.y * e, s.z + c.z * e); break;
            }
            t.setter(Snap(t, v));
        }

        /// <summary>
        /// With an axis constraint, rounding still applies to all three axes, including the two
        /// read back from the getter, whereas DOTween rounds only the constrained axis.
        /// </summary>
        internal static Vector3 Snap(TweenerCore<Vector3, Vector3, VectorOptions> t, Vector3 v) =>
            t.plugOptions.snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
    }

    // DOJump: straight line to the end value plus numJumps arcs of jumpPower height on y.
    internal sealed class JumpPlugin : ABSTweenPlugin<Vector3, Vector3, VectorOptions>
    {
        readonly float jumpPower;
        readonly int numJumps;

        internal JumpPlugin(float jumpPower, int numJumps)
        {
            this.jumpPower = jumpPower;
            this.numJumps = Math.Max(numJumps, 1);
        }

        internal override Vector3 ConvertToStartValue(TweenerCore<Vector3, Vector3, VectorOptions> t, Vector3 value) => value;

        internal override void SetChangeValue(TweenerCore<Vector3, Vector3, VectorOptions> t) => t.changeValue = t.endValue - t.startValue;

        internal override void Evaluate(TweenerCore<Vector3, Vector3, VectorOptions> t, float e)
        {
            Vector3 s = t.startValue, c = t.changeValue;
            // DOTween builds DOJump as a Sequence of separate tweens, whereas here this one plugin
            // computes x, y and z together from the same eased fraction.
            float phase = e * numJumps;
            phase -= (float)Math.Floor(phase);
            if (e >= 1) phase = 0;
            // Each jump rises with OutQuad for its first half and comes back down the same curve.
            float half = phase < 0.5f ? phase * 2 : (1 - phase) * 2;
            float arc = jumpPower * EaseManager.Evaluate(Ease.OutQuad, half, 1, 0, 0);
            Vector3 v = new Vector3(s.x + c.x * e, s.y + c.y * e + arc, s.z + c.z * e);
            t.setter(Vector3Plugin.Snap(t, v));
        }
    }

    // Color, or only its alpha (the DOFade shortcuts).
    internal sealed class ColorPlugin : ABSTweenPlugin<Color, Color, ColorOptions>
    {
        internal static readonly ColorPlugin Instance = new ColorPlugin();

        internal override Color ConvertToStartValue(TweenerCore<Color, Color, ColorOptions> t, Color value) => value;

        internal override void SetChangeValue(TweenerCore<Color, Color, ColorOptions> t)
        {
            Color s = t.startValue, en = t.endValue;
            t.changeValue = new Color(en.r - s.r, en.g - s.g, en.b - s.b, en.a - s.a);
        }

        internal override void Evaluate(TweenerCore<Color, Color, ColorOptions> t, float e)
        {
            Color s = t.startValue, c = t.changeValue;
            if (t.plugOptions.alphaOnly)
            {
                Color v = t.getter();
                v.a = s.a + c.a * e;
                t.setter(v);
            }
            else t.setter(new Color(s.r + c.r * e, s.g + c.g * e, s.b + c.b * e, s.a + c.a * e));
        }
    }

    // Rotations tween Euler angles: Fast takes the shortest way on each axis, FastBeyond360 the
    // full difference, LocalAxisAdd adds the value on top of the start rotation.
    internal sealed class QuaternionPlugin : ABSTweenPlugin<Quaternion, Vector3, QuaternionOptions>
    {
        internal static readonly QuaternionPlugin Instance = new QuaternionPlugin();

        internal override Vector3 ConvertToStartValue(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, Quaternion value) => value.eulerAngles;

        internal override void SetChangeValue(TweenerCore<Quaternion, Vector3, QuaternionOptions> t)
        {
            switch (t.plugOptions.rotateMode)
            {
                case RotateMode.Fast:
                {
                    Vector3 ev = t.endValue;
                    if (ev.x > 360) ev.x %= 360;
                    if (ev.y > 360) ev.y %= 360;
                    if (ev.z > 360) ev.z %= 360;
                    Vector3 c = ev - t.startValue;
                    t.changeValue = new Vector3(Shortest(c.x), Shortest(c.y), Shortest(c.z));
                    break;
                }
                case RotateMode.FastBeyond360:
                    t.changeValue = t.endValue - t.startValue;
                    break;
                default:
                    t.changeValue = t.endValue;
                    break;
            }
        }

        static float Shortest(float d)
        {
            float abs = Math.Abs(d);
            if (abs > 180) return d > 0 ? -(360 - abs) : 360 - abs;
            return d;
        }

        internal override void Evaluate(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, float e)
        {
            Vector3 s = t.startValue, c = t.changeValue;
            Vector3 step = new Vector3(c.x * e, c.y * e, c.z * e);
            if (t.plugOptions.rotateMode == RotateMode.LocalAxisAdd) t.setter(Quaternion.Euler(s) * Quaternion.Euler(step));
            else t.setter(Quaternion.Euler(s + step));
        }
    }
}
