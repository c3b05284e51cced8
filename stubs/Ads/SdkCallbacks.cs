// Stand-in helper for the ad and store SDKs (their native parts are not available here): they answer asynchronously, so callbacks run on the engine's next tick, in the order posted.
using System;
using UnityEngine;

namespace StandIns
{
    internal static class SdkCallbacks
    {
        // Runs the action once, at the next Engine.Tick (after the caller has returned).
        internal static void Post(Action action)
        {
            Action once = null;
            once = () =>
            {
                Engine.Tick -= once;
                action();
            };
            Engine.Tick += once;
        }
    }
}
