/*
 * Backs a special shop offer with a button label, an old-price text and an owned state. A click
 * dispatches the item's id through SignalButtonClick.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.shop
{
    public class ShopItemScriptSpecial : MonoBehaviour
    {

        public string ItemId;


        public Text ButtonText;
        public Text OldPrice;

        public Button Button;
        public GameObject Overlay;
        public Image MainImage;

        public Signal<string> SignalButtonClick = new Signal<string>();


        void Awake()
        {
            Button.onClick.AddListener(this.OnButtonClick);

        }

        private void OnButtonClick()
        {
            this.SignalButtonClick.Dispatch(this.ItemId);
        }


        public void SetButtonText(string text)
        {
            ButtonText.text = text;
        }

        public void SetOldPriceText(string text)
        {
            OldPrice.text = text;
        }

        public void SetIsOwned(bool isOWned)
        {
            // An owned item shows the overlay and hides its main image, and an item not owned does
            // the opposite.
            Overlay.SetActive(isOWned);
            MainImage.enabled =!isOWned;
        }
    }
}
