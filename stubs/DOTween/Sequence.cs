// Stand-in for DOTween's Sequence (DOTween is not available here): a timeline of nested tweens and callbacks.
using System.Collections.Generic;
using System.Linq;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        internal sealed class Item
        {
            internal float time;
            internal Tween tween;
            internal TweenCallback callback;
            internal bool fired;

            internal float End => tween != null ? tween.sequencedEndPosition : time;
        }

        internal List<Item> items = new List<Item>();
        internal float lastTweenInsertTime;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal void DoInsert(float atPosition, Tween t)
        {
            TweenManager.RemoveActive(t);
            atPosition += t.delay;
            lastTweenInsertTime = atPosition;
            t.isSequenced = t.creationLocked = true;
            if (t.loops < 0) t.loops = 1;
            t.autoKill = false;
            t.delay = t.elapsedDelay = 0;
            t.delayComplete = true;
            t.sequencedPosition = atPosition;
            t.sequencedEndPosition = atPosition + t.duration * t.loops;
            if (t.sequencedEndPosition > duration) duration = t.sequencedEndPosition;
            items.Add(new Item { time = atPosition, tween = t });
        }

        internal void DoInsertCallback(float atPosition, TweenCallback callback)
        {
            if (atPosition > duration) duration = atPosition;
            items.Add(new Item { time = atPosition, callback = callback });
        }

        internal override void Startup()
        {
            // Stable order by time: items at the same time keep the order they were added in.
            items = items.OrderBy(i => i.time).ToList();
        }

        internal override void Apply(float prevFull, float newFull, bool withCallbacks)
        {
            if (duration <= 0)
            {
                ApplyRange(0, 0, withCallbacks);
                return;
            }
            int prevLoop = (int)(prevFull / duration);
            int newLoop = LoopIndex;
            float from = prevFull - prevLoop * duration;
            if (newFull < prevFull)
            {
                // Moved back: rewind everything and replay the current loop from its start.
                Rewind();
                ApplyRange(0, Position, withCallbacks);
                return;
            }
            // Every loop is played as a restart of the timeline.
            while (prevLoop < newLoop)
            {
                ApplyRange(from, duration, withCallbacks);
                if (!active) return;
                Rewind();
                prevLoop++;
                from = 0;
            }
            ApplyRange(from, Position, withCallbacks);
        }

        // Plays the timeline forward from one time to another within one loop, in time order.
        void ApplyRange(float from, float to, bool withCallbacks)
        {
            foreach (Item item in items)
            {
                if (!active) return;
                if (item.time > to) break;
                if (item.callback != null)
                {
                    if (item.fired) continue;
                    item.fired = true;
                    if (withCallbacks) item.callback();
                }
                else
                {
                    Tween t = item.tween;
                    if (!t.active || item.End < from) continue;
                    float local = to - item.time;
                    if (local > t.FullDuration) local = t.FullDuration;
                    t.Goto(local, withCallbacks);
                }
            }
        }

        // Puts the nested tweens back to their start and re-arms the callbacks.
        void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                Item item = items[i];
                if (item.callback != null) item.fired = false;
                else if (item.tween.active && item.tween.startupDone) item.tween.Goto(0, false);
            }
        }
    }
}
