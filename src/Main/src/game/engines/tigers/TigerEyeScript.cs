/*
 * Shows the tigers jackpot amount and eye counter from the user profile and stages the reaction to
 * a new eye. AddTigerEye increments the profile counter at once. A DOTween sequence then plays the
 * tiger sound and big animation at 0 s and refreshes both texts and the material animator at 1.8
 * s, so the counter text lags the stored value until then. RefreshJackpot and RefreshClear re-read
 * the profile, with a slower or a near-instant count animation.
 */
using Assets.External_Assets.Utils;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.core.utils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.tigers
{
    public class TigerEyeScript : MonoBehaviour
    {
        public TextHelper JackpotText;
        public TextHelper EyeCountText;
        public TigerBigAnimation _TigerBigAnimation;

        public DynamicMaterialAnimator _Animator;

        void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {
            JackpotText._clearZero = true;
            JackpotText.SetPrefix("$");
            // The jackpot text is set to 0 first, so the next call animates it up from 0 to the
            // stored jackpot.
            JackpotText.SetNumber(0);

            JackpotText.SetNumberWithAnimation(UserModel.Instance.UserProfileVo.TigersJackpot, 10, 0f);

            EyeCountText._clearZero = false;
            EyeCountText.SetSuffix("/20");
            // The counter is set without animation and shown with a /20 suffix, e.g. 7/20.
            EyeCountText.SetNumber(UserModel.Instance.UserProfileVo.TigersJackpotCounter);

            _TigerBigAnimation.Clear();
        }

        public void AddTigerEye()
        {
            UserModel.Instance.UserProfileVo.TigersJackpotCounter++;

            var seq = DOTween.Sequence();
            // The sequence is tagged with an id, so DOTween calls by that id can kill the pending
            // callbacks.
            seq.SetId("LevelEngineTweensId");
            seq
                .InsertCallback(0, ShowTigerAnimation);

            seq
                .InsertCallback(1.8f, ShowTigerAnimationRefreshText);
        }

        private void ShowTigerAnimation()
        {
            SoundManager.PlaySFX(SoundModel.Instance.TigersTigerSound, false, 0f, float.MaxValue,
                    float.MaxValue,
                    default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
            _TigerBigAnimation.Animate();
        }

        private void ShowTigerAnimationRefreshText()
        {
            JackpotText.SetNumberWithAnimation(UserModel.Instance.UserProfileVo.TigersJackpot, 10, 0f);
            EyeCountText.SetNumber(UserModel.Instance.UserProfileVo.TigersJackpotCounter);

            _Animator.ResetBrightnessAnimation();
            _Animator.ResetShinyAnimation();
        }

        public void RefreshJackpot()
        {
            JackpotText.SetNumberWithAnimation(UserModel.Instance.UserProfileVo.TigersJackpot, 6, 0f);
        }

        public void RefreshClear()
        {
            // A 0.1 duration makes both values settle almost at once, unlike the 6 used in
            // RefreshJackpot.
            JackpotText.SetNumberWithAnimation(UserModel.Instance.UserProfileVo.TigersJackpot, 0.1f, 0f);
            EyeCountText.SetNumberWithAnimation(UserModel.Instance.UserProfileVo.TigersJackpotCounter, 0.1f, 0f);
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
