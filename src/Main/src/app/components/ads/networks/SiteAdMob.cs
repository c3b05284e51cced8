/*
 * Starts the AdMob SDK with the app id when one is set; base.Init runs either way.
 */
using GoogleMobileAds.Api;

namespace Assets.Main.src.app.components.ads.networks
{
    public class SiteAdMob : AdNetworkSettings
    {
        public SiteAdMob(string id) : base(id, string.Empty, ENetworkType.AdMob)
        {
            
        }

        public override void Init()
        {
            if (!string.IsNullOrEmpty(this.Id))
            {
                MobileAds.Initialize(this.Id);
            }

            base.Init();
        }
    }
}
