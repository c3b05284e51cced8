/*
 * One wheel entry: an id, its probability and a base credits multiplier, stored as given; nothing
 * here requires the probabilities to sum to one.
 */
namespace Assets.Main.src.app.definitions
{
    public class WheelDefinition
    {
        public int _Id;
        public float _Probability;
        public float _BaseCreditsMultiplicator;

        public WheelDefinition(int id, float probability, float baseCreditsMultiplicator)
        {
            _Id = id;
            _Probability = probability;
            _BaseCreditsMultiplicator = baseCreditsMultiplicator;
        }
    }
}
