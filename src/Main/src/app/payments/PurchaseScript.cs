#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.External_Assets.Utils.extensions;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

#endregion

namespace Assets.Main.src.app.payments
{
    /// <summary>
    /// Unity IAP listener for coin purchases. Only one purchase is tracked at a time:
    /// LastGameProduct and LastCallback belong to the most recent BuyProductById call.
    /// </summary>
    public class PurchaseScript : MonoBehaviour, IStoreListener, IInspectable
    {
        public static PurchaseScript Instance;
        /// <summary>
        /// The controller and extension provider are static, so they outlive this component, and a
        /// later instance skips re-initialising the store.
        /// </summary>
        static IStoreController _storeController;
        static IExtensionProvider _storeExtensionProvider;
        public PurchaseProductFactory ProductFactory;
        /// <summary>
        /// Stays "EUR" until the store reports a currency. While it is "EUR", base prices are
        /// copied from the store without conversion.
        /// </summary>
        private string _myCurrencyIsoCode = "EUR";
        private GameProductVo LastGameProduct;
        private Action<string, bool> LastCallback;

        void Awake()
        {
            // Last Awake wins. If a second instance wakes, Instance points to it.
            Instance = this;
        }

        // Use this for initialization
        void Start()
        {
            if (ProductFactory == null)
            {
                ProductFactory = new PurchaseProductFactory();
            }

            // Initialisation runs only when no earlier instance has set the static controller.
            if (_storeController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }
        }

        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return _storeController != null && _storeExtensionProvider != null;
        }

        /// <summary>
        /// Registers every factory product with the store. The result arrives asynchronously in
        /// OnInitialized or OnInitializeFailed.
        /// </summary>
        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Add a product to sell / restore by way of its identifier, associating the general identifier
            // with its store-specific identifiers.
            foreach (var item in ProductFactory.ProductList)
            {
                builder.AddProduct(item.ProductId, item.ProductType, item.StoreIds);
            }

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            _storeController = controller;
            _storeExtensionProvider = extensions;

            // Links each factory product to its store product. WithID yields null for ids the
            // store does not know, and the price refresh skips those.
            foreach (var item in ProductFactory.ProductList)
            {
                item.StoreProduct = _storeController.products.WithID(item.ProductId);
            }

