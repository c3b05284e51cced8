/*
 * Runs a shop popup that offers five currency packs. Awake wires the buttons, builds the item
 * list, preselects the fourth pack and subscribes to the purchase-success signal. Init fills each
 * item from the current shop product list by position, logs a "show" conversion and refreshes the
 * remove-ads info. Clicking a pack only changes the selection; the Buy button then purchases
 * whichever item is selected and logs "click", and "buy" is logged from the purchase callback on
 * success. FadeIn slides the panel in, then either opens a daily-bonus tutorial or starts the item
 * animations.
 */
using UnityEngine.UI;
using UnityEngine;
using Assets.Main.src.app.model;
using Assets.Main.src.app.components;
using Assets.Main.src.app.definitions;
using Assets.Main.src.app.model.user;
using DG.Tweening;
using System.Collections.Generic;
using Assets.Main.src.app.specialOffer;

namespace Assets.Main.src.app.screens.shop
{
    public class ShopPopupView : ScreenView
    {

        public GameObject Panel;
        public Button CloseButton;

        public ShopItemScript CurrencyPack1ShopItem;
        public ShopItemScript CurrencyPack2ShopItem;
        public ShopItemScript CurrencyPack3ShopItem;
        public ShopItemScript CurrencyPack4ShopItem;
        public ShopItemScript CurrencyPack5ShopItem;

        public Button BuyButton;
        /// <summary>
        /// Set only through SelectItem, and Awake already selects the fourth pack, so OnBuySelected
        /// has a product to buy from the start.
        /// </summary>
        ShopItemScript m_lastSelectedItem;

        public Text LevelText;

        public GameObject RemoveAdsInfo;

        /// <summary>
        /// The order here matters: Init gives item i the product at index i of the shop product
        /// list.
        /// </summary>
        List<ShopItemScript>  ShopItemList;

        public DailyShopBonusScript DailyShopBonusButton;

        public ShopPopupTableTitleScrip TableTitle;

        /// <summary>
        /// Static handle that Awake overwrites on each new instance; OnDestroy does not clear it.
        /// </summary>
        public static ShopPopupView Instance;


        protected override void Awake()
        {
            base.Awake();
            Instance = this;
  
            CloseButton.onClick.AddListener(OnCloseButtonClick);
            BuyButton.onClick.AddListener(OnBuySelected);
            CurrencyPack1ShopItem.SignalButtonClick.AddListener(CurrencyPackButtonClick);
            CurrencyPack2ShopItem.SignalButtonClick.AddListener(CurrencyPackButtonClick);
            CurrencyPack3ShopItem.SignalButtonClick.AddListener(CurrencyPackButtonClick);
            CurrencyPack4ShopItem.SignalButtonClick.AddListener(CurrencyPackButtonClick);
            CurrencyPack5ShopItem.SignalButtonClick.AddListener(CurrencyPackButtonClick);
            // The list must exist before SelectItem runs, because SelectItem iterates over it to
            // set the highlight.
            ShopItemList = new List<ShopItemScript> { CurrencyPack1ShopItem, CurrencyPack2ShopItem, CurrencyPack3ShopItem, CurrencyPack4ShopItem, CurrencyPack5ShopItem };
            SelectItem(CurrencyPack4ShopItem);

            // This subscription is paired with RemoveListener in OnDestroy, so the static signal
            // stops calling this view once it is destroyed.
            ProfileHelper.SIGNAL_PURCHASE_SUCCESS.AddListener(RefrehsInapInfo);
        }

        void OnDestroy()
        {
            ProfileHelper.SIGNAL_PURCHASE_SUCCESS.RemoveListener(RefrehsInapInfo);
        }

        void SelectItem(ShopItemScript shopItemScript)
        {
            m_lastSelectedItem = shopItemScript;
            // Exactly one item is marked selected if the argument is in the list; an item outside
            // the list leaves all five unselected.
            foreach (ShopItemScript script in ShopItemList)
            {
                script.SetIsSelected(m_lastSelectedItem == script);
            }
        }

        void CurrencyPackButtonClick(ShopItemScript script, string gameProductId)
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            // The event name joins the class name, the running method's name and the product id
            // with slashes.
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/" + gameProductId);
            SelectItem(script);           
        }

