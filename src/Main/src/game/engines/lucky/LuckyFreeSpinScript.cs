/*
 * Shows the remaining free-spin count as a small panel. SetSpins animates the number over 0.4 s,
 * Show activates the panel and slides it in, and Hide only deactivates it.
 */
using Assets.External_Assets.Utils;
using Assets.Main.src.game.engines;


using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

namespace Assets.Main.src.game.engines.lucky
{
    public class LuckyFreeSpinScript : MonoBehaviour
    {
        public Text Text;

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void SetSpins(int spins)
        {
            Text.GetComponent<TextHelper>().SetNumberWithAnimation(spins, 0.4f);
        }

        public void Show()
        {
            gameObject.SetActive(true);
            // Because of From(), the tween starts at y = -800 and moves to the panel's current y
            // over 0.5 s.
            gameObject.transform.DOMoveY(-800, 0.5f).From();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
