/*
 * Lets callers turn the gamble button's blinking on or off by enabling or disabling its material
 * animator through a set-only property.
 */
using Assets.External_Assets.Utils.z_Worker_Scripts;
using UnityEngine;

namespace Assets.Main.src.game.components
{
    public class GambleButtonScript : MonoBehaviour
    {
        public DynamicMaterialAnimator _Animator;

        public bool CanBlink
        {
            set { _Animator.enabled = value; }
        }
    }
}
