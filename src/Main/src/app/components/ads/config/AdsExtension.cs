/*
 * Supplies game rules that gate ads by type through CanShowAd and IsAdEnabled, plus an Update
 * tick. AdsExtensionDefault allows everything. AdsExtensionSlots blocks banners and interstitials
 * for players who own any product or are below a server-set level, and it also blocks banners in
 * early sessions or right after start. When Update is called, it periodically shows the allowed
 * banner and raises the canvas bottom by the banner's size.
 */
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.model.server;

namespace Assets.Main.src.app.components.ads.config
{
    public abstract class AdsExtension
    {
        public abstract void Update();
        public abstract bool CanShowAd(EAdType type);
        public abstract bool IsAdEnabled(EAdType type);
    }

    public class AdsExtensionDefault : AdsExtension
    {
        public AdsExtensionDefault() : base()
        {
        }

        public override bool CanShowAd(EAdType type)
        {
            return true;
        }

        public override bool IsAdEnabled(EAdType type)
        {
            return true;
        }

        public override void Update()
        {
        }
    }

    public class AdsExtensionSlots : AdsExtension
    {
        private float m_InitTime = float.MaxValue;
        /// <summary>
        /// The first refresh comes 16 s after construction and then every 2 s; float.MaxValue holds
        /// it off until Init runs.
        /// </summary>
        private float bannerTimer = float.MaxValue;

        public AdsExtensionSlots() : base()
        {
            Init();
            // A successful purchase hides the banner at once, and the periodic refresh keeps it
            // hidden because any owned product fails IsAdvertisementAllowed.
            ProfileHelper.SIGNAL_PURCHASE_SUCCESS.AddListener(OnPurchased);
        }

        private void OnPurchased()
        {
            AdsController.Instance.HideBanner();
        }

        private void Init()
        {
            m_InitTime = UnityEngine.Time.time;
            bannerTimer = m_InitTime + 16f;
        }

        public override bool CanShowAd(EAdType type)
        {
            if (type == EAdType.Banner)
            {
                return CanShowBanner();
            }
            else if (type == EAdType.Intersticial)
            {
                return IsAdvertisementAllowed();
            }

            // Every other type, including Rewarded and BannerSmart, is allowed here.
            return true;
        }

        public override bool IsAdEnabled(EAdType type)
        {
            return true;
        }

        private bool CanShowBanner()
        {
            // This runs first so that UserModel and its profile are null-checked before
            // IsBannerSaveZone reads them.
            if (!IsAdvertisementAllowed())
            {
                return false;
            }

            if (IsBannerSaveZone())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when the banner must stay hidden: a model is missing, there are too few
        /// sessions, or too little time has passed since Init. With a 30 s delay and Init at 2 s,
        /// banners are blocked until 32 s.
        /// </summary>
        private bool IsBannerSaveZone()
        {
            if (GameModel.Instance == null || GameModel.Instance._GameStateVo == null ||
                ServerModel.Instance == null || ServerModel.Instance.CurrentServerConfig == null)
            {
                return true;
            }

            if (UserModel.Instance.UserProfileVo.SessionCounter < ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.BannerSessionEnabled)
            {
                return true;
            }

            if (UnityEngine.Time.time < m_InitTime + ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.BannerDelayFromStart)
            {
                return true;
            }

            return false;
        }

        static bool IsAdvertisementAllowed()
        {
            if (UserModel.Instance == null || ServerModel.Instance == null || UserModel.Instance.UserProfileVo == null || ServerModel.Instance.CurrentServerConfig == null)
            {
                return false;
            }

            // A player at level 3 with a threshold of 5, or one owning any product, gets neither
            // banners nor interstitials.
            if (UserModel.Instance.UserProfileVo.ProductsOwnedList.Count > 0 || UserModel.Instance.UserProfileVo.PlayerLevel < ServerModel.Instance.CurrentServerConfig.ServerAdsConfig.InterestialPlayerLevelEnabled)
            {
                return false;
            }

            return true;
        }

        public override void Update()
        {
            if (UnityEngine.Time.time > bannerTimer)
            {
                bannerTimer = UnityEngine.Time.time + 2f;
                RefreshBanner();
            }
        }

        private void RefreshBanner()
        {
            // A refused check leaves any banner that is already visible as it is.
            if (CanShowAd(EAdType.Banner))
            {
                AdsController.Instance.ShowBanner();
                // Lifts the canvas bottom by the size AdsController reports for the banner, so the
                // UI sits above it.
                CanvasScalerCustom.Instance._ShiftYBottom = AdsController.Instance.BannerSize();
                CanvasScalerCustom.Instance.Refresh();
            }
        }
    }
}
