/*
 * Animates the shop table's header row in step with the item rows. PrepateForAnimations shrinks
 * the header and pushes the bonus and total bars down, flat and hidden. StartAnimation then widens
 * the header at 0.5 s and reveals the bars at 1.1 s. These are the same offsets ShopItemScript
 * uses, so header and rows widen and show their bonus columns together.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.shop
{
    public class ShopPopupTableTitleScrip : MonoBehaviour
    {

        public Text CoinsText;
        public Text BonusText;
        public Text TotalText;
        public Text CostText;

        public GameObject CoinsBar;
        public GameObject BonusBar;
        public GameObject TotalBar;
        public GameObject CostBar;

        /// <summary>
        /// This is the local Y the bonus and total bars slide up to from −28 when they are
        /// revealed.
        /// </summary>
        public float ShiftYBonusTexty;

        void Awake()
        {
        }


        void Start()
        {
        }

        public void PrepateForAnimations()
        {
            (transform as RectTransform).sizeDelta = new Vector2(416,26);

            // Each bar keeps its x, drops to y −28 and gets zero height, so the reveal can both
            // raise and unfold it.
            BonusBar.gameObject.transform.localPosition = new Vector3( BonusBar.gameObject.transform.localPosition.x,-28,0);
            TotalBar.gameObject.transform.localPosition = new Vector3(TotalBar.gameObject.transform.localPosition.x, -28, 0);

            TotalBar.gameObject.transform.localScale = new Vector3(1, 0,1);
            BonusBar.gameObject.transform.localScale = new Vector3(1, 0, 1);
            BonusBar.gameObject.SetActive(false);
            TotalBar.gameObject.SetActive(false);
        }

        public void StartAnimation()
        {
            Sequence imatesquecec = DOTween.Sequence();

            imatesquecec.InsertCallback(0.5f, AnimateBackground);
            imatesquecec.InsertCallback(1.1f,ZobrazBonusTexty);
        }

        private void AnimateBackground()
        {
            DOTween.To(() => (transform as RectTransform).sizeDelta,
                x => (transform as RectTransform).sizeDelta = x,
                new Vector2(800, 26), 0.5f).SetEase(Ease.OutBack, 1.5f);
        }

        private void ZobrazBonusTexty()
        {
            BonusBar.gameObject.SetActive(true);
            TotalBar.gameObject.SetActive(true);

            BonusBar.gameObject.transform.DOLocalMoveY(ShiftYBonusTexty, 0.2f).SetEase(Ease.OutBack, 1.5f);
            BonusBar.gameObject.transform.DOScaleY(1.0f, 0.2f).SetEase(Ease.OutBack, 1.2f);


            // Only the total bar's move waits 0.2 s; its scale starts at once, so it unfolds in
            // place before it rises.
            TotalBar.gameObject.transform.DOLocalMoveY(ShiftYBonusTexty, 0.2f).SetEase(Ease.OutBack, 1.5f).SetDelay(0.2f);
            TotalBar.gameObject.transform.DOScaleY(1.0f, 0.2f).SetEase(Ease.OutBack, 1.2f);
        }


        void Update()
        {


        }
    }
}
