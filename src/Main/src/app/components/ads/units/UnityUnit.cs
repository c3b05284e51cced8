/*
 * Settings for a Unity Ads placement that build the interstitial, rewarded or banner unit matching
 * TypeAd.
 */
using Assets.Main.src.app.components.ads.banner;
using Assets.Main.src.app.components.ads.interest;
using Assets.Main.src.app.components.ads.rewarded;

namespace Assets.Main.src.app.components.ads.units
{
    public class UnityUnit : AdUnitSettings
    {
        public UnityUnit(string id, EAdType type, int priority) : base(id, type, priority, ENetworkType.Unity)
        {
            Id = id;
            TypeAd = type;
            Priority = priority;
        }

        /// <summary>
        /// BannerSmart is built as a banner unit, and TypeAd then becomes Banner.
        /// </summary>
        public override AdUnit ToAdUnit()
        {
            AdUnit adUnit = null;
            bool isSmart = TypeAd == EAdType.BannerSmart;
            // Types without a case leave adUnit null, and null is returned.
            switch (TypeAd)
            {
                case EAdType.Interstitial:
                    adUnit = new UnityInterestUnit(this);
                    break;
                case EAdType.Rewarded:
                    adUnit = new UnityRewardedUnit(this);
                    break;
                case EAdType.Banner:
                case EAdType.BannerSmart:
                    // No smart flag is passed, so a BannerSmart entry yields the same kind of unit
                    // as a plain Banner.
                    adUnit = new UnityBannerUnit(this);
                    break;
            }
            // After this change, a repeated ToAdUnit call sees Banner and builds another
            // UnityBannerUnit.
            if (isSmart) TypeAd = EAdType.Banner;
            return adUnit;
        }
    }
}
