/*
 * Sets up the AdColony SDK with the app id and the zone id of every configured AdColony unit, read
 * from AdsController.Config, which must be filled before Init. An empty app id skips the SDK call,
 * but base.Init still runs.
 */
using System.Collections.Generic;

using Assets.Main.src.app.components.ads.config;

namespace Assets.Main.src.app.components.ads.networks
{
    public class SiteAdColony : AdNetworkSettings
    {
        public SiteAdColony(string id) : base(id, string.Empty,  ENetworkType.AdColony)
        {

        }

        public override void Init()
        {
            if (!string.IsNullOrEmpty(this.Id))
            {
                var appOptions = new AdColony.AppOptions();
                appOptions.AdOrientation = AdColony.AdOrientationType.AdColonyOrientationAll;

                List<string> zoneIds = new List<string>();
                foreach (var unit in AdsController.Config.Units)
                {
                    if (unit.NetworkType == ENetworkType.AdColony)
                        zoneIds.Add(unit.Id);
                }

                AdColony.Ads.Configure(this.Id, appOptions, zoneIds.ToArray());
            }

            base.Init();
        }
    }
}
