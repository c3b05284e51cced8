/*
 * Wraps one AdMob interstitial created once in the constructor and forwards its load, failure,
 * opening and close events to the AdUnit notifications. Show displays the ad when the SDK reports
 * it loaded and otherwise only starts a Load. Load skips the request when an ad is already loaded
 * or CanBeLoaded refuses.
 */
using System;

using GoogleMobileAds.Api;

namespace Assets.Main.src.app.components.ads.interest
{
    public class AdMobInterestUnit : AdUnit
    {
        private InterstitialAd interstitialAd;

        public AdMobInterestUnit(AdUnitSettings settings) : base(settings, EAdType.Intersticial)
        {
            this.interstitialAd = new InterstitialAd(settings.Id);
            interstitialAd.OnAdLoaded += HandleOnAdLoaded;
            interstitialAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            interstitialAd.OnAdOpening += HandleOnAdOpened;
            interstitialAd.OnAdClosed += HandleOnAdClosed;
        }

        void HandleOnAdLoaded(object sender, EventArgs args)
        {
            this.OnLoaded();
        }

        void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            this.OnLoadFailed(args.Message);
        }

        void HandleOnAdOpened(object sender, EventArgs args)
        {
            this.OnShowed();
        }

        void HandleOnAdClosed(object sender, EventArgs args)
        {
            this.OnClosed();
        }

        public override void Show(string placement)
        {
            base.Show(placement);
            if (this.IsLoaded())
            {
                this.interstitialAd.Show();
            }
            else
            {
                // Nothing is shown on this call; the ad becomes ready through HandleOnAdLoaded and
                // needs another Show.
                this.Load();
                return;
            }
        }

        public override void Load()
        {
            if (!CanBeLoaded())
                return;

            if (!IsLoaded())
            {
                AdRequest request = new AdRequest.Builder().Build();
                interstitialAd.LoadAd(request);
            }
            else
                return;

            // Reached only after a request was sent.
            base.Load();
        }

        public override bool IsLoaded()
        {
            return interstitialAd != null && interstitialAd.IsLoaded();
        }

        public override bool IsVisible()
        {
            return interstitialAd != null && base.IsVisible();
        }
    }
}
