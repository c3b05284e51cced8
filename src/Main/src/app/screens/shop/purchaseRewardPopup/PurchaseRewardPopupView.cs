/*
 * Shows a reward popup after a purchase. Init reads an optional credit amount from initParams[0]
 * and an optional title from initParams[1]. FadeIn scales the panel up; if credits are above zero,
 * the counter then counts up while coins fall, and Claim is re-enabled at the 2-second mark. Claim
 * and back navigation both close all popups, and CanClose returns false.
 */
using UnityEngine.UI;
using UnityEngine;
using Assets.Main.src.app.components;
using DG.Tweening;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.shop.purchaseRewardPopup
{
    public class PurchaseRewardPopupView : ScreenView
    {
        public Text Tittle;
        public GameObject Panel;
        public GameObject CreditsPanel;
        public TextHelper RewardCreditsText;
        public Button ClaimButton;

        /// <summary>
        /// Kept across Init calls: when initParams is null or empty, the amount from the previous
        /// Init stays in effect.
        /// </summary>
        long _creditsPurchased;

        protected override void Awake()
        {
            base.Awake();
            ClaimButton.onClick.AddListener(ClaimButtonClick);

            RewardCreditsText.SetPrefix("$");
        }



        protected override void Start()
        {
            base.Start();
        }
        
        void ClaimButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            ScreenHolder.Instance.CloseAllPopups();
           
        }

        public override bool CanClose()
        {
            return false;
        }
        /// <summary>
        /// Back navigation behaves exactly like pressing Claim.
        /// </summary>
        public override void NavigationBackClicked()
        {
            ClaimButtonClick();
        }



        public override void Init(params object[] initParams)
        {
            // The counter is reset to 0 so that the later animation starts from zero.
            RewardCreditsText.SetNumber(0);

            if (initParams != null && initParams.Length > 1)
            {
                Tittle.gameObject.SetActive(true);
                Tittle.text = initParams[1].ToString();
            }
            else
            {
                Tittle.gameObject.SetActive(false);
            }

            if (initParams != null && initParams.Length > 0)
            {
                // Unboxing needs the boxed value to be a long; a boxed int here throws
                // InvalidCastException.
                _creditsPurchased = (long)initParams[0];
            }

            // Claim stays disabled until AnimationComplete runs. With zero credits, neither the
            // panel nor the button is changed here.
            if (_creditsPurchased > 0)
            {
                CreditsPanel.SetActive(true);
                ClaimButton.interactable = false;
                
            }


            base.Init(initParams);
        }

        public override void FadeIn()
        {
            SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);
            Panel.transform.localPosition = Vector3.zero;
            Panel.transform.localScale = new Vector3(0, 0, 0);
            Panel.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);
        }

        void FadeInComplete()
        {
            Sequence seq = DOTween.Sequence();


            if (_creditsPurchased > 0)
            {
                // Both callbacks are inserted at time 0, so the count-up and the coin particles
                // start together; AnimationComplete is placed at 2 seconds in the same sequence.
                seq.InsertCallback(0, () =>
                {
                    RewardCreditsText.SetNumberWithAnimation(_creditsPurchased, 2);
                });

                seq.InsertCallback(0, ()=>
                {
                    EffectHelper.Instance.ShowParticlesCoinsFall();
                });
            }

                        

            seq.InsertCallback(2, AnimationComplete);           
        }

        void AnimationComplete()
        {
            ClaimButton.interactable = true;
        }
    }

}
