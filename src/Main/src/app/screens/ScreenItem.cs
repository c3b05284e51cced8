/*
 * Holds the registration record for one screen: its id, its game object (null until created) and
 * the flags ScreenHolder reads when it stacks popups, shows the preloader and hides screens
 * underneath.
 */
using System;

namespace Assets.Main.src.app.screens
{
    using UnityEngine;

    [Serializable]
    public class ScreenItem
    {
        public string ScreenId;
        public GameObject Screen;

        public bool IsPopup;
        public bool InitPreloader;
        public bool FirstTimePreloader;
        /// <summary>
        /// The constructor always overwrites this field, so the true default only applies to
        /// instances built some other way.
        /// </summary>
        public bool HideScreensUnder = true;

        public ScreenItem(string screenId, GameObject screen, bool isPopup, bool hideScreensUnder, bool initPreloader, bool firstTimePreloader)
        {
            ScreenId = screenId;
            Screen = screen;
            IsPopup = isPopup;
            HideScreensUnder = hideScreensUnder;
            InitPreloader = initPreloader;
            FirstTimePreloader = firstTimePreloader;
        }
    }
}
