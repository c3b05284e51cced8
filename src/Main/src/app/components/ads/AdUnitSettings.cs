/*
 * Serializable settings for one configured ad unit (id, format, priority, network), which
 * subclasses turn into a live AdUnit.
 */
using System.Linq;

namespace Assets.Main.src.app.components.ads {
	using UnityEngine;
	[System.Serializable]
	public abstract class AdUnitSettings {
		public string Id;
		public EAdType TypeAd;
		public int Priority;
		public ENetworkType NetworkType;

		protected AdUnitSettings(string id, EAdType type, int priority, ENetworkType networkType){
			this.Id = id;
			this.TypeAd = type;
			this.Priority = priority;
			this.NetworkType = networkType;
		}

		public abstract AdUnit ToAdUnit();

		internal AdNetworkSettings GetNetworkSetings(){
			// Finds the config network entry with a matching NetworkType; Config must be set, and
			// First throws when no entry matches.
			return AdsController.Config.Networks.First (n => n.NetworkType == this.NetworkType);
		}
	}
}
