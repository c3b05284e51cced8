// Stand-in for DOTween's DOTween class and tween manager (DOTween is not available here): creates tweens and plays them on the game clock.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    public static class DOTween
    {
        // Multiplies the frame's delta time for every tween.
        public static float timeScale = 1;

        sealed class Initializer : IDOTweenInit
        {
            public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity)
            {
                // Both counts go into one list capacity, which only ever grows, whereas DOTween
                // keeps separate capacities for tweeners and sequences.
                TweenManager.SetCapacity(tweenersCapacity + sequencesCapacity);
                return this;
            }
        }

        /// <summary>
        /// All three arguments are ignored, whereas DOTween applies each of them. There is no
        /// recycling, failing tweens are always dropped as in safe mode (see Update), and logging
        /// is not configured.
        /// </summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            TweenManager.Hook();
            return new Initializer();
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            TweenManager.AddActive(s);
            return s;
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            TweenManager.AddActive(new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, FloatPlugin.Instance));

        public static TweenerCore<long, long, NoOptions> To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration) =>
            TweenManager.AddActive(new TweenerCore<long, long, NoOptions>(getter, setter, endValue, duration, LongPlugin.Instance));

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            TweenManager.AddActive(new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration, Vector2Plugin.Instance));

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            TweenManager.AddActive(new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration, ColorPlugin.Instance));

        // Kills the playing tweens (not those nested in a Sequence) whose id or target equals targetOrId.
        public static int Kill(object targetOrId, bool complete = false) =>
            TweenManager.Filtered(targetOrId, t =>
            {
                TweenManager.Kill(t, complete);
                return true;
            });

        public static int TogglePause(object targetOrId) =>
            TweenManager.Filtered(targetOrId, t => t.isPlaying ? TweenManager.Pause(t) : TweenManager.Play(t));

        public static int Play(object targetOrId) => TweenManager.Filtered(targetOrId, TweenManager.Play);

        public static int Pause(object targetOrId) => TweenManager.Filtered(targetOrId, TweenManager.Pause);
    }

    // Keeps the top-level tweens and advances them once a frame from the engine's Tick.
    internal static class TweenManager
    {
        static readonly List<Tween> activeTweens = new List<Tween>();
        static bool hooked;

        internal static void Hook()
        {
            if (hooked) return;
            hooked = true;
            // Tweens advance from the engine's Tick, whereas DOTween updates them from a DOTween
            // component that it creates in the scene.
            Engine.Tick += Update;
        }

        internal static void SetCapacity(int capacity)
        {
            if (activeTweens.Capacity < capacity) activeTweens.Capacity = capacity;
        }

        internal static T AddActive<T>(T t) where T : Tween
        {
            Hook();
            // A new tween plays from the next frame's update on.
            t.createdFrame = Time.frameCount;
            activeTweens.Add(t);
            return t;
        }

        internal static void RemoveActive(Tween t) => activeTweens.Remove(t);

        static void Update()
        {
            // Every tween advances by the scaled frame delta, whereas DOTween can also run a tween
            // on unscaled time, in the fixed update or manually.
            float dt = Time.deltaTime * DOTween.timeScale;
            int frame = Time.frameCount;
            foreach (Tween t in activeTweens.ToArray())
            {
                if (!t.active || t.isSequenced || !t.isPlaying || t.createdFrame >= frame) continue;
                try
                {
                    Advance(t, dt);
                }
                catch (Exception e)
                {
                    // As DOTween's safe mode: a tween whose target fails is dropped, the others go on.
                    Debug.LogException(e);
                    Despawn(t);
                }
            }
        }

        static void Advance(Tween t, float dt)
        {
            t.creationLocked = true;
            if (!t.delayComplete)
            {
                t.elapsedDelay += dt;
                if (t.elapsedDelay < t.delay) return;
                dt = t.elapsedDelay - t.delay;
                t.elapsedDelay = t.delay;
                t.delayComplete = true;
            }
            t.Goto(t.fullPosition + dt);
            if (t.active && t.isComplete)
            {
                t.isPlaying = false;
                if (t.autoKill) Despawn(t);
            }
        }

        internal static int Filtered(object targetOrId, Func<Tween, bool> operation)
        {
            if (targetOrId == null) return 0;
            int count = 0;
            foreach (Tween t in activeTweens.ToArray())
            {
                if (!t.active) continue;
                if ((t.id != null && targetOrId.Equals(t.id)) || (t.target != null && targetOrId.Equals(t.target)))
                {
                    if (operation(t)) count++;
                }
            }
            return count;
        }

        internal static bool Play(Tween t)
        {
            if (t.isPlaying || t.isComplete) return false;
            t.isPlaying = true;
            return true;
        }

        internal static bool Pause(Tween t)
        {
            if (!t.isPlaying) return false;
            t.isPlaying = false;
            return true;
        }

        // Kill(complete: true) first jumps to the end, so OnComplete fires (a Sequence's inner
        // callbacks are skipped, as in DOTween).
        internal static void Kill(Tween t, bool complete)
        {
            if (!t.active || t.isSequenced) return;
            if (complete && !t.isComplete && t.loops >= 0)
            {
                t.Goto(t.FullDuration, false);
                if (!t.active) return;
            }
            Despawn(t);
        }

        static void Despawn(Tween t)
        {
            t.active = false;
            t.isPlaying = false;
            activeTweens.Remove(t);
            if (t is Sequence s)
            {
                foreach (Sequence.Item item in s.items)
                {
                    if (item.tween != null) Despawn(item.tween);
                }
            }
        }
    }
}
