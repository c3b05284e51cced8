/*
 * Settings for an AdMob ad unit that build the interstitial, rewarded or banner unit for its type,
 * and return null for any other type. When AdsController.Config.TestAds is set, Id is replaced
 * with a fixed test unit id before the unit is built.
 */
using Assets.Main.src.app.components.ads.banner;
using Assets.Main.src.app.components.ads.interest;
using Assets.Main.src.app.components.ads.rewarded;

namespace Assets.Main.src.app.components.ads.units
{
    public class AdMobUnit : AdUnitSettings
    {

        public AdMobUnit(string id, EAdType type, int priority) : base(id, type, priority, ENetworkType.AdMob)
        {
            Id = id;
            TypeAd = type;
            Priority = priority;
        }

        public override AdUnit ToAdUnit()
        {
            AdUnit adUnit = null;
            bool isSmart = TypeAd == EAdType.BannerSmart;
            var isTest = AdsController.Config.TestAds;
            switch (TypeAd)
            {
                case EAdType.Interstitial:
                    // This overwrites Id on the settings object itself, so the test id remains
                    // after the call.
                    if (isTest) Id = "ca-app-pub-3940256099942544/1033173712";
                    adUnit = new AdMobInterestUnit(this);
                    break;
                case EAdType.Rewarded:
                    if (isTest) Id = "ca-app-pub-3940256099942544/5224354917";
                    adUnit = new AdMobRewardedUnit(this);
                    break;
                case EAdType.Banner:
                case EAdType.BannerSmart:
                    if (isTest) Id = "ca-app-pub-3940256099942544/6300978111";
                    // isSmart tells the banner unit whether it was configured as BannerSmart.
                    adUnit = new AdMobBannerUnit(this, isSmart);
                    break;
            }
            // This runs after construction, so a later ToAdUnit call would take the Banner path
            // with isSmart false.
            if (isSmart) TypeAd = EAdType.Banner;
            return adUnit;
        }
    }
}
