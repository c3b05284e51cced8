/*
 * Shows one step of the gamble's prize ladder. It holds the amount text and a background whose
 * sprite swaps between normal and active, plus a separate highlight object turned on for the step
 * next in line.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.doubleWinCardsPopup
{
    public class GambleItemScript : MonoBehaviour
    {
        public GameObject Background;
        public Text CoinsText;
        public Sprite NormalSprite;
        public Sprite ActiveSprite;
        public GameObject PreviewHighlight;

        public void SetIsActive(bool isActive)
        {
            if (isActive)
            {
                Background.GetComponent<Image>().sprite = ActiveSprite;
            }
            else
            {
                Background.GetComponent<Image>().sprite = NormalSprite;
            }
        }

        public void PreviewMode(bool active)
        {
            PreviewHighlight.SetActive(active);
        }
    }
}
