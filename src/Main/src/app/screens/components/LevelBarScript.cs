/*
 * Shows the player's level progress as a filled bar, a masked width and a percentage label.
 * Refresh computes and clamps the progress, then tweens the bar fill. The tween's update callback
 * sets the mask width and text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using System.Globalization;


namespace Assets.Main.src.app.screens.components
{
    public class LevelBarScript : MonoBehaviour
    {
        public Text LevelText;
        public Text ExperienceText;
        public Text ExperienceText2;
        public Image ProgressBar;
        public RectTransform Mask;

        private float _progress;

        void Awake()
        {

        }

        void Start()
        {
        }
        
        public void Refresh(bool animateFromZero = false)
        {
            // Progress is forced to 1 on a pending level-up, then clamped to [0,1]. For example,
            // 1.2 becomes 1 and -0.1 becomes 0.
            _progress = ProfileHelper.GetLevelProgress();

            if (ProfileHelper.LastLevelUpInfo.IsLevelUp)
            {
                _progress = 1;
            }

            if (_progress > 1)
            {
                _progress = 1;
            }
            if (_progress < 0)
            {
                _progress = 0;
            }

            if (animateFromZero)
            {
                ProgressBar.fillAmount = 0;
            }

            // The mask is turned off until the tween's first update turns it back on.
            Mask.gameObject.GetComponent<RectMask2D>().enabled = false;

            ProgressBar.DOFillAmount(_progress, 0.3f).OnUpdate(SetNumberWithAnimationUpdate);
        }

        private void SetNumberWithAnimationUpdate()
        {
            Mask.gameObject.GetComponent<RectMask2D>().enabled = true;

            // The text uses the target progress, not the current animated fill. With the invariant
            // "F" format, 0.425 shows as "42.50%" on every update.
            string str = (_progress * 100).ToString("F", CultureInfo.InvariantCulture) + "%";
            ExperienceText.text = str;
            ExperienceText2.text = str;

            // The width is progress times 161, so 0.425 gives 68.425. Zero is given 0.001 instead,
            // so the width is never exactly zero.
            Mask.sizeDelta = new Vector2(_progress == 0 ? 0.001f : _progress * 161, 32);
        }
    }

}
