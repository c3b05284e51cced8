/*
 * Drives one row of the coin shop for a single product. InitProduct reads the product's price, two
 * credit values and bonus percent into the row, and must run first because StartAnimation uses the
 * stored total and index. PrepateForAnimations shrinks the row and hides the bonus, total and
 * best-deal parts. StartAnimation then plays a DOTween timeline: widen, reveal the bonus texts,
 * show coins and count the total up, and finally show the badge. A click dispatches
 * SignalButtonClick with the row and its product id.
 */
using System;
using UnityEngine;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.shop
{
    public class ShopItemScript : MonoBehaviour
    {
        public string GameProductId;

        public Image MainImage;
        public Sprite NormalSprite;
        public Sprite SelectedSprite;

        public CoinShowAnimation coinsAnimation;

        public Text CoinsText;
        public Text BonusText;
        public TextHelper TotalText;
        public Text PriceText;
        public Button Button;

        public GameObject BestDeal;

        /// <summary>
        /// These hold credits fetched with the flag true (shown in CoinsText) and false (counted up
        /// in TotalText).
        /// </summary>
        private long m_CreditsBaseValue;
        private long m_CreditsTotalValue;

        /// <summary>
        /// This is the row's position in the list; it lengthens the count-up in StartAnimation.
        /// </summary>
        private int m_productIndex;

        /// <summary>
        /// Listeners receive both the clicked row and its product id.
        /// </summary>
        public Signal<ShopItemScript, string> SignalButtonClick = new Signal<ShopItemScript, string>();

        private void Awake()
        {
            Button.onClick.AddListener(this.OnButtonClick);
        }


        public void SetIsSelected(bool isSelected)
        {
            if (isSelected)
            {
                MainImage.sprite = SelectedSprite;
            }
            else
            {
                MainImage.sprite = NormalSprite;
            }
        }

        public void InitProduct(string gameProductId,int productIntdex)
        {
            GameProductId = gameProductId;
            m_productIndex = productIntdex;
            this.coinsAnimation.Hide();
            string priceText = ProfileHelper.GetLocalizedPriceStringByGameProcutId(gameProductId);
            m_CreditsBaseValue = ProfileHelper.GetCreditsValueByGameProductId(gameProductId, true);
            m_CreditsTotalValue = ProfileHelper.GetCreditsValueByGameProductId(gameProductId, false);
            CoinsText.text = StringHelper.FormatCurrency(m_CreditsBaseValue, false);
            PriceText.text = priceText;
            // PercBonus is scaled by 100 and printed with at most seven significant digits, so
            // 0.25 shows as "25%".
            BonusText.text = (ProfileHelper.GetGameProductById(gameProductId).PercBonus * 100).ToString("G7")+"%";
            // The counter is reset to 0 and blanked, so the total stays empty until the animation
            // counts it up.
            TotalText.SetNumber(0);
            TotalText.Text.text = String.Empty;


        }

        public void PrepateForAnimations()
        {
            (transform as RectTransform).sizeDelta = new Vector2(450, 53);
            coinsAnimation.Hide();

            BonusText.gameObject.SetActive(false);
            TotalText.gameObject.SetActive(false);
            BestDeal.gameObject.SetActive(false);
        }

        public void StartAnimation()
        {
            // Timeline: widen at 0.5 s, bonus texts at 1.1 s, coins and count-up at 1.5 s, and the
            // best-deal badge at 3.5 s.
            float timePtr = 0.5f;


            Sequence mySequence = DOTween.Sequence();
            mySequence.InsertCallback(timePtr, AnimateBackground);


            timePtr += 0.6f;
            mySequence.InsertCallback(timePtr,ZobrazBonusTexty);
            timePtr += 0.4f;
            mySequence.InsertCallback(timePtr,()=> { coinsAnimation.Show(); });

            // The count-up lasts longer further down the list: index 0 takes 0.3 s, index 2 takes
            // 0.9 s, and index 3 takes 1.2 s plus 0.6 s, or 1.8 s.
            float coinAnimTime = (m_productIndex*0.3f)+0.3f;
            if (m_productIndex == 3)
            {
                coinAnimTime += 0.6f;
            }

            // Both values are read by the lambda when the callback fires, so InitProduct must
            // already have set them.
            mySequence.InsertCallback(timePtr,()=>{ TotalText.SetNumberWithAnimation(m_CreditsTotalValue, coinAnimTime); });


            timePtr += 2.0f;
            mySequence.InsertCallback(timePtr, ZobrazBestDeal);
        }

        private void AnimateBackground()
        {
            DOTween.To(() => (transform as RectTransform).sizeDelta, 
                x => (transform as RectTransform).sizeDelta = x, 
                new Vector2(835,53), 0.5f).SetEase(Ease.OutBack, 1.5f);
        }

        private void ZobrazBonusTexty()
        {
            BonusText.gameObject.SetActive(true);
            // The text starts at zero height and grows to full height over 0.2 s.
            BonusText.gameObject.transform.localScale = new Vector3(1,0,1);
            BonusText.gameObject.transform.DOScaleY(1.0f, 0.2f);

            // TotalText appears here, still blank, and its number starts counting 0.4 s later.
            TotalText.gameObject.SetActive(true);



        }

        private void ZobrazBestDeal()
        {
            // The scale is set before SetActive, so the badge's first visible frame is collapsed
            // and then it grows with a 0.4 s OutBack.
            BestDeal.gameObject.transform.localScale = new Vector3(1, 0, 1);
            BestDeal.gameObject.transform.DOScaleY(1.0f, 0.4f).SetEase(Ease.OutBack, 1.6f);
            BestDeal.gameObject.SetActive(true);

        }

        private void OnButtonClick()
        {
            this.SignalButtonClick.Dispatch(this, this.GameProductId);
        }
    }
}
