/*
 * Piggy-bank offer popup. Init shows one piggy graphic picked by PiggyBankHelper's index, turns
 * the tachometer to a matching angle, logs a "show" conversion and fills the price and coin texts
 * for the current piggy product. The buy button starts a purchase of that product and logs
 * "click", then "buy" on success. The close button closes the topmost popup through ScreenHolder.
 * FadeIn slides the panel into place.
 */
namespace Assets.Main.src.app.specialOffer
{
    using components;
    using DG.Tweening;
    using model;
    using payments;
    using System;
    using System.Collections.Generic;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class PigyEmptyPopupView : Assets.Main.src.app.screens.ScreenView
    {
        public GameObject Panel;
        public Button CloseButton;
        public Button BuyButton;
        public TextMeshProUGUI _CoinInfoText;
        public Text _PriceText;

        public List<GameObject> _PiggyList;

        public GameObject Tachometer;

        public float _AA;

        /// <summary>
        /// Button listeners are attached once, after base.Awake has created the signals.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            CloseButton.onClick.AddListener(CloseClick);
            BuyButton.onClick.AddListener(BuyClick);
        }

        private void BuyClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            AnalyticsWrapper.TrackOfferConversion(GetType().Name, PiggyBankHelper.GetCurrentPiggyDefinition().GameProductId, "click");
            // The success callback logs "buy" with the product id the purchase reports; a failed
            // purchase logs nothing further.
            PurchaseScript.Instance.BuyProductById(PiggyBankHelper.GetCurrentPiggyDefinition().GameProductId, (productId, succes) =>
            {
                if (succes)
                {
                    AnalyticsWrapper.TrackOfferConversion(GetType().Name, productId, "buy");
                }
            });
        }

        /// <summary>
        /// This closes whichever popup is on top of ScreenHolder's stack, not necessarily this
        /// view, and it is subject to that popup's CanClose.
        /// </summary>
        protected void CloseClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            ScreenHolder.Instance.CloseLastPopup();
        }

        /// <summary>
        /// This does not call the base method, so SignalFadeInComplete is not dispatched here.
        /// From() makes the tween start at local Y 800 and end at the zero position set just
        /// before. It runs for 0.4 after a 0.2 delay, and OutBack overshoots before settling.
        /// </summary>
        public override void FadeIn()
        {
            Panel.transform.localPosition = Vector3.zero;
            Panel.transform.DOLocalMoveY(800, 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(FadeInComplete);
        }

        private void FadeInComplete()
        {
        }

        public override void Init(params object[] initParams)
        {
            int _PiggyIndex = PiggyBankHelper.GetPiggyIndexDefinition();

            // Every piggy is hidden first so that only the selected one stays active.
            for (int i = 0; i < _PiggyList.Count; i++)
            {
                if (_PiggyList[i].activeSelf)
                {
                    _PiggyList[i].SetActive(false);
                }
            }

            // An index past the end is clamped to the last piggy: with four entries, an index of 5
            // becomes 3.
            if (_PiggyIndex >= _PiggyList.Count)
            {
                _PiggyIndex = _PiggyList.Count - 1;
            }

            _PiggyList[_PiggyIndex].SetActive(true);

            // Only indices 0 to 3 have angles. Any other index leaves the tachometer's rotation as
            // it was.
            if (_PiggyIndex == 0)
            {
                Tachometer.transform.eulerAngles = new Vector3(0, 0, 80);
            }
            if (_PiggyIndex == 1)
            {
                Tachometer.transform.eulerAngles = new Vector3(0, 0, 10);
            }
            if (_PiggyIndex == 2)
            {
                Tachometer.transform.eulerAngles = new Vector3(0, 0, -57);
            }
            if (_PiggyIndex == 3)
            {
                Tachometer.transform.eulerAngles = new Vector3(0, 0, -128);
            }

            // The show event is logged on every Init, before the texts are filled.
            AnalyticsWrapper.TrackOfferConversion(GetType().Name, PiggyBankHelper.GetCurrentPiggyDefinition().GameProductId, "show");
            _PriceText.text = "Break now for " + ProfileHelper.GetLocalizedPriceStringByGameProcutId(PiggyBankHelper.GetCurrentPiggyDefinition().GameProductId);
            // The coin text is the credits value for the current piggy product, formatted by
            // StringHelper.FormatCurrency.
            _CoinInfoText.text = $"{External_Assets.Utils.StringHelper.FormatCurrency( ProfileHelper.GetCreditsValueByGameProductId(PiggyBankHelper.GetCurrentPiggyDefinition().GameProductId))}";
        }
    }
}
