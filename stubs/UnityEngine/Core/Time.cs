// Stand-in for UnityEngine's Time (Unity is not available here): the simulated clock the host advances frame by frame.
namespace UnityEngine
{
    public static class Time
    {
        private static float s_TimeScale = 1f;
        private static double s_Time, s_UnscaledTime;

        public static float time => (float)s_Time;
        public static float deltaTime { get; private set; }
        public static float unscaledTime => (float)s_UnscaledTime;
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static float realtimeSinceStartup => (float)s_UnscaledTime;
        public static int frameCount { get; private set; }

        // Game time in double precision, for the engine's own timers.
        internal static double timeD => s_Time;

        public static float timeScale
        {
            get => s_TimeScale;
            set => s_TimeScale = value < 0f ? 0f : value;
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            s_UnscaledTime += dt;
            deltaTime = dt * s_TimeScale;
            s_Time += deltaTime;
            smoothDeltaTime = frameCount == 1 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
        }
    }
}
