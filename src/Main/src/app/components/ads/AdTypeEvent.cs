namespace Assets.Main.src.app.components.ads
{
    /// <summary>
    /// Ad event for a format and the zone (position) it was requested for; see AdsEvents.
    /// </summary>
    public delegate void AdTypeEvent(EAdType type, string position);
}
