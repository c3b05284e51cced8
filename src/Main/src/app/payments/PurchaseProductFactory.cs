/*
 * Builds an in-memory catalog of purchasable products for Unity IAP and lets callers look one up
 * by its internal key. Two constant classes hold string keys, one for product categories and one
 * for products. The factory's constructor fills a public list with one value object per product,
 * each carrying its internal key, product type, base price and the store-specific ids for Google
 * Play and the Apple App Store. GetPurchaseProductById then does a linear search of that list, and
 * each value object keeps a slot for the store's Product, which the constructor never fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;

namespace Assets.Main.src.app.payments
{

    /// <summary>
    /// String constants for product categories, each value spelled the same as its constant name;
    /// nothing in this file reads them, so no product here is tied to a category.
    /// </summary>
    public class ProductCategoryIds
    {
        public const string CATEGORY_RESPIN = "CATEGORY_RESPIN";
        public const string CATEGORY_SHOP = "CATEGORY_SHOP";
        public const string CATEGORY_OFFER_3_OPTION = "CATEGORY_OFFER_3_OPTION";
        public const string CATEGORY_OFFER_BALLANCE = "CATEGORY_OFFER_BALLANCE";

        public const string CATEGORY_OFFER_SPECIAL = "CATEGORY_OFFER_SPECIAL";
        public const string CATEGORY_OFFER_SPECIAL_BIG = "CATEGORY_OFFER_SPECIAL_BIG";

        public const string CATEGORY_OFFER_DEAL_OF_FUN = "CATEGORY_OFFER_DEAL_OF_FUN";

        public const string CATEGORY_OFFER_BEST_DEAL = "CATEGORY_OFFER_BEST_DEAL";


        public const string CATEGORY_PIGGY = "CATEGORY_PIGGY";
    }

    /// <summary>
    /// Internal product keys that become PurchaseProductVo.ProductId. The upper-case keys differ
    /// from the store ids they are paired with in Init (SHOP_ITEM_1 is paired with "shop_item_1").
    /// The lower-case keys are identical to their store ids. A lookup by ProductId only succeeds
    /// with the exact internal key.
    /// </summary>
    public class PurchaseProductIds
    {
        public const string SHOP_ITEM_1 = "SHOP_ITEM_1";
        public const string SHOP_ITEM_2 = "SHOP_ITEM_2";
        public const string SHOP_ITEM_3 = "SHOP_ITEM_3";
        public const string SHOP_ITEM_4 = "SHOP_ITEM_4";
        public const string SHOP_ITEM_5 = "SHOP_ITEM_5";

        public const string OFFER_3OPTIONS_STARTER = "OFFER_3OPTIONS_STARTER";
        public const string OFFER_3OPTIONS_POPULAR = "OFFER_3OPTIONS_POPULAR";
        public const string OFFER_3OPTIONS_BEST = "OFFER_3OPTIONS_BEST";
        public const string OFFER_BALLANCE_1 = "OFFER_BALLANCE_1";
        public const string OFFER_BALLANCE_2 = "OFFER_BALLANCE_2";

        /// <summary>
        /// From here on, the values are lower case and match the store ids passed in Init character
        /// for character. A store id such as "golden_wheel1" therefore also works as a lookup key,
        /// while "shop_item_1" does not.
        /// </summary>
        public const string GOLDEN_WHEEL_1 = "golden_wheel1";
        public const string GOLDEN_WHEEL_2 = "golden_wheel2";
        public const string GOLDEN_WHEEL_3 = "golden_wheel3";
        public const string GOLDEN_WHEEL_4 = "golden_wheel4";
        public const string GOLDEN_WHEEL_5 = "golden_wheel5";
        public const string GOLDEN_WHEEL_6 = "golden_wheel6";
        public const string GOLDEN_WHEEL_7 = "golden_wheel7";
        public const string GOLDEN_WHEEL_8 = "golden_wheel8";

        public const string SPECIAL_OFFER_1 = "special_offer1";
        public const string SPECIAL_OFFER_2 = "special_offer2";
        public const string SPECIAL_OFFER_3 = "special_offer3";
        public const string SPECIAL_OFFER_4 = "special_offer4";
        public const string SPECIAL_OFFER_5 = "special_offer5";
        public const string SPECIAL_OFFER_6 = "special_offer6";
        public const string SPECIAL_OFFER_7 = "special_offer7";
        public const string SPECIAL_OFFER_8 = "special_offer8";

        public const string BREAK_PIGGY_1 = "break_piggy1";
        public const string BREAK_PIGGY_2 = "break_piggy2";
        public const string BREAK_PIGGY_3 = "break_piggy3";
        public const string BREAK_PIGGY_4 = "break_piggy4";

        public const string RESPIN_WHEEL = "respin_wheel";

        /// <summary>
        /// The deal keys return to upper case, so their store ids ("offer_special_deal1" and so on)
        /// differ from the ProductId, as with SHOP_ITEM_1.
        /// </summary>
        public const string OFFER_SPECIAL_DEAL1 = "OFFER_SPECIAL_DEAL1";
        public const string OFFER_SPECIAL_DEAL2 = "OFFER_SPECIAL_DEAL2";
        public const string OFFER_SPECIAL_DEAL3 = "OFFER_SPECIAL_DEAL3";
        public const string OFFER_SPECIAL_DEAL4 = "OFFER_SPECIAL_DEAL4";
        public const string OFFER_SPECIAL_DEAL5 = "OFFER_SPECIAL_DEAL5";
        public const string OFFER_SPECIAL_DEAL6 = "OFFER_SPECIAL_DEAL6";
        public const string OFFER_SPECIAL_DEAL7 = "OFFER_SPECIAL_DEAL7";
    }


    /// <summary>
    /// Holds the full product catalog. Each instance builds its own independent list in the
    /// constructor, so two factories never share entries.
    /// </summary>
    [System.Serializable]
    public class PurchaseProductFactory
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so the list already exists,
        /// empty, when Init appends to it. It is public and mutable, so outside code can add,
        /// remove or reorder entries after construction.
        /// </summary>
        public List<PurchaseProductVo> ProductList = new List<PurchaseProductVo>();

        /// <summary>
        /// Construction is the only call to Init in this file, so a new factory always starts with
        /// the 38 entries listed there, in that order.
        /// </summary>
        public PurchaseProductFactory()
        {
            Init();
        }

        /// <summary>
        /// Appends 38 entries, in order: 5 shop items, 3 three-option offers, 2 balance offers, 8
        /// golden wheels, 8 special offers, 4 piggy breaks, 1 respin and 7 special deals. Every
        /// entry is Consumable, and every entry maps the same store id to both GooglePlay.Name and
        /// AppleAppStore.Name. The method only appends and never clears the list, so a second call
        /// would add duplicate keys, and lookups would keep returning the first copy.
        /// </summary>
        private void Init()
        {
            // Each entry follows one pattern: internal key, product type, price and an IDs
            // collection. The price is a float literal passed to a double parameter, so it is
            // widened rather than parsed as a decimal: 0.99f arrives as 0.9900000095367431640625,
            // not exactly 0.99. In the IDs initializer, each pair is the store-side product id
            // followed by the name of the store it applies to.
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.SHOP_ITEM_1,
                ProductType.Consumable,
                0.99f,
                new IDs
                {
                    {"shop_item_1", GooglePlay.Name},
                    {"shop_item_1", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.SHOP_ITEM_2,
                ProductType.Consumable,
                4.99f,
                new IDs
                {
                    {"shop_item_2", GooglePlay.Name},
                    {"shop_item_2", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.SHOP_ITEM_3,
                ProductType.Consumable,
                19.99f,
                new IDs
                {
                    {"shop_item_3", GooglePlay.Name},
                    {"shop_item_3", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.SHOP_ITEM_4,
                ProductType.Consumable,
                49.99f,
                new IDs
                {
                    {"shop_item_4", GooglePlay.Name},
                    {"shop_item_4", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.SHOP_ITEM_5,
                ProductType.Consumable,
                99.99f,
                new IDs
                {
                    {"shop_item_5", GooglePlay.Name},
                    {"shop_item_5", AppleAppStore.Name}
                }));
            // The three-option offers rise in price from 2.99 to 14.99 to 29.99, in the same order
            // as their keys: starter, popular, best.
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.OFFER_3OPTIONS_STARTER,
                ProductType.Consumable,
                2.99f,
                new IDs
                {
                    {"offer_3options_starter", GooglePlay.Name},
                    {"offer_3options_starter", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.OFFER_3OPTIONS_POPULAR,
                ProductType.Consumable,
                14.99f,
                new IDs
                {
                    {"offer_3options_popular", GooglePlay.Name},
                    {"offer_3options_popular", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.OFFER_3OPTIONS_BEST,
                ProductType.Consumable,
                29.99f,
                new IDs
                {
                    {"offer_3options_best", GooglePlay.Name},
                    {"offer_3options_best", AppleAppStore.Name}
                }));
            // The two balance offers cost 2.99 and 14.99. Their keys and store ids keep the
            // double-L spelling used by the constant names.
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.OFFER_BALLANCE_1,
                ProductType.Consumable,
                2.99f,
                new IDs
                {
                    {"offer_ballance1", GooglePlay.Name},
                    {"offer_ballance1", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.OFFER_BALLANCE_2,
                ProductType.Consumable,
                14.99f,
                new IDs
                {
                    {"offer_ballance2", GooglePlay.Name},
                    {"offer_ballance2", AppleAppStore.Name}
                }));


            // The eight golden wheel entries rise in price with their number, from 2.99 for wheel
            // 1 to 39.99 for wheel 8. The internal key and both store ids are the same string.
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.GOLDEN_WHEEL_1,
                ProductType.Consumable,
                2.99f,
                new IDs
                {
                    {"golden_wheel1", GooglePlay.Name},
                    {"golden_wheel1", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.GOLDEN_WHEEL_2,
                ProductType.Consumable,
                4.99f,
                new IDs
                {
                    {"golden_wheel2", GooglePlay.Name},
                    {"golden_wheel2", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.GOLDEN_WHEEL_3,
                ProductType.Consumable,
                7.99f,
                new IDs
                {
                    {"golden_wheel3", GooglePlay.Name},
                    {"golden_wheel3", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.GOLDEN_WHEEL_4,
                ProductType.Consumable,
                11.99f,
                new IDs
                {
                    {"golden_wheel4", GooglePlay.Name},
                    {"golden_wheel4", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.GOLDEN_WHEEL_5,
                ProductType.Consumable,
                14.99f,
                new IDs
                {
                    {"golden_wheel5", GooglePlay.Name},
                    {"golden_wheel5", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.GOLDEN_WHEEL_6,
                ProductType.Consumable,
                19.99f,
                new IDs
                {
                    {"golden_wheel6", GooglePlay.Name},
                    {"golden_wheel6", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.GOLDEN_WHEEL_7,
                ProductType.Consumable,
                29.99f,
                new IDs
                {
                    {"golden_wheel7", GooglePlay.Name},
                    {"golden_wheel7", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.GOLDEN_WHEEL_8,
                ProductType.Consumable,
                39.99f,
                new IDs
                {
                    {"golden_wheel8", GooglePlay.Name},
                    {"golden_wheel8", AppleAppStore.Name}
                }));

            // The eight special offers also rise with their number, from 0.99 to 29.99. Their
            // prices repeat several golden wheel prices, so a price alone does not identify a
            // product.
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.SPECIAL_OFFER_1,
                ProductType.Consumable,
                0.99f,
                new IDs
                {
                    {"special_offer1", GooglePlay.Name},
                    {"special_offer1", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.SPECIAL_OFFER_2,
                ProductType.Consumable,
                2.99f,
                new IDs
                {
                    {"special_offer2", GooglePlay.Name},
                    {"special_offer2", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.SPECIAL_OFFER_3,
                ProductType.Consumable,
                4.99f,
                new IDs
                {
                    {"special_offer3", GooglePlay.Name},
                    {"special_offer3", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.SPECIAL_OFFER_4,
                ProductType.Consumable,
                7.99f,
                new IDs
                {
                    {"special_offer4", GooglePlay.Name},
                    {"special_offer4", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.SPECIAL_OFFER_5,
                ProductType.Consumable,
                11.99f,
                new IDs
                {
                    {"special_offer5", GooglePlay.Name},
                    {"special_offer5", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.SPECIAL_OFFER_6,
                ProductType.Consumable,
                14.99f,
                new IDs
                {
                    {"special_offer6", GooglePlay.Name},
                    {"special_offer6", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.SPECIAL_OFFER_7,
                ProductType.Consumable,
                19.99f,
                new IDs
                {
                    {"special_offer7", GooglePlay.Name},
                    {"special_offer7", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.SPECIAL_OFFER_8,
                ProductType.Consumable,
                29.99f,
                new IDs
                {
                    {"special_offer8", GooglePlay.Name},
                    {"special_offer8", AppleAppStore.Name}
                }));


            // The piggy-break entries cost 2.99, 5.99, 11.99 and 23.99 for numbers 1 to 4.
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.BREAK_PIGGY_1,
                ProductType.Consumable,
                2.99f,
                new IDs
                {
                    {"break_piggy1", GooglePlay.Name},
                    {"break_piggy1", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.BREAK_PIGGY_2,
                ProductType.Consumable,
                5.99f,
                new IDs
                {
                    {"break_piggy2", GooglePlay.Name},
                    {"break_piggy2", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.BREAK_PIGGY_3,
                ProductType.Consumable,
                11.99f,
                new IDs
                {
                    {"break_piggy3", GooglePlay.Name},
                    {"break_piggy3", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.BREAK_PIGGY_4,
                ProductType.Consumable,
                23.99f,
                new IDs
                {
                    {"break_piggy4", GooglePlay.Name},
                    {"break_piggy4", AppleAppStore.Name}
                }));

            // The one respin product costs 0.99, the same as SHOP_ITEM_1 and SPECIAL_OFFER_1.
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.RESPIN_WHEEL,
                ProductType.Consumable,
                0.99f,
                new IDs
                {
                    {"respin_wheel", GooglePlay.Name},
                    {"respin_wheel", AppleAppStore.Name}
                }));

            // The seven special deals climb from 4.99 to 99.99. DEAL6 and DEAL7 match the prices
            // of SHOP_ITEM_4 and SHOP_ITEM_5.
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.OFFER_SPECIAL_DEAL1,
                ProductType.Consumable,
                4.99f,
                new IDs
                {
                    {"offer_special_deal1", GooglePlay.Name},
                    {"offer_special_deal1", AppleAppStore.Name}
                }));

            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.OFFER_SPECIAL_DEAL2,
                ProductType.Consumable,
                9.99f,
                new IDs
                {
                    {"offer_special_deal2", GooglePlay.Name},
                    {"offer_special_deal2", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.OFFER_SPECIAL_DEAL3,
                ProductType.Consumable,
                14.99f,
                new IDs
                {
                    {"offer_special_deal3", GooglePlay.Name},
                    {"offer_special_deal3", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.OFFER_SPECIAL_DEAL4,
                ProductType.Consumable,
                19.99f,
                new IDs
                {
                    {"offer_special_deal4", GooglePlay.Name},
                    {"offer_special_deal4", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.OFFER_SPECIAL_DEAL5,
                ProductType.Consumable,
                24.99f,
                new IDs
                {
                    {"offer_special_deal5", GooglePlay.Name},
                    {"offer_special_deal5", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.OFFER_SPECIAL_DEAL6,
                ProductType.Consumable,
                49.99f,
                new IDs
                {
                    {"offer_special_deal6", GooglePlay.Name},
                    {"offer_special_deal6", AppleAppStore.Name}
                }));
            ProductList.Add(new PurchaseProductVo(
                PurchaseProductIds.OFFER_SPECIAL_DEAL7,
                ProductType.Consumable,
                99.99f,
                new IDs
                {
                    {"offer_special_deal7", GooglePlay.Name},
                    {"offer_special_deal7", AppleAppStore.Name}
                }));
        }

        /// <summary>
        /// Scans the list front to back and compares with string ==, which is ordinal and
        /// case-sensitive. It returns the first entry whose ProductId matches, or null when none
        /// does, including for a null productId. For example, "SHOP_ITEM_1" finds the 0.99 shop
        /// item, but "shop_item_1" returns null, because that string appears only as a store id.
        /// The cost is linear in the list length, so callers should not assume a constant-time
        /// lookup.
        /// </summary>
        public PurchaseProductVo GetPurchaseProductById(string productId)
            => ProductList.FirstOrDefault(x => x.ProductId == productId);
    }


    /// <summary>
    /// Describes one product: the catalog data set by the constructor, plus the store Product,
    /// which starts empty.
    /// </summary>
    [System.Serializable]
    public class PurchaseProductVo
    {
        /// <summary>
        /// The internal key compared by GetPurchaseProductById. It is not necessarily the id either
        /// store knows the product by.
        /// </summary>
        public string ProductId;
        /// <summary>
        /// Set to Consumable for every entry Init creates.
        /// </summary>
        public ProductType ProductType;
        /// <summary>
        /// Holds the widened float price from Init, such as 4.99f stored as about 4.9899997711. The
        /// field has no currency field beside it in this class.
        /// </summary>
        public double BasePriceDynamic;
        /// <summary>
        /// Maps each store name to the store-side id. In Init, the same string is used for both
        /// Google Play and the Apple App Store.
        /// </summary>
        public IDs StoreIds;
        /// <summary>
        /// The constructor never assigns this, so it stays null until some other code stores the
        /// store's Product here. Readers must handle null before then.
        /// </summary>
        public Product StoreProduct;

        /// <summary>
        /// Copies the four arguments into the fields without validation. A null productId or
        /// storeIds is stored as given, and StoreProduct is left at its default.
        /// </summary>
        public PurchaseProductVo(string productId, ProductType productType, double basePriceDynamic, IDs storeIds)
        {
            this.ProductId = productId;
            this.ProductType = productType;
            this.BasePriceDynamic = basePriceDynamic;
            this.StoreIds = storeIds;
        }


    }

}
