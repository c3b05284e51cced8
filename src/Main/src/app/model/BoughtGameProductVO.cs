/*
 * Serializable record of one purchase. It pairs the game-side product and category ids with the
 * store's PurchaseProductId, base price and tier, and adds when it was bought, in which session,
 * how many credits it gave and ImpressionBuySomethingNumber. The constructor copies each argument
 * into the matching field without checks.
 */
using System;

namespace Assets.Main.src.app.model
{
    [Serializable]
    public class BoughtGameProductVO
    {
        public string GameProductId;
        public string CategoryId;

        public string PurchaseProductId;
        public double BasePrice;
        public int PurchaseTier;

        public DateTime DateTimeBought;
        public int Session;
        public long CreditsPurchased;
        public long ImpressionBuySomethingNumber;

        public BoughtGameProductVO(string gameProductId, string categoryId, string purchaseProductId, double basePrice, int purchaseTier, DateTime dateTimeBought, int session, long creditsPurchased, long impressionBuySomethingNumber)
        {
            GameProductId = gameProductId;
            CategoryId = categoryId;
            PurchaseProductId = purchaseProductId;
            BasePrice = basePrice;
            PurchaseTier = purchaseTier;
            DateTimeBought = dateTimeBought;
            Session = session;
            CreditsPurchased = creditsPurchased;
            ImpressionBuySomethingNumber = impressionBuySomethingNumber;
        }
    }
}
