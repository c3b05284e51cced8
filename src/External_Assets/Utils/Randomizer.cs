using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// Random helpers on UnityEngine.Random (so Random.InitState makes them repeatable).
    /// </summary>
    public static class Randomizer
    {
        /// <summary>
        /// Per id, the time (Time.realtimeSinceStartup) of the last SanceInTimeSetExpired; kept for
        /// the session only.
        /// </summary>
        private static readonly Dictionary<string, float> m_SanceTimes = new Dictionary<string, float>();

        public static T RandomObject<T>(T[] objects)
        {
            return objects.RandomFromArray();
        }

        public static T RandomFromArray<T>(this T[] array)
        {
            return array[Random.Range(0, array.Length)];
        }

        /// <summary>
        /// Picks one item with chance proportional to its Probability.
        /// </summary>
        public static ProbabilityItem<T> RandomWithProbability<T>(params ProbabilityItem<T>[] items)
        {
            float sum = 0;
            foreach (var item in items)
            {
                sum += item.Probability;
            }

            float roll = Random.value * sum;
            foreach (var item in items)
            {
                if (roll < item.Probability)
                {
                    return item;
                }
                roll -= item.Probability;
            }
            return items[items.Length - 1];
        }

        /// <summary>
        /// A random point in the ring between radius min and max around the origin.
        /// </summary>
        public static Vector2 OutsideCirclePos(float min, float max)
        {
            float angle = Random.Range(0f, 360f) * Mathf.Deg2Rad;
            float radius = Random.Range(min, max);
            return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * radius;
        }

        /// <summary>
        /// A chance that is offered at most once per time window: false while fewer than seconds
        /// have passed since SanceInTimeSetExpired(id), otherwise true with the given chance
        /// (0..1). Before the first SanceInTimeSetExpired(id) the window counts as passed when
        /// passWhenNew is set; otherwise the first call starts the window.
        /// </summary>
        public static bool SanceInTime(string id, float seconds, float chance, bool passWhenNew)
        {
            float now = Time.realtimeSinceStartup;
            float last;
            if (m_SanceTimes.TryGetValue(id, out last))
            {
                if (now - last < seconds)
                {
                    return false;
                }
            }
            else if (!passWhenNew)
            {
                m_SanceTimes[id] = now;
                return false;
            }
            return Random.value <= chance;
        }

        /// <summary>
        /// The chance for id was used: its time window starts again now.
        /// </summary>
        public static void SanceInTimeSetExpired(string id)
        {
            m_SanceTimes[id] = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Shuffles the list in place (Fisher-Yates).
        /// </summary>
        public static void ShuffleList<T>(this List<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                T temp = list[i];
                list[i] = list[j];
                list[j] = temp;
            }
        }
    }
}
