namespace Assets.Main.src.app.components.ads
{
    /// <summary>
    /// Ad networks a unit or network setting belongs to; dummy is the simulated editor ad.
    /// </summary>
    public enum ENetworkType
    {
        AdMob,
        Unity,
        AdColony,
        dummy
    }
}
