/*
 * Shows and plays a target Animation, hiding its object first in Animate and again whenever this
 * component is disabled.
 */
using UnityEngine;

namespace Assets.Main.src.game.engines.tigers
{
    public class TigerBigAnimation : MonoBehaviour
    {
        public Animation _TargetAnimation;

        public void Animate()
        {
            // Deactivating first means every call reactivates the object before Play runs.
            Clear();

            _TargetAnimation.gameObject.SetActive(true);
            _TargetAnimation.Play();
        }

        void OnDisable()
        {
            Clear();
        }

        public void Clear()
        {
            _TargetAnimation.gameObject.SetActive(false);
        }
    }
}
