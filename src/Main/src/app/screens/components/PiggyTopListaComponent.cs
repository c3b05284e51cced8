/*
 * Shows the piggy-bank icon in either its normal or its full container. Both images' sprites
 * change when the bank's definition index changes, checked at Start and on each piggy-break
 * signal. The top bar calls the three Animation methods to switch containers and play the matching
 * clip.
 */
using System.Collections.Generic;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.components
{
    public class PiggyTopListaComponent : MonoBehaviour
    {
        public Image _PigyNormal;
        public Image _PigyFull;
        public AnimationBasic _AnimationPigyFull;
        public AnimationBasic _AnimationPigyAddCoin;
        public GameObject _PigyNormalContainer;
        public GameObject _PigyFullContainer;
        public List<Sprite> _PiggyFullList;
        public List<Sprite> _PiggyNormalList;

        /// <summary>
        /// No real index is -1, so the first RefreshSkin always assigns sprites.
        /// </summary>
        private int m_lastIndex = -1;

        void Start()
        {
            PiggyBankHelper.SIGNAL_PIGGY_BREAK.AddListener(RefreshSkin);
            RefreshSkin();
        }

        void OnDestroy()
        {
            PiggyBankHelper.SIGNAL_PIGGY_BREAK.RemoveListener(RefreshSkin);
        }

        private void RefreshSkin()
        {
            int index = PiggyBankHelper.GetPiggyIndexDefinition();

            if (m_lastIndex != index)
            {
                m_lastIndex = index;
                // An index past the end reuses the last sprite: index 5 with three sprites uses
                // index 2. Both lists are read with this index, so the full list needs at least as
                // many entries as the normal list. m_lastIndex keeps the unclamped value.
                if (index >= _PiggyNormalList.Count)
                {
                    index = _PiggyNormalList.Count - 1;
                }

                _PigyNormal.sprite = _PiggyNormalList[index];
                _PigyFull.sprite = _PiggyFullList[index];

                // Resizes each Image to its new sprite.
                _PigyNormal.SetNativeSize();
                _PigyFull.SetNativeSize();
            }
        }

        public void AnimationNormalStatePigy()
        {
            _PigyNormalContainer.gameObject.SetActive(true);
            _PigyFullContainer.gameObject.SetActive(false);
        }

        public void AnimationAddCoinsToPigy()
        {
            _PigyNormalContainer.gameObject.SetActive(true);
            _PigyFullContainer.gameObject.SetActive(false);
            _AnimationPigyAddCoin.PlayOnIndex(0);
        }

        public void AnimationPigyFull()
        {
            _AnimationPigyFull.PlayOnIndex(0);
            _PigyFullContainer.gameObject.SetActive(true);
            _PigyNormalContainer.gameObject.SetActive(false);
        }
    }
}
