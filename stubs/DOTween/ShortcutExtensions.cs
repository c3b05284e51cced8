// Stand-in for DOTween's shortcut extensions (DOTween is not available here): the DO... tweens the game starts on Transform, SpriteRenderer, Image and TextMeshProUGUI.
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // A shortcut's tween has the shortcut's object as its target and plays like any other.
        internal static T Start<T>(T t, object target) where T : Tween
        {
            t.target = target;
            return TweenManager.AddActive(t);
        }

        static TweenerCore<Vector3, Vector3, VectorOptions> V3(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
            Vector3 endValue, float duration, AxisConstraint axis = AxisConstraint.None, bool snapping = false) =>
            Start(new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, Vector3Plugin.Instance,
                new VectorOptions { axisConstraint = axis, snapping = snapping }), target);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            V3(target, () => target.position, x => target.position = x, endValue, duration, AxisConstraint.None, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            V3(target, () => target.position, x => target.position = x, new Vector3(0, endValue, 0), duration, AxisConstraint.Y, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            V3(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, AxisConstraint.None, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            V3(target, () => target.localPosition, x => target.localPosition = x, new Vector3(endValue, 0, 0), duration, AxisConstraint.X, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            V3(target, () => target.localPosition, x => target.localPosition = x, new Vector3(0, endValue, 0), duration, AxisConstraint.Y, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration) =>
            V3(target, () => target.localScale, x => target.localScale = x, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration) =>
            V3(target, () => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue), duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration) =>
            V3(target, () => target.localScale, x => target.localScale = x, new Vector3(endValue, 0, 0), duration, AxisConstraint.X);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration) =>
            V3(target, () => target.localScale, x => target.localScale = x, new Vector3(0, endValue, 0), duration, AxisConstraint.Y);

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, () => target.rotation, x => target.rotation = x, endValue, duration, mode);

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, () => target.localRotation, x => target.localRotation = x, endValue, duration, mode);

        static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotate(Transform target, DOGetter<Quaternion> getter, DOSetter<Quaternion> setter,
            Vector3 endValue, float duration, RotateMode mode) =>
            Start(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(getter, setter, endValue, duration, QuaternionPlugin.Instance,
                new QuaternionOptions { rotateMode = mode }), target);

        // Jumps the world position to endValue in numJumps arcs of jumpPower height.
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            // Unlike DOTween, which builds the jump from separate X, Y and Z position tweens with
            // the Y tween looping up and down for each jump, this stub puts a single tween driven
            // by JumpPlugin into the sequence.
            Sequence s = DOTween.Sequence();
            var jump = new TweenerCore<Vector3, Vector3, VectorOptions>(() => target.position, x => target.position = x, endValue, duration,
                new JumpPlugin(jumpPower, numJumps), new VectorOptions { snapping = snapping });
            jump.target = target;
            s.DoInsert(0, jump);
            s.target = target;
            return s;
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }

    public static class ShortcutExtensions43
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer target, Color endValue, float duration) =>
            ColorTween(target, () => target.color, x => target.color = x, endValue, duration, false);

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration) =>
            ColorTween(target, () => target.color, x => target.color = x, new Color(0, 0, 0, endValue), duration, true);

        internal static TweenerCore<Color, Color, ColorOptions> ColorTween(object target, DOGetter<Color> getter, DOSetter<Color> setter,
            Color endValue, float duration, bool alphaOnly) =>
            ShortcutExtensions.Start(new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration, ColorPlugin.Instance,
                new ColorOptions { alphaOnly = alphaOnly }), target);
    }

    public static class DOTweenModuleUI
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration) =>
            ShortcutExtensions43.ColorTween(target, () => target.color, x => target.color = x, new Color(0, 0, 0, endValue), duration, true);

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            if (endValue > 1) endValue = 1;
            else if (endValue < 0) endValue = 0;
            return ShortcutExtensions.Start(
                new TweenerCore<float, float, FloatOptions>(() => target.fillAmount, x => target.fillAmount = x, endValue, duration, FloatPlugin.Instance), target);
        }
    }

    public static class ShortcutExtensionsTextMeshProUGUI
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this TextMeshProUGUI target, Color endValue, float duration) =>
            ShortcutExtensions43.ColorTween(target, () => target.color, x => target.color = x, endValue, duration, false);
    }
}