            if (_storeController.products.all.Any())
            {
                // The first store product's currency stands for the whole catalogue, so all
                // products are assumed to share one currency.
                _myCurrencyIsoCode = _storeController.products.all[0].metadata.isoCurrencyCode;
                RefreshProductBasePrice();
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            AnalyticsWrapper.TrackException(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: " + error);
        }

        /// <summary>
        /// Remembers the product and callback before starting the purchase. ProcessPurchase and
        /// OnPurchaseFailed read them back when the store answers.
        /// </summary>
        public void BuyProductById(string gameProductId, Action<string, bool> callback = null)
        {
            LastGameProduct = ProfileHelper.GetGameProductById(gameProductId);
            LastCallback = callback;
            // An unknown game product id stops here, before the store is touched. LastCallback is
            // already replaced and is never invoked.
            if (LastGameProduct.IsNullOrDestroyed())
            {
                //udalost je nedefinovany v kode
                AnalyticsWrapper.TrackException(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: Produkt kotry chces kupit nie je spravne definovany v AllDefinitions.GetAllGameProducts(). gameProductId: " + gameProductId);
                return;
            }


            if (IsInitialized())
            {
                var product = _storeController.products.WithID(LastGameProduct.PurchaseProductId);

                if (product != null && product.availableToPurchase)
                {
                    _storeController.InitiatePurchase(product);
                }
                else
                {
                    AnalyticsWrapper.TrackException(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: Produkt nie je difinovany v PurchaseProductFactory alebo v developer console alebo nie je available for purchase. gameProductId: " + gameProductId);
                    return;
                }
            }
            else
            {
                AnalyticsWrapper.TrackException(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: Not initialized. gameProductId: " + gameProductId);
                return;
            }
        }

        public void RestorePurchases()
        {
            if (!IsInitialized())
            {
                AnalyticsWrapper.TrackException(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: RestorePurchases FAIL. Not initialized. ");
                return;
            }

            // Restore is only attempted on iOS and macOS players. Other platforms log an exception
            // instead.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                var apple = _storeExtensionProvider.GetExtension<IAppleExtensions>();
                // The restore result is ignored. Restored purchases reach this class through
                // ProcessPurchase.
                apple.RestoreTransactions(result => { });
            }
            else
            {
                AnalyticsWrapper.TrackException(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: RestorePurchases FAIL." + "Not supported on this platform." + "Current = " + Application.platform);
            }
        }

        /// <summary>
        /// This will be called when a purchase completes.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // A purchase counts as valid unless the validator throws an IAPSecurityException.
            var validPurchase = true;
            // Stays empty for non-Google receipts and is passed through to ProcessValidPurchase
            // either way.
            var googlePlayReceipt = string.Empty;

            // Test edge cases which might occur from a buggy or malicious client.
            var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
            try
            {
                // Prepare the validator with the secrets we prepared in the Editor
                // obfuscation window.

                var receipts = validator.Validate(args.purchasedProduct.receipt);

                // If the validator doesn't throw an exception, the receipt is valid.
                // Proceed to test if the purchase was for one our own products...

                // For informational purposes, we list the receipt(s)

                foreach (var receipt in receipts)
                {
                    var google = receipt as GooglePlayReceipt;
                    if (google != null)
                    {
                        googlePlayReceipt = google.purchaseToken;
                    }

                    var apple = receipt as AppleInAppPurchaseReceipt;
                    if (apple != null)
                    {
                    }
                }
            }
            catch (IAPSecurityException reason)
            {
                AnalyticsWrapper.TrackException(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:" + reason);
                // This uses LastGameProduct, not args.purchasedProduct. A purchase that arrives
                // without a BuyProductById call in this session, such as a restore, reports
                // whatever product was bought last.
                AnalyticsWrapper.TrackPurchaseFailed(LastGameProduct.PurchaseProductId, LastGameProduct.GameProductId, "Invalid receipt");

                validPurchase = false;
            }

            if (validPurchase)
            {
                // Coins are granted from LastGameProduct and LastCallback, not from the product
                // named in args.
                ProfileHelper.ProcessValidPurchase(LastGameProduct, LastCallback, googlePlayReceipt);
            }

            // Never revert. ProcessPurchase v tomto pripade nikdy nevracia PurchaseProcessingResult.Pending;
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Failure is reported for the last requested product, and its callback is given null.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            AnalyticsWrapper.TrackPurchaseFailed(LastGameProduct.PurchaseProductId, LastGameProduct.GameProductId, failureReason.ToString());

            // v callbacku vrat null.
            ProfileHelper.ProcessFailedPurchase(LastGameProduct, LastCallback, null);
        }

        // REFRESH IAP variables
        /// <summary>
        /// Refresh Product base price
        /// </summary>
        public void RefreshProductBasePrice()
        {
            // Prices already in euros are copied without any network call.
            if (_myCurrencyIsoCode == "EUR")
            {
                UpdateProductBasePriceSameCurrency();
                return;
            }

            //volanie google currency converter api
            var requestConvertCurrency = string.Format("https://finance.google.com/finance/converter?a={0}&from={1}&to={2}", 1, _myCurrencyIsoCode, "EUR");

            // Asks the currency converter page for the value of 1 unit of the local currency in
            // EUR. The rate is then scraped from the returned HTML.
            var www = new WWW(requestConvertCurrency);
            StartCoroutine(RefreshProductBaseRequest(www));
        }

        IEnumerator RefreshProductBaseRequest(WWW www)
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                try
                {
                    // Takes the first bold span ending in " EUR". Missing HTML or a parse failure
                    // goes to the catch block, and product prices stay unchanged.
                    var result = Regex.Matches(www.text, "<span class=\"?bld\"?>([^<]+) EUR</span>")[0].Groups[1].Value;
                    // float.Parse uses the device culture, so the decimal separator in the page
                    // has to match the device locale.
                    var usdAmount = float.Parse(result);
                    UpdateProductBasePrice(usdAmount);
                }
                catch (Exception) //ked nastane html chyba, nezmenime cenu produktov
                {
                    AnalyticsWrapper.TrackException(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: " + www.text);
                }
            }
            else
            {
                //vypis chybu
                AnalyticsWrapper.TrackException(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: " + www.error);
            }
        }

        /// <summary>
        /// Kvoli google sheet nastavime BASE Price raz(base price je uvedena v googlesheet-e v EUR). Na zaklade base price sa nastavy STD Price. 
        /// </summary>
        private void UpdateProductBasePrice(float kurz)
        {
            foreach (var item in ProductFactory.ProductList)
            {
                if (item.StoreProduct != null)
                {
                    var priceDouble = (double)item.StoreProduct.metadata.localizedPrice;
                    item.BasePriceDynamic = priceDouble * kurz;
                }
            }
        }

        /// <summary>
        /// Kvoli google sheet nastavime BASE Price raz(base price je uvedena v googlesheet-e v EUR). Na zaklade base price sa nastavy STD Price. 
        /// </summary>
        private void UpdateProductBasePriceSameCurrency()
        {
            foreach (var item in ProductFactory.ProductList)
            {
                if (item.StoreProduct != null)
                {
                    var priceDouble = (double)item.StoreProduct.metadata.localizedPrice;
                    item.BasePriceDynamic = priceDouble;
                }
            }
        }
    }
}
