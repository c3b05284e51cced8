/*
 * Decides when the rate-us popup may be offered: a per-session countdown of unscaled seconds must
 * reach zero, and session and stored profile counters cap how often it is shown and rated.
 * Declining restarts the countdown at five minutes.
 */
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using UnityEngine;

namespace Assets.Main.src.app.components
{
    public class RateUsMediator : MonoBehaviour
    {

        public static RateUsMediator Instance;
        private int m_CurrentSessionShowCount = 0;
        private bool m_SessionRated = false;

        /// <summary>
        /// The 2-minute start value is replaced by 4 minutes in Awake.
        /// </summary>
        private float m_RrateSessionTime = 2*60f;
        private void Awake()
        {
            Instance = this;
            m_RrateSessionTime = 4*60f;
        }

        public void RateClicked()
        {
            m_SessionRated = true;
            UserModel.Instance.UserProfileVo.RateUsDialogRated++;
            UserModel.Instance.UserProfileVo.Save();
        }

        public void LaterClicked()
        {
            NeverClicked();
        }

        /// <summary>
        /// Later and Never are handled alike: both count a showing for the session and the profile
        /// and wait five more minutes.
        /// </summary>
        public void NeverClicked()
        {
            m_CurrentSessionShowCount++;
            m_RrateSessionTime = 5*60f;
            UserModel.Instance.UserProfileVo.RateUsDialogShowCount++;
            UserModel.Instance.UserProfileVo.Save();
        }

        public bool CanRateUse()
        {
            // Blocked after a rating this session, after two ratings or ten showings in total, or
            // after two showings this session.
            if (m_RrateSessionTime <= 0 && m_SessionRated == false && UserModel.Instance.UserProfileVo.RateUsDialogRated < 2 && UserModel.Instance.UserProfileVo.RateUsDialogShowCount < 10 && m_CurrentSessionShowCount < 2)
            {
                return true;
            }
            return false;
        }

        public bool TryShowRateDialog()
        {
            if (CanRateUse())
            {
                ScreenHolder.Instance.ShowScreen("RateUsPopup");
                return true;
            }

            return false;
        }
        private void Update()
        {
            if (m_RrateSessionTime > 0)
            {
                m_RrateSessionTime -= Time.unscaledDeltaTime;
            }
        }
    }
}
