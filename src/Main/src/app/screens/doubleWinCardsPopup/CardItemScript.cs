/*
 * Shows one card image and can make it blink. SetItemType picks the sprite for a card code from 0
 * to 4. While _isBlinking is set, Update switches a grey effect on and off, and ClearBlinking
 * stops it and removes the grey.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.doubleWinCardsPopup
{
    public class CardItemScript : MonoBehaviour
    {
        public Sprite CardBackSprite;
        public Sprite CardBlack1Sprite;
        public Sprite CardBlack2Sprite;
        public Sprite CardRed1Sprite;
        public Sprite CardRed2Sprite;

        //types - Back is 0, Reds are 1 and 2, Blacks are 3 and 4
        public const int BACK = 0;
        public const int RED1 = 1;
        public const int RED2 = 2;
        public const int BLACK1 = 3;
        public const int BLACK2 = 4;

        /// <summary>
        /// Last code passed to SetItemType, stored even when no sprite matches it.
        /// </summary>
        public int _cardType;

        public bool _isBlinking = false;
        private bool blinkState = false;
        private float blinkTimer = 0f;

        public DynamicMaterial GrayScale;

        /// <summary>
        /// Codes outside 0 to 4 keep the current sprite but are still stored in _cardType.
        /// </summary>
        public void SetItemType(int itemType)
        {
            _cardType = itemType;
            switch (itemType)
            {
                case RED1:
                    GetComponent<Image>().sprite = CardRed1Sprite;
                    break;
                case RED2:
                    GetComponent<Image>().sprite = CardRed2Sprite;
                    break;
                case BLACK1:
                    GetComponent<Image>().sprite = CardBlack1Sprite;
                    break;
                case BLACK2:
                    GetComponent<Image>().sprite = CardBlack2Sprite;
                    break;
                case BACK:
                    GetComponent<Image>().sprite = CardBackSprite;
                    break;
            }
        }

        /// <summary>
        /// Changes only the alpha of the image's colour and keeps its RGB.
        /// </summary>
        public void SetAlpha(float alpha)
        {
            Color color = GetComponent<Image>().color;
            color.a = alpha;
            GetComponent<Image>().color = color;
        }

        /// <summary>
        /// Leaves blinkState and blinkTimer as they are, so the next blink continues from that
        /// state.
        /// </summary>
        public void ClearBlinking()
        {
            _isBlinking = false;
            GrayScale.SetGrey(0);
        }

        /// <summary>
        /// When the timer reaches zero it resets to 0.2 s and switches grey between 0.1 and 0. The
        /// first tick sets 0.1, so one on-off cycle takes about 0.4 s.
        /// </summary>
        private void Update()
        {
            if (_isBlinking)
            {
                if (blinkTimer > 0f)
                {
                    blinkTimer -= Time.deltaTime;
                }else
                {
                    blinkTimer = 0.2f;
                    if(blinkState)
                    {
                        GrayScale.SetGrey(0f);
                    }else
                    {
                        GrayScale.SetGrey(0.1f);
                    }
                    blinkState = !blinkState;
                }
            }
        }
    }
}