        void OnBuySelected()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);

            // "click" is logged before the purchase starts; ProcessPurchase logs "buy" only on
            // success, and a failed purchase logs nothing more.
            AnalyticsWrapper.TrackOfferConversion(GetType().Name, m_lastSelectedItem.GameProductId, "click");
            Assets.Main.src.app.payments.PurchaseScript.Instance.BuyProductById(m_lastSelectedItem.GameProductId, ProcessPurchase);

        }
        void ProcessPurchase(string gameProcutId, bool success)
        {

            if (success)
            {
                AnalyticsWrapper.TrackOfferConversion(GetType().Name, gameProcutId, "buy");
            }
        }


        void OnCloseButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);

            ScreenHolder.Instance.CloseLastPopup();
            SpecialOfferManager.Instance.ActionShopClose();
            
        }

        public override void FadeIn()
        {
            Panel.transform.localPosition = Vector3.zero ;
            // From() turns this into a move from local y 800 down to the zero position set above,
            // after a 0.2 second delay and with an OutBack overshoot.
            Panel.transform.DOLocalMoveY(800, 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(FadeInComplete);
        }

        void FadeInComplete()
        {
            if (DailyShopBonusScript.IsReady())
            {

                // The tutorial is shown while the player level is at or below ONBOARDING_COLLECT,
                // or if the shop bonus has never been collected. In that branch the item
                // animations are not started here; InvokeCollectDailyBonusButton starts them after
                // pressing the collect button.
                if (AllDefinitions.ONBOARDING_COLLECT >= UserModel.Instance.UserProfileVo.PlayerLevel || UserModel.Instance.UserProfileVo.ShopBonusCollected == 0)
                {
                    TutorialController.Instance.ShowTutorialGameObject("Prefabs/Tutorial/TutorialCollectShopBonus");
                }
                else
                {
                    AnimateOnOpen();
                }

            }
            else
            {
                AnimateOnOpen();
            }
        }

        void AnimateOnOpen()
        {
            TableTitle.StartAnimation();
            foreach (ShopItemScript script in ShopItemList)
            {
                script.StartAnimation();
            }
        }




        public override void Init(params object[] initParams)
        {
            ProfileHelper.AddImpressionBuySomething();
            LevelText.text = ProfileHelper.GetPlayerLevel().ToString();
   
            List<payments.GameProductVo> gameProduct2Vo = ProfileHelper.GetActualShopProductList();
            // One product is read for each of the five items, so the product list must hold at
            // least five entries; any extra products are ignored.
            for (int i = 0; i < ShopItemList.Count; i++)
            {
                InitShopItem(gameProduct2Vo[i].GameProductId, ShopItemList[i], i);
            }

            // The "show" event names only the first product in the list.
            AnalyticsWrapper.TrackOfferConversion(GetType().Name, ProfileHelper.GetActualShopProductList()[0].GameProductId, "show");

            PrepareForAnimations();

            RefrehsInapInfo();
        }

        void RefrehsInapInfo()
        {
            // The info is visible only while the owned-products list is empty. It is rerun on each
            // purchase-success signal so that it reflects the list after a purchase.
            RemoveAdsInfo.SetActive(UserModel.Instance.UserProfileVo.ProductsOwnedList.Count == 0);
        }



        void PrepareForAnimations()
        {
            TableTitle.PrepateForAnimations();
            foreach (ShopItemScript script in ShopItemList)
            {
                script.PrepateForAnimations();
            }
        }

        public void InvokeCollectDailyBonusButton()
        {
            // Invoke runs the collect button's click listeners as if the button had been pressed,
            // then starts the animations that the tutorial branch of FadeInComplete skipped.
            DailyShopBonusButton.CollectButton.onClick.Invoke();
            AnimateOnOpen();
        }

    
        void InitShopItem(string gameProductId, ShopItemScript shopitem, int index)
        {
            // The item is activated before InitProduct so that it shows even if it was hidden
            // earlier.
            shopitem.gameObject.SetActive(true);
            shopitem.InitProduct(gameProductId, index);

           
        }
            
    }

}
