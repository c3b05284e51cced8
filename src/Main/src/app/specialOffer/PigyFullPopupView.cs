/*
 * Piggy-bank offer popup with the same piggy selection, tachometer angle, price and coin texts as
 * the empty variant. It also tags its analytics events as automatic when SpecialOfferManager
 * opened it on its own. On close it notifies LevelEngine after closing the topmost popup. A sleep
 * sound plays once the slide-in tween ends. In the boss auto-test mode it closes itself after a
 * delay and restarts auto-spin.
 */
namespace Assets.Main.src.app.specialOffer
{
    using components;
    using DG.Tweening;
    using External_Assets.Utils.extensions;
    using game;
    using model;
    using payments;
    using System;
    using System.Collections.Generic;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class PigyFullPopupView : Assets.Main.src.app.screens.ScreenView
    {
        public GameObject Panel;
        public Button CloseButton;
        public Button BuyButton;
        public TextMeshProUGUI _CoinInfoText;
        public Text _PriceText;
        /// <summary>
        /// This is either "_auto" or empty, decided in Init. It is appended to the show, click and
        /// buy events, for example "click_auto".
        /// </summary>
        private string GetAutoInfo;

        public List<GameObject> _PiggyList;

        public GameObject Tachometer;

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
            AnalyticsWrapper.TrackOfferConversion(GetType().Name, PiggyBankHelper.GetCurrentPiggyDefinition().GameProductId, "click" + GetAutoInfo);
            PurchaseScript.Instance.BuyProductById(PiggyBankHelper.GetCurrentPiggyDefinition().GameProductId, (productId, succes) =>
            {
                if (succes)
                {
                    AnalyticsWrapper.TrackOfferConversion(GetType().Name, productId, "buy" + GetAutoInfo);
                }
            });
        }

        /// <summary>
        /// ScreenHolder closes the top popup first; LevelEngine is then notified only if its
        /// instance still exists and has not been destroyed.
        /// </summary>
        protected void CloseClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            ScreenHolder.Instance.CloseLastPopup();
            if (!LevelEngine.Instance.IsNullOrDestroyed())
            {
                LevelEngine.Instance.PiggyClosedComplete();
            }
        }

        /// <summary>
        /// Unlike the empty variant, this tween uses world-space DOMoveY. From() starts the panel
        /// at world Y 800 and moves it back to where it was.
        /// </summary>
        public override void FadeIn()
        {
            Panel.transform.localPosition = Vector3.zero;
            Panel.transform.DOMoveY(800, 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(FadeInComplete);
        }

        private void FadeInComplete()
        {
            // This plays once the slide-in tween completes.
            SoundManager.PlaySFX(SoundModel.Instance.PiggySleep);
        }

        public override void Init(params object[] initParams)
        {
            int _PiggyIndex = PiggyBankHelper.GetPiggyIndexDefinition();

            for (int i = 0; i < _PiggyList.Count; i++)
            {
                if (_PiggyList[i].activeSelf)
                {
                    _PiggyList[i].SetActive(false);
                }
            }

            // An index past the end is clamped to the last piggy graphic before that graphic is
            // activated.
            if (_PiggyIndex >= _PiggyList.Count)
            {
                _PiggyIndex = _PiggyList.Count - 1;
            }

            _PiggyList[_PiggyIndex].SetActive(true);

            // The angles cover indices 0 to 3. Any other index keeps the previous rotation.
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

            // The auto flag is consumed here. Only the first Init after SpecialOfferManager sets
            // it gets "_auto", and later openings log plain events.
            if (SpecialOfferManager.Instance.AutoShowPiggy)
            {
                SpecialOfferManager.Instance.AutoShowPiggy = false;
                GetAutoInfo = "_auto";
            }
            else
            {
                GetAutoInfo = string.Empty;
            }

            AnalyticsWrapper.TrackOfferConversion(GetType().Name, PiggyBankHelper.GetCurrentPiggyDefinition().GameProductId, "show" + GetAutoInfo);
            _PriceText.text = "Break now for " + ProfileHelper.GetLocalizedPriceStringByGameProcutId(PiggyBankHelper.GetCurrentPiggyDefinition().GameProductId);
            _CoinInfoText.text = $"{External_Assets.Utils.StringHelper.FormatCurrency( ProfileHelper.GetCreditsValueByGameProductId(PiggyBankHelper.GetCurrentPiggyDefinition().GameProductId))}";

            // In auto-test mode the popup closes itself after 2 and auto-spin starts at 2.1, after
            // the close. The StartAutoSpin delegate is bound to the LevelEngine instance that
            // exists when Init runs.
            if (game.components.simulator.LevelEngineBoss.Instance != null)
            {
                if (game.components.simulator.LevelEngineBoss.Instance.IS_AUTO_TEST_MODE)
                {
                    External_Assets.Utils.time.CallBackManager.Instance.AddCallBack(2, CloseClick);
                    External_Assets.Utils.time.CallBackManager.Instance.AddCallBack(2.1f, LevelEngine.Instance.StartAutoSpin);
                }
            }
        }
    }
}
