// Stand-in for UnityEngine's Random (Unity is not available here): System.Random underneath, seeded by InitState.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Rng = new System.Random();

        public static void InitState(int seed) { s_Rng = new System.Random(seed); }

        // Inclusive min, inclusive max, as Unity's float Range.
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)s_Rng.NextDouble() * (maxInclusive - minInclusive);

        // Inclusive min, exclusive max (min when max <= min), as Unity's int Range.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive) return minInclusive;
            return s_Rng.Next(minInclusive, maxExclusive);
        }

        public static float value => (float)s_Rng.NextDouble();
    }
}
