using System.Globalization;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model.server;
using Assets.Main.src.app.model.user;

namespace Assets.Main.src.app.model
{
    /// <summary>
    /// Promotion of other apps. The server config lists the apps (CrossPromoItems); the profile
    /// keeps one CrossPromoAppVO per app with its impressions and whether the player accepted the
    /// install and got the reward. The reward (server reward × hourly credits) is paid once the
    /// accepted app is found installed; after it no promo shows for CrossPromoMinSessionsAfterReward
    /// sessions. Created on first use of Instance.
    /// </summary>
    public class CrossPromo
    {
        private static CrossPromo m_Instance;

        public static CrossPromo Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new CrossPromo();
                }
                return m_Instance;
            }
        }

        public bool CanShowCrossPromo()
        {
            return GetActiveLocalPromo() != null;
        }

        /// <summary>
        /// The promo to show now, the one with the highest priority among the apps that are
        /// enabled for this session and country, not installed, not yet accepted and below their
        /// impression limit (0 = no limit); null when there is none.
        /// </summary>
        public CrossPromoAppVO GetActiveLocalPromo()
        {
            ServerConfingVO config = ServerModel.Instance.CurrentServerConfig;
            UserProfileVo profile = UserModel.Instance.UserProfileVo;

            if (!config.CrossPromoEnabled)
            {
                return null;
            }
            if (profile.CrossPromoLastEndSession > 0 &&
                profile.SessionCounter < profile.CrossPromoLastEndSession + config.CrossPromoMinSessionsAfterReward)
            {
                return null;
            }

            string country = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            CrossPromoAppVO best = null;
            foreach (ServerCrossPromoItemVO item in config.CrossPromoItems)
            {
                if (profile.SessionCounter < item.StartFromSession) continue;
                if (item.AllowedCountries.Count > 0 && !item.AllowedCountries.Contains(country)) continue;
                if (AndroidNativeFunctions.isInstalledApp(item.PackageName)) continue;

                CrossPromoAppVO app = GetLocalApp(profile, item);
                if (app._InstallAccepted || app._IsRewarded) continue;
                if (item.MaxImpressions > 0 && app._Impressions >= item.MaxImpressions) continue;

                if (best == null || app._Priority > best._Priority)
                {
                    best = app;
                }
            }
            return best;
        }

        /// <summary>
        /// Counts one impression of the promo; null (nothing to show) is ignored.
        /// </summary>
        public void TrackShowCross(CrossPromoAppVO app)
        {
            if (app == null)
            {
                return;
            }
            app._Impressions++;
            UserModel.Instance.UserProfileVo.Save();
            AnalyticsWrapper.TrackCrossPromo(app._PackageName, "show", app._Impressions);
        }

        /// <summary>
        /// Pays the reward for the first accepted app that is now installed and shows it in
        /// PurchaseRewardPopup. False when there is nothing to pay.
        /// </summary>
        public bool TryToGetReward()
        {
            UserProfileVo profile = UserModel.Instance.UserProfileVo;
            foreach (CrossPromoAppVO app in profile.CrossPromoApps)
            {
                if (app._InstallAccepted && !app._IsRewarded && AndroidNativeFunctions.isInstalledApp(app._PackageName))
                {
                    long reward = app._LastServerReward * ProfileHelper.GetIncomecHourlyCreditsBasic();
                    app._IsRewarded = true;
                    profile.CrossPromoLastEndSession = profile.SessionCounter;

                    ScreenHolder.Instance.ShowScreen("PurchaseRewardPopup", reward, "Thank you for installing!\nHere is your reward!");
                    ProfileHelper.AddSoftCurrency(reward, CurrencyDispatcher.CROSS_PROMO);
                    AnalyticsWrapper.TrackCrossPromo(app._PackageName, "reward", app._Impressions);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The profile's record of the app, created when missing and refreshed from the server
        /// item.
        /// </summary>
        private static CrossPromoAppVO GetLocalApp(UserProfileVo profile, ServerCrossPromoItemVO item)
        {
            CrossPromoAppVO app = profile.CrossPromoApps.Find(x => x._PackageName == item.PackageName);
            if (app == null)
            {
                app = new CrossPromoAppVO { _PackageName = item.PackageName };
                profile.CrossPromoApps.Add(app);
            }
            app._UrlCustomLink = item.UrlCustomLink;
            app._LastServerReward = item.Reward;
            app._LastServerPictureURL = item.UrlPicture;
            app._Priority = item.Priority;
            app._AllowedCountries = item.AllowedCountries;
            return app;
        }
    }
}
