// Stand-in for Unity IAP (UnityEngine.Purchasing; no store is available here): initialises with the products the code adds, priced from its own euro price list; a purchase is declined unless a test's own call sets StandInStore.PayNextPurchaseForTest.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIns;

namespace UnityEngine.Purchasing
{
    // Test hook of the stand-in store (not part of Unity IAP). Only a test's own code sets it; nothing
    // else does. When true, the next InitiatePurchase is paid (ProcessPurchase with a receipt) and the
    // flag clears; otherwise every purchase answers OnPurchaseFailed(PaymentDeclined).
    public static class StandInStore
    {
        public static bool PayNextPurchaseForTest;
    }

    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum InitializationFailureReason
    {
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    // Store-specific ids: store name -> product id in that store.
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores)
                byStore[store] = id;
        }

        internal string ForStore(string store)
        {
            string id;
            return byStore.TryGetValue(store, out id) ? id : null;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return byStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }

        internal ProductDefinition(string id, string storeSpecificId)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }
    }

    // Prices come from the stand-in store's own price list (its developer console), in euros; a product
    // missing from it reports no price ("—", 0) and no currency code.
    public class ProductMetadata
    {
        static readonly Dictionary<string, decimal> s_EuroPrices = new Dictionary<string, decimal>
        {
            { "shop_item_1", 0.99m }, { "shop_item_2", 4.99m }, { "shop_item_3", 19.99m }, { "shop_item_4", 49.99m }, { "shop_item_5", 99.99m },
            { "offer_3options_starter", 2.99m }, { "offer_3options_popular", 14.99m }, { "offer_3options_best", 29.99m },
            { "offer_ballance1", 2.99m }, { "offer_ballance2", 14.99m },
            { "golden_wheel1", 2.99m }, { "golden_wheel2", 4.99m }, { "golden_wheel3", 7.99m }, { "golden_wheel4", 11.99m },
            { "golden_wheel5", 14.99m }, { "golden_wheel6", 19.99m }, { "golden_wheel7", 29.99m }, { "golden_wheel8", 39.99m },
            { "special_offer1", 0.99m }, { "special_offer2", 2.99m }, { "special_offer3", 4.99m }, { "special_offer4", 7.99m },
            { "special_offer5", 11.99m }, { "special_offer6", 14.99m }, { "special_offer7", 19.99m }, { "special_offer8", 29.99m },
            { "break_piggy1", 2.99m }, { "break_piggy2", 5.99m }, { "break_piggy3", 11.99m }, { "break_piggy4", 23.99m },
            { "respin_wheel", 0.99m },
            { "offer_special_deal1", 4.99m }, { "offer_special_deal2", 9.99m }, { "offer_special_deal3", 14.99m }, { "offer_special_deal4", 19.99m },
            { "offer_special_deal5", 24.99m }, { "offer_special_deal6", 49.99m }, { "offer_special_deal7", 99.99m },
        };

        public string localizedPriceString { get; private set; } = "—";
        public decimal localizedPrice { get; private set; }
        public string isoCurrencyCode { get; private set; } = string.Empty;

        internal ProductMetadata(string storeSpecificId)
        {
            decimal price;
            if (!s_EuroPrices.TryGetValue(storeSpecificId, out price)) return;
            localizedPrice = price;
            localizedPriceString = "€" + price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            isoCurrencyCode = "EUR";
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        // Every product the code adds is on sale in the stand-in store.
        public bool availableToPurchase => true;
        public string receipt { get; private set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata(definition.storeSpecificId);
        }

        internal void SetPaid(string transactionId)
        {
            // The Payload is left empty, whereas Unity IAP carries the store's own receipt data
            // there.
            receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"" + transactionId + "\",\"Payload\":\"\"}";
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] products)
        {
            all = products;
        }

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id) ?? all.FirstOrDefault(p => p.definition.storeSpecificId == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        /// <summary>
        /// The module is ignored and each call returns a new, empty builder; in Unity IAP the
        /// module supplies the store that the builder configures.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        // The stand-in plays the Google Play store.
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The ProductType is ignored, so consumable or not makes no difference here, unlike in
            // Unity IAP; a product with no Google Play id keeps its own id.
            var storeId = storeIDs?.ForStore(GooglePlay.Name) ?? id;
            products.Add(new ProductDefinition(id, storeId));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new StandInController(listener, builder.products.Select(d => new Product(d)).ToArray());
            Debug.Log("[IAP stand-in] Initialize with " + controller.products.all.Length + " products");
            // Initialization always succeeds with every added product and never calls
            // OnInitializeFailed, whereas Unity IAP can fail or leave out products the store does
            // not know.
            SdkCallbacks.Post(() => listener.OnInitialized(controller, new StandInExtensions()));
        }
    }

    class StandInController : IStoreController
    {
        readonly IStoreListener listener;

        public ProductCollection products { get; private set; }

        internal StandInController(IStoreListener listener, Product[] products)
        {
            this.listener = listener;
            this.products = new ProductCollection(products);
        }

        public void InitiatePurchase(Product product)
        {
            var pay = StandInStore.PayNextPurchaseForTest;
            StandInStore.PayNextPurchaseForTest = false;
            Debug.Log("[IAP stand-in] InitiatePurchase " + product.definition.id + (pay ? ": paid (test hook)" : ": declined (no payment)"));
            SdkCallbacks.Post(() =>
            {
                if (pay)
                {
                    product.SetPaid(Guid.NewGuid().ToString());
                    // The result that ProcessPurchase returns is ignored; in Unity IAP, a Pending
                    // result keeps the transaction open until ConfirmPendingPurchase.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            });
        }
    }

    class StandInExtensions : IExtensionProvider, IAppleExtensions
    {
        public T GetExtension<T>()
        {
            return this is T extension ? extension : default(T);
        }

        // Nothing was bought that a restore could return.
        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("[IAP stand-in] RestoreTransactions");
            SdkCallbacks.Post(() => callback(true));
        }
    }
}
