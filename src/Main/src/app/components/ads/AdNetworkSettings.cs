/*
 * Base for per-network ad settings holding the network's id, security id and type; Init only
 * writes a debug message naming the concrete class and id.
 */
namespace Assets.Main.src.app.components.ads
{
    public abstract class AdNetworkSettings 
    {
        public string Id;
        public string SecurityId;
        public ENetworkType NetworkType;

        protected AdNetworkSettings(string id, string securityId, ENetworkType networkType)
        {
            Id = id;
            SecurityId = securityId;
            NetworkType = networkType;
        }

        public virtual void Init()
        {
            AdsController.Helpers.DebugMessage("Init: " + GetType().Name + " (" + Id + ")");
        }
    }
}
