/*
 * Starts Unity Ads only on supported platforms, when the SDK is not yet initialized and the game
 * id is non-empty, using test mode when the config's TestAds is set; base.Init runs regardless.
 */
using UnityEngine.Advertisements;

namespace Assets.Main.src.app.components.ads.networks
{
    public class SiteUnityAds : AdNetworkSettings
    {
        public SiteUnityAds(string id) : base(id, string.Empty ,ENetworkType.Unity)
        {

        }
        
        public override void Init()
        {
            if (Advertisement.isSupported && !Advertisement.isInitialized && !string.IsNullOrEmpty(this.Id))
            {
                Advertisement.Initialize(this.Id, AdsController.Config.TestAds);
            }

            base.Init();
        }
    }
}
