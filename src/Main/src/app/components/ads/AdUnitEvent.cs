namespace Assets.Main.src.app.components.ads
{
    /// <summary>
    /// Ad event for one unit, e.g. the rewarded unit that paid out; see AdsEvents.
    /// </summary>
    public delegate void AdUnitEvent(AdUnit adUnit);
}
