/*
 * Settings for an AdColony zone that build the matching ad unit. ToAdUnit maps Intersticial and
 * Rewarded to AdColony units and returns null for every other type.
 */
using Assets.Main.src.app.components.ads.interest;
using Assets.Main.src.app.components.ads.rewarded;

namespace Assets.Main.src.app.components.ads.units
{
    public class AdColonyUnit : AdUnitSettings
    {
        public AdColonyUnit(string id, EAdType type, int priority) : base(id, type, priority, ENetworkType.AdColony)
        {
            Id = id;
            TypeAd = type;
            Priority = priority;
        }

        public override AdUnit ToAdUnit()
        {
            AdUnit adUnit = null;
            // BannerSmart has no case here, so null is returned, yet TypeAd is still rewritten to
            // Banner below.
            bool isSmart = TypeAd == EAdType.BannerSmart;
            switch (TypeAd)
            {
                case EAdType.Intersticial:
                    adUnit = new AdColonyInterestUnit(this);
                    break;
                case EAdType.Rewarded:
                    adUnit = new AdColonyRewardedUnit(this);
                    break;
            }
            if (isSmart) TypeAd = EAdType.Banner;
            return adUnit;
        }
    }
}
