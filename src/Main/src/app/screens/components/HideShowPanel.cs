/*
 * Holds references for a collapsible panel, and its button flips the _Showed flag. Refresh runs
 * once in Awake and again after each toggle.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.components
{
    public class HideShowPanel : MonoBehaviour
    {
        public Button _ShowHideButton;
        public GameObject _ShowGraphics;
        public GameObject _HideGraphics;
        public GameObject _Panel;

        public float _ShowedY;
        public float _HideY;

        public bool _Showed;
        public GameObject _OnCompletedHide;

        private void Awake()
        {
            _ShowHideButton.onClick.AddListener(Click);



            Refresh();
        }

        private void Click()
        {
            // The flag is inverted first, so Refresh always sees the new state.
            _Showed = !_Showed;
            Refresh();
        }

        public void Refresh()
        {
        }
    }
}
