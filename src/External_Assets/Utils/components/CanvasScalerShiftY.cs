/*
 * Shrinks each listed item to fit the screen height minus a bottom strip, and raises it by half
 * that strip scaled to a 480-pixel height. Refresh must be called explicitly after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.External_Assets.Utils.components
{
    [RequireComponent(typeof(CanvasScaler))]
    public class CanvasScalerShiftY : MonoBehaviour
    {
        public float _ShiftYBottom;
        public float _ScaleFactor;
        public GameObject[] _ScrollItems;
        private CanvasScaler _CanvasScaler;

        public int m_Height;

        void Awake()
        {
            _CanvasScaler = this.GetComponent<CanvasScaler>();
            // The height is captured once, so later screen resizes are not seen.
            m_Height = Screen.height;
        }
        public void Refresh()
        {
            if (_CanvasScaler)
            {
                for (int i = 0; i < _ScrollItems.Length; i++)
                {
                    var scrollItem = _ScrollItems[i];
                    // Example: height 1080 and strip 108 give scale 0.9 and y = 108*0.5*(480/1080)
                    // = 24.
                    var scaleFactor = (m_Height - _ShiftYBottom) / m_Height;
                    _ScaleFactor = scaleFactor;
                    if (m_Height > 480)
                    {
                        var propFac = 480.0f / m_Height;
                        scrollItem.transform.localPosition = new Vector3(0, _ShiftYBottom * 0.5f * (propFac), scrollItem.transform.localPosition.z);
                    }
                    else
                    {
                        scrollItem.transform.localPosition = new Vector3(0, _ShiftYBottom * 0.5f, scrollItem.transform.localPosition.z);
                    }
                    scrollItem.transform.localScale = new Vector3(scaleFactor, scaleFactor, scrollItem.transform.localScale.z);
                }
            }
        }
    }
}
