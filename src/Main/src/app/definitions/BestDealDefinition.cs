/*
 * Holds a game product id with a MultiplierMin and MultiplierMax; the constructor stores them as
 * given, so nothing here keeps min from exceeding max.
 */
namespace Assets.Main.src.app.definitions
{
    public class BestDealDefinition
    {
        public string GameProductId;
        public float MultiplierMin;
        public float MultiplierMax;

        public BestDealDefinition(string gameProductId, float multiplierMin, float multiplierMax)
        {
            GameProductId = gameProductId;
            MultiplierMin = multiplierMin;
            MultiplierMax = multiplierMax;
        }
    }
}
