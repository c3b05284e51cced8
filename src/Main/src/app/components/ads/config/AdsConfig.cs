/*
 * Holds the tunable settings of the ad system as public fields: reload switches, debug and test
 * flags, timings in seconds, safe-zone sizes keyed by the ZONE constants, and the network and unit
 * lists a subclass fills in. The initializers here are defaults that a subclass constructor may
 * replace, as the default config does for IntervalPerFail (4 here, 2 there).
 */
using System.Collections.Generic;

using Assets.Main.src.app.components.ads.networks;
using Assets.Main.src.app.components.ads.units;

using Assets.Main.src.app.components.ads.config;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.model.server;


namespace Assets.Main.src.app.components.ads.config
{
    public abstract class AdsConfig
    {
        public const string ZONE_DEFAULT = "ZONE_DEFAULT";
        public const string ZONE_BACKBUTTON = "ZONE_BACKBUTTON";
        public const string ZONE_EXITGAME = "ZONE_EXITGAME";

        public bool ReloadOnClose;
        public bool ReloadOnFail;
        public bool ReloadOnShowFail;

        public bool DebugGui;
        public bool DebugLog;
        public bool TestAds;

        public float Probability = 1;
        public float GracePeriod = 5f;
        public float ReloadIntervalMin = 20f;
        public float ReloadIntervalMax = 60f;
        public float IntervalPerSuccess = 20f;
        public float IntervalPerFail = 4f;
        public float AdBenchmarkRate = 60f;

        public Dictionary<string, float> SafeZones;
        public List<AdNetworkSettings> Networks;
        public List<AdUnitSettings> Units;
        public AdsExtension Extension;
    }
}
