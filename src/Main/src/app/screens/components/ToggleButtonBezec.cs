/*
 * Moves a knob object between two marker objects to show an on/off state, either tweening over 0.1
 * seconds with DOTween or snapping.
 */
using UnityEngine;
using DG.Tweening;

namespace Assets.Main.src.app.screens.components
{
    public class ToggleButtonBezec : MonoBehaviour
    {
        public const bool STATE_ON = true;
        public const bool STATE_OFF = false;

        public GameObject Bezec;
        public GameObject BezecPositionOn;
        public GameObject BezecPositionOff;
        public bool _state;

        /// <summary>
        /// Targets are the markers' world positions read at call time. _state changes immediately,
        /// while a tween finishes a tenth of a second later.
        /// </summary>
        public void SetState(bool state, bool animationEnabeld = true)
        {
            _state = state;
            if (state == STATE_ON)
            {
                if (animationEnabeld)
                {
                    Bezec.transform.DOMove(BezecPositionOn.transform.position, .1f);
                }
                else
                {
                    Bezec.transform.position = BezecPositionOn.transform.position;
                }
            }

            if (state == STATE_OFF)
            {
                if (animationEnabeld)
                {
                    Bezec.transform.DOMove(BezecPositionOff.transform.position, .1f);
                }
                else
                {
                    Bezec.transform.position = BezecPositionOff.transform.position;
                }
            }
        }
    }
}
