/*
 * Wraps one AdMob banner fixed to the bottom of the screen. The constructor creates the BannerView
 * and routes its SDK events to the AdUnit notifications. Show reveals a loaded banner or starts a
 * Load, and the first successful load also counts as a show. Hide destroys the view and nulls it,
 * so afterwards Show and Load return at once, Size gives 0, and IsLoaded and IsVisible give false.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

using Assets.Main.src.app.components.ads.config;

namespace Assets.Main.src.app.components.ads.banner
{
    public class AdMobBannerUnit : AdUnit
    {
        private BannerView bannerAd;
        /// <summary>
        /// Set by the first successful load so that OnShowed is reported only once per view; Hide
        /// clears it.
        /// </summary>
        private bool initialized;

        public AdMobBannerUnit(AdUnitSettings settings, bool isSmart) : base(settings, EAdType.Banner)
        {
            // SmartBanner is chosen when isSmart is true and the standard Banner size otherwise;
            // either one is anchored to the bottom.
            this.bannerAd = new BannerView(settings.Id, isSmart ? AdSize.SmartBanner : AdSize.Banner, AdPosition.Bottom);
            bannerAd.OnAdLoaded += HandleOnAdLoaded;
            bannerAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            bannerAd.OnAdClosed += HandleOnAdClosed;
            bannerAd.OnAdOpening += HandleOnAdOpening;
        }

        private void HandleOnAdOpening(object sender, EventArgs e)
        {
            AdsController.Helpers.DebugMessage("HandleOnAdOpening (" + e + ")");
        }

        private void HandleOnAdClosed(object sender, EventArgs e)
        {
            AdsController.Helpers.DebugMessage("HandleOnAdClosed (" + e + ")");
            OnClosed();
        }

        private void HandleOnAdLoaded(object sender, EventArgs args)
        {
            OnLoaded();
            // Only the first load after construction also reports OnShowed; later loads report
            // just OnLoaded.
            if (!initialized)
            {
                initialized = true;
                OnShowed();
            }
        }

        private void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            AdsController.Helpers.DebugMessage("HandleOnAdFailedToLoad (" + args.Message + ")");
            OnLoadFailed(args.Message);
        }

        public override void Show(string placement)
        {
            if (bannerAd == null)
                return;

            base.Show(placement);
            if (IsLoaded())
            {
                // A banner that is already visible gets no second bannerAd.Show or OnShowed.
                if (!IsVisible())
                {
                    bannerAd.Show();
                    OnShowed();
                }
            }
            else
            {
                Load();
            }
        }

        public override void Hide()
        {
            if (bannerAd == null)
                return;

            initialized = false;
            bannerAd.Hide();
            bannerAd.Destroy();
            bannerAd = null;
            base.Hide();
        }

        public override void Load()
        {
            if (bannerAd == null)
                return;

            if (!CanBeLoaded())
                return;

            if (!IsLoaded())
            {
                AdRequest request = new AdRequest.Builder().Build();
                bannerAd.LoadAd(request);
            }
            else
                return;

            // Reached only when a request was actually sent; an already loaded banner returns
            // earlier without calling base.Load.
            base.Load();
        }

        public override int Size()
        {
            if (bannerAd == null)
                return 0;

            // The pixel height is floored, so 131.7 becomes 131; a hidden banner takes no space.
            if (IsVisible())
                return Mathf.FloorToInt(bannerAd.GetHeightInPixels());
            else
                return 0;
        }

        public override bool IsLoaded()
        {
            return bannerAd != null && base.IsLoaded();
        }

        public override bool IsVisible()
        {
            return bannerAd != null && base.IsVisible();
        }

    }
}
