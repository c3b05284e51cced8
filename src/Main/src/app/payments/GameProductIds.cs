/*
 * Defines the string ids of purchasable game products, grouped into shop items, offer families,
 * piggy bank breaks and an in-game respin, with every value equal to its constant's name.
 */
namespace Assets.Main.src.app.payments
{
    /// <summary>
    /// Holds only constants. Code that matches products compares the string values, so renaming a
    /// constant is harmless only if its value stays the same.
    /// </summary>
    public class GameProductIds
    {
        //IAP
        public const string SHOP_ITEM_1 = "SHOP_ITEM_1";
        /// <summary>
        /// Five shop items, numbered 1 to 5.
        /// </summary>
        public const string SHOP_ITEM_2 = "SHOP_ITEM_2";
        public const string SHOP_ITEM_3 = "SHOP_ITEM_3";
        public const string SHOP_ITEM_4 = "SHOP_ITEM_4";
        public const string SHOP_ITEM_5 = "SHOP_ITEM_5";

        //OFFERS 3options
        public const string OFFER_3OPTIONS_STARTER = "OFFER_3OPTIONS_STARTER";
        /// <summary>
        /// Three offers in the 3options family: starter, popular and best.
        /// </summary>
        public const string OFFER_3OPTIONS_POPULAR = "OFFER_3OPTIONS_POPULAR";
        public const string OFFER_3OPTIONS_BEST = "OFFER_3OPTIONS_BEST";

        //OFFERS IN APP
        //OFFERS BALLANCE
        public const string OFFER_BALLANCE_1 = "OFFER_BALLANCE_1";
        /// <summary>
        /// Two balance offers; the spelling BALLANCE is part of the id value and must be matched
        /// exactly.
        /// </summary>
        public const string OFFER_BALLANCE_2 = "OFFER_BALLANCE_2";

        //OFFERS SPECIAL
        public const string OFFER_SPECIAL_1 = "OFFER_SPECIAL_1";
        /// <summary>
        /// Special offers 1 to 8.
        /// </summary>
        public const string OFFER_SPECIAL_2 = "OFFER_SPECIAL_2";
        public const string OFFER_SPECIAL_3 = "OFFER_SPECIAL_3";
        public const string OFFER_SPECIAL_4 = "OFFER_SPECIAL_4";
        public const string OFFER_SPECIAL_5 = "OFFER_SPECIAL_5";
        public const string OFFER_SPECIAL_6 = "OFFER_SPECIAL_6";
        public const string OFFER_SPECIAL_7 = "OFFER_SPECIAL_7";
        public const string OFFER_SPECIAL_8 = "OFFER_SPECIAL_8";

        //OFFERS BIG 
        public const string OFFER_SPECIAL_BIG_1 = "OFFER_SPECIAL_BIG_1";
        /// <summary>
        /// Big special offers, also 1 to 8.
        /// </summary>
        public const string OFFER_SPECIAL_BIG_2 = "OFFER_SPECIAL_BIG_2";
        public const string OFFER_SPECIAL_BIG_3 = "OFFER_SPECIAL_BIG_3";
        public const string OFFER_SPECIAL_BIG_4 = "OFFER_SPECIAL_BIG_4";
        public const string OFFER_SPECIAL_BIG_5 = "OFFER_SPECIAL_BIG_5";
        public const string OFFER_SPECIAL_BIG_6 = "OFFER_SPECIAL_BIG_6";
        public const string OFFER_SPECIAL_BIG_7 = "OFFER_SPECIAL_BIG_7";
        public const string OFFER_SPECIAL_BIG_8 = "OFFER_SPECIAL_BIG_8";

        //OFFERS DEAL OF FUN V2
        public const string OFFER_DEAL_OF_FUN_1 = "OFFER_DEAL_OF_FUN_1";
        /// <summary>
        /// Deal of fun offers 1 to 8 put an underscore before the number, unlike the separate
        /// OFFER_SPECIAL_DEAL1 to 7 family, so ids from the two sets never equal each other.
        /// </summary>
        public const string OFFER_DEAL_OF_FUN_2 = "OFFER_DEAL_OF_FUN_2";
        public const string OFFER_DEAL_OF_FUN_3 = "OFFER_DEAL_OF_FUN_3";
        public const string OFFER_DEAL_OF_FUN_4 = "OFFER_DEAL_OF_FUN_4";
        public const string OFFER_DEAL_OF_FUN_5 = "OFFER_DEAL_OF_FUN_5";
        public const string OFFER_DEAL_OF_FUN_6 = "OFFER_DEAL_OF_FUN_6";
        public const string OFFER_DEAL_OF_FUN_7 = "OFFER_DEAL_OF_FUN_7";
        public const string OFFER_DEAL_OF_FUN_8 = "OFFER_DEAL_OF_FUN_8";

        //OFFERS DEAL OF FUN
        public const string OFFER_SPECIAL_DEAL1 = "OFFER_SPECIAL_DEAL1";
        public const string OFFER_SPECIAL_DEAL2 = "OFFER_SPECIAL_DEAL2";
        public const string OFFER_SPECIAL_DEAL3 = "OFFER_SPECIAL_DEAL3";
        public const string OFFER_SPECIAL_DEAL4 = "OFFER_SPECIAL_DEAL4";
        public const string OFFER_SPECIAL_DEAL5 = "OFFER_SPECIAL_DEAL5";
        public const string OFFER_SPECIAL_DEAL6 = "OFFER_SPECIAL_DEAL6";
        public const string OFFER_SPECIAL_DEAL7 = "OFFER_SPECIAL_DEAL7";

        //OFFERS PIGGY BANK BREAK
        public const string PIGGY_BANK_BREAK1 = "PIGGY_BANK_BREAK1";
        /// <summary>
        /// Four piggy bank break products, followed by LUCKY_WHEEL_RESPIN_1 as the single in-game
        /// offer.
        /// </summary>
        public const string PIGGY_BANK_BREAK2 = "PIGGY_BANK_BREAK2";
        public const string PIGGY_BANK_BREAK3 = "PIGGY_BANK_BREAK3";
        public const string PIGGY_BANK_BREAK4 = "PIGGY_BANK_BREAK4";

        //IN GAME OFFERS
        public const string LUCKY_WHEEL_RESPIN_1 = "LUCKY_WHEEL_RESPIN_1";
    }
}
