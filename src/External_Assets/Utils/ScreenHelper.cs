using UnityEngine;

namespace Assets.External_Assets.Utils
{
    public static class ScreenHelper
    {
        /// <summary>
        /// The screen's width in canvas units (CanvasScalerCustom's scale divided out).
        /// </summary>
        public static float GetCanvasWidth()
        {
            return Screen.width / CanvasScalerCustom.Instance._CanvasScaleX;
        }

        /// <summary>
        /// The screen's height in canvas units.
        /// </summary>
        public static float GetCanvasHeight()
        {
            return Screen.height / CanvasScalerCustom.Instance._CanvasScaleY;
        }
    }
}
