// Stand-in for DOTween's Tween and Tweener (DOTween is not available here): playhead, loops, easing and callbacks.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public object target;

        internal object id;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal float easeOvershootOrAmplitude = 1.70158f;
        internal float easePeriod;
        internal bool autoKill = true;
        internal TweenCallback onUpdate, onComplete;

        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isSequenced;
        internal bool creationLocked;
        internal bool startupDone;
        internal bool delayComplete;
        internal bool isComplete;
        internal float elapsedDelay;
        internal float fullPosition;     // elapsed time including loops, without the delay
        internal int completedLoops;
        internal int createdFrame;
        internal float sequencedPosition, sequencedEndPosition;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        // Loop index the playhead is in (the last loop once complete) and the time within it.
        internal int LoopIndex => isComplete ? Math.Max(loops, 1) - 1 : completedLoops;
        internal float Position => isComplete ? duration : fullPosition - completedLoops * duration;

        // Captures start values on the first update (after any delay).
        internal abstract void Startup();

        // Applies the state between the previous playhead and the new one.
        internal abstract void Apply(float prevFull, float newFull, bool withCallbacks);

        // Moves the playhead to a full position (clamped), applying values and firing callbacks.
        internal void Goto(float to, bool withCallbacks = true)
        {
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            float fullDur = FullDuration;
            if (to < 0) to = 0;
            bool wasComplete = isComplete;
            float prev = fullPosition;
            if (duration <= 0 || to >= fullDur)
            {
                to = duration <= 0 ? 0 : fullDur;
                fullPosition = to;
                completedLoops = Math.Max(loops, 1);
                isComplete = true;
            }
            else
            {
                fullPosition = to;
                completedLoops = (int)(to / duration);
                isComplete = false;
            }
            Apply(prev, fullPosition, withCallbacks);
            if (!active) return;
            onUpdate?.Invoke();
            if (!active) return;
            if (isComplete && !wasComplete) onComplete?.Invoke();
        }

        internal float Eased(float time) => EaseManager.Evaluate(easeType, time, duration, easeOvershootOrAmplitude, easePeriod);
    }

    public abstract class Tweener : Tween
    {
        internal bool hasManuallySetStartValue;

        internal abstract void SetFrom();

        // A tweener's value depends only on where the playhead is: the eased fraction of the current
        // loop, played backwards on odd Yoyo loops and stacked on Incremental ones.
        internal override void Apply(float prevFull, float newFull, bool withCallbacks)
        {
            int loop = LoopIndex;
            float pos = Position;
            float e;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) e = Eased(duration - pos);
            else e = Eased(pos);
            if (loopType == LoopType.Incremental) e += loop;
            ApplyEased(e);
        }

        internal abstract void ApplyEased(float easedFraction);
    }
}
