// Stand-in for DOTween's TweenSettingsExtensions and TweenExtensions (DOTween is not available here): chained settings, Sequence building and tween control.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Each method of this class that takes a tween t throws NullReferenceException on a null t,
    /// unlike DOTween, which returns it unchanged. SetId, SetTarget, SetEase, OnComplete and
    /// OnUpdate also change a killed, inactive tween here, which DOTween leaves as it is.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t.active && !t.creationLocked) t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetId<T>(this T t, object objectId) where T : Tween
        {
            t.id = objectId;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        // loops -1 plays forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (!t.active || t.creationLocked) return t;
            if (loops < -1) loops = -1;
            else if (loops == 0) loops = 1;
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t.SetEase(ease, 1.70158f);

        // overshoot is the OutBack/InOutBack overshoot or the OutElastic amplitude.
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.easeType = ease;
            t.easeOvershootOrAmplitude = overshoot;
            t.easePeriod = 0;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (!t.active || t.creationLocked) return t;
            t.delay = delay;
            return t;
        }

        // Jumps the target to the given value now and tweens back to where it was.
        public static T From<T>(this T t) where T : Tweener
        {
            if (!t.active || t.creationLocked) return t;
            t.SetFrom();
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (ValidateAddToSequence(s, t)) s.DoInsert(s.duration, t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (ValidateAddToSequence(s, t)) s.DoInsert(atPosition, t);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (ValidateAddToSequence(s, null, true) && callback != null) s.DoInsertCallback(s.duration, callback);
            return s;
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            if (ValidateAddToSequence(s, null, true) && callback != null) s.DoInsertCallback(atPosition, callback);
            return s;
        }

        static bool ValidateAddToSequence(Sequence s, Tween t, bool ignoreTween = false)
        {
            if (!s.active) return Error("this Sequence is not active");
            if (s.creationLocked) return Error("the Sequence has started and is now locked, you can only add elements to a Sequence before it starts");
            if (ignoreTween) return true;
            if (t == null) return Error("the tween to add is null");
            if (!t.active) return Error("the tween to add is not active");
            if (t.isSequenced) return Error("the tween to add is already nested in a Sequence");
            return true;
        }

        static bool Error(string message)
        {
            Debug.LogError("DOTWEEN: " + message);
            return false;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) TweenManager.Kill(t, complete);
        }

        // Time played so far (without the delay), over all loops or within the current one.
        public static float Elapsed(this Tween t, bool includeLoops = true)
        {
            if (t == null || !t.active) return 0;
            return includeLoops ? t.fullPosition : t.Position;
        }

        public static float Duration(this Tween t, bool includeLoops = true)
        {
            if (t == null || !t.active) return 0;
            return includeLoops ? t.FullDuration : t.duration;
        }

        public static bool IsComplete(this Tween t) => t != null && t.active && t.isComplete;
    }
}
