namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// A value with its weight for Randomizer.RandomWithProbability.
    /// </summary>
    public class ProbabilityItem<T>
    {
        public float Probability;
        public T Value;
    }
}
