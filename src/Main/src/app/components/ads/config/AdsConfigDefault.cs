using System.Collections.Generic;

using Assets.Main.src.app.components.ads.networks;
using Assets.Main.src.app.components.ads.units;

namespace Assets.Main.src.app.components.ads.config
{
    /// <summary>
    /// The shipped configuration. Both Unity units take priority 0, with AdColony as priority 1 for
    /// interstitials and rewarded ads.
    /// </summary>
    public class AdsConfigDefault : AdsConfig
    {
        public AdsConfigDefault()
        {
            // GENERAL CONFIG

            Probability = 1.0f;
            ReloadOnClose = true;
            ReloadOnFail = false;
            ReloadOnShowFail = false;

            // TIMER CONFIG (seconds)
            GracePeriod = 5f;           // Is the time that the system will not load/show any ad after the start of the game (Avoid to show ad on the loading screen and between the loading and the first gameview.)
            ReloadIntervalMin = 20f;
            ReloadIntervalMax = 60f;
            IntervalPerSuccess = 20f;
            // Tighter than the base class default of 4 seconds.
            IntervalPerFail = 2f;
            AdBenchmarkRate = 60f;

            DebugGui = false;
            DebugLog = false;

            TestAds = false;

            // Each zone name maps to a number. The zones here cover default play, the back button
            // and exiting the game.
            SafeZones = new Dictionary<string, float>()
            {
                { AdsConfig.ZONE_DEFAULT, 70 },
                { AdsConfig.ZONE_BACKBUTTON, 30 },
                { AdsConfig.ZONE_EXITGAME, 15 }
            };

            Networks = new List<AdNetworkSettings>()
            {
                new SiteUnityAds("UNITY_ADS_GAME_ID"),
                new SiteAdMob("ADMOB_APP_ID"),
                new SiteAdColony("ADCOLONY_APP_ID"),
            };

            Units = new List<AdUnitSettings>()
            {
                new UnityUnit("video2", EAdType.Intersticial, 0),
                new AdColonyUnit("ADCOLONY_INTERSTITIAL_ZONE_ID", EAdType.Intersticial, 1),

                new UnityUnit("rewarded2", EAdType.Rewarded, 0),
                new AdColonyUnit("ADCOLONY_REWARDED_ZONE_ID", EAdType.Rewarded, 1),
                new AdMobUnit("ADMOB_BANNER_UNIT_ID", EAdType.BannerSmart, 0),
                new AdMobUnit("ADMOB_BANNER_UNIT_ID", EAdType.Banner, 1)
            };

            Extension = new AdsExtensionSlots();
        }
    }
}
