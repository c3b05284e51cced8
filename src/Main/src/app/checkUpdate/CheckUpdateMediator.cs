/*
 * Singleton that asks for an app update and later pays for it, keeping its state in a
 * CheckUpdateVO that is persisted through UserProfileVo.Save. When the required version is above
 * APP_VERSION and no cooldown timer runs, it shows the update popup, records the current version,
 * flags a pending reward and starts a 7200 cooldown. On a launch whose APP_VERSION exceeds the
 * recorded one, the reward check grants 1000 soft currency, removes the timer and clears the flag;
 * for example, recorded 5 and running 6 pays out. Init must run exactly once before Instance is
 * read.
 */
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using UnityEngine;

namespace Assets.Main.src.app.checkUpdate {
    public class CheckUpdateMediator {
        private CheckUpdateVO m_CheckUpdateVO;

        private static CheckUpdateMediator m_Instance;

        public CheckUpdateMediator (CheckUpdateVO checkUpdateVO) {
            this.m_CheckUpdateVO = checkUpdateVO;
        }

        public const string CHECK_UPDATE_ID = "CheckUpdateId";
        public const float CHECK_UPDATE_TIME = 7200;

        public bool TryToShowUpdateUpdateVersionWindow (int appVersionRequired) {
            if(appVersionRequired > SettingsConstats.APP_VERSION) {
                if(TimeManager.Instance.IsRunning(CHECK_UPDATE_ID) == false) {
                    ScreenHolder.Instance.ShowScreen("UpdateVersionPopup");
                    m_CheckUpdateVO._RewardedUpdate = true;
                    m_CheckUpdateVO._OldVersion = SettingsConstats.APP_VERSION;
                    TimeManager.Instance.CreateTimer(CHECK_UPDATE_ID, CHECK_UPDATE_TIME);
                    UserModel.Instance.UserProfileVo.Save();
                    return true;
                }
            }
            return false;
        }

        public bool TryToShoRewardFromUpdate () {
            if(this.m_CheckUpdateVO._RewardedUpdate == true &&
            SettingsConstats.APP_VERSION > this.m_CheckUpdateVO._OldVersion) {
                // The result is false in both cases; the call in the bootstrap ignores it.
                ScreenHolder.Instance.ShowScreen("PurchaseRewardPopup", 1000L, "Thank you for update!\nHere is your reward!");
                ProfileHelper.AddSoftCurrency(1000, "UPDATE_VERSION");
                TimeManager.Instance.RemoveTimer(CHECK_UPDATE_ID);
                this.m_CheckUpdateVO._RewardedUpdate = false;
                UserModel.Instance.UserProfileVo.Save();
            }
            return false;
        }

        //singleton
        public static CheckUpdateMediator Instance {
            // Throws NotImplementedException when read before Init.
            get {
                if(m_Instance == null) {
                    throw new System.NotImplementedException("aplikacia nieje z inicializovana");
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// A second call throws NotImplementedException instead of replacing the instance.
        /// </summary>
        public static void Init (CheckUpdateVO updateVO) {
            if(m_Instance == null) {
                m_Instance = new CheckUpdateMediator(updateVO);
            } else {
                throw new System.NotImplementedException("Instancia uz bola z inicializovana");
            }
        }
    }
}
