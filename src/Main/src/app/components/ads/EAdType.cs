namespace Assets.Main.src.app.components.ads
{
    /// <summary>
    /// Ad formats. The code spells the interstitial both ways, so Interstitial is the same value
    /// as Intersticial.
    /// </summary>
    public enum EAdType
    {
        Banner,
        BannerSmart,
        Intersticial,
        Interstitial = Intersticial,
        Rewarded
    }
}
