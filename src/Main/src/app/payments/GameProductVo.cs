using System;

namespace Assets.Main.src.app.payments
{
    /// <summary>
    /// Describes one sellable product and how it maps to a store product id.
    /// </summary>
    [Serializable]
    public class GameProductVo
    {
        public string GameProductId; // - gameProduct id
        public string PurchaseProductId; // - store product id 
        public string CategoryId; // - head tag identify where is this product showed
        public int PurchaseTier; // - what kind of payment is specified
        public int BaseValue; // - base value of one purchase or value of credits
        public float PercBonus; // - value of the next bonus
        public float PercBonusFirstTime; // - value of first payment bonus
        public string SaleProductId; // - for showing discouns in shopScreen

        /// <summary>
        /// saleProductId defaults to an empty string when no discount is linked.
        /// </summary>
        public GameProductVo(string gameProductId, string purchaseProductId, string categoryId, int purchaseTier, int baseValue, float percBonus, float percBonusFirstTime, string saleProductId = "")
        {
            GameProductId = gameProductId;
            PurchaseProductId = purchaseProductId;
            CategoryId = categoryId;
            PurchaseTier = purchaseTier;
            BaseValue = baseValue;
            PercBonus = percBonus;
            PercBonusFirstTime = percBonusFirstTime;
            SaleProductId = saleProductId;
        }
    }
}
