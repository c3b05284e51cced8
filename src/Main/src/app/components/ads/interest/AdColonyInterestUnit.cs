/*
 * Wraps one AdColony interstitial zone. The SDK's static events fire for every zone, so each
 * handler acts only when the ad's zone matches settings.Id. A filled request stores the ad and
 * reports OnLoaded. Closing or expiry reports OnClosed, and a close also drops the stored ad so
 * the next Show starts a new request.
 */
namespace Assets.Main.src.app.components.ads.interest
{
    public class AdColonyInterestUnit : AdUnit
    {
        private AdColony.InterstitialAd interstitialAd;

        public AdColonyInterestUnit(AdUnitSettings settings) : base (settings,EAdType.Intersticial)
        {
            AdColony.Ads.OnRequestInterstitial += HandleOnAdRequested;
            // An expiring ad is reported as closed; IsLoaded already treats an expired ad as not
            // loaded.
            AdColony.Ads.OnExpiring += HandleOnAdExpiring;
            AdColony.Ads.OnClosed += HandleOnAdClosed;
            AdColony.Ads.OnOpened += HandleOnAdOpened;
            AdColony.Ads.OnRequestInterstitialFailedWithZone += HandleOnAdLoadFailed;
        }

        private void HandleOnAdExpiring(AdColony.InterstitialAd obj)
        {
            if (obj.ZoneId == this.settings.Id)
            {
                this.OnClosed();
            }
        }

        private void HandleOnAdRequested(AdColony.InterstitialAd requestedAd)
        {
            if (requestedAd.ZoneId == this.settings.Id)
            {
                this.interstitialAd = requestedAd;
                this.OnLoaded();
            }
        }

        private void HandleOnAdLoadFailed(string id)
        {
            if (id == this.settings.Id)
            {
                this.OnLoadFailed("HandleOnAdLoadFailed");
            }
        }

        private void HandleOnAdOpened(AdColony.InterstitialAd obj)
        {
            if (obj.ZoneId == this.settings.Id)
            {
                this.OnShowed();
            }
        }

        private void HandleOnAdClosed(AdColony.InterstitialAd obj)
        {
            if (obj.ZoneId == this.settings.Id)
            {
                this.interstitialAd = null;
                this.OnClosed();
            }
        }

        public override void Show(string placement)
        {
            base.Show(placement);
            if (this.IsLoaded())
            {
                AdColony.Ads.ShowAd(this.interstitialAd);
            }
            else
            {
                // With nothing loaded, Show only requests an ad, and a later Show is needed to
                // display it.
                this.Load();
                return;
            }
        }

        public override void Load()
        {
            if (!this.CanBeLoaded())
                return;

            if (!this.IsLoaded())
            {
                // The filled ad arrives later through HandleOnAdRequested.
                AdColony.Ads.RequestInterstitialAd(this.settings.Id, null);
            }
            else
                return;

            base.Load();
        }

        public override bool IsLoaded()
        {
            return this.interstitialAd != null && !this.interstitialAd.Expired;
        }

        public override bool IsVisible()
        {
            return this.interstitialAd != null && base.IsVisible();
        }
    }
}
