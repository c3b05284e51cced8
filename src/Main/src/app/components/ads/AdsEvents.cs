/*
 * Static events that report when ads are shown, benchmarked and rewarded, together with the
 * instance methods that raise them. The constructor registers two benchmark timers for each
 * EAdType name through AdsController.Helpers, so Helpers must already exist when it runs. Each
 * raise method checks its event for null before invoking it.
 */
using Assets.Main.src.app.components.ads;
using System;

namespace Assets.Main.src.app.components.ads {
public class AdsEvents {

	public const string BENCHMARK_VIRTUAL_TIMER = "EVENTS_VIRTUAL_BENCHMARK_";
	public const string BENCHMARK_REAL_TIMER = "EVENTS_REAL_BENCHMARK_";

	public static event AdTypeEvent OnAdShow;
	public static event AdTypeEvent OnAdBenchmarkVirtual;
	public static event AdTypeEvent OnAdBenchmarkReal;
	public static event AdTypeEvent OnAdShowed;
	public static event AdTypeEvent OnAdShown;
	public static event AdUnitEvent OnAdRewarded;

	/// <summary>
	/// Timer ids are a prefix plus the enum name, for example EVENTS_REAL_BENCHMARK_Intersticial.
	/// These match the ids that AdsHelper builds when it checks a benchmark.
	/// </summary>
	public AdsEvents(){
		//preregistrovat timery
		foreach (string myfam in Enum.GetNames(typeof(EAdType))) {
			AdsController.Helpers.RegisterTimer ((BENCHMARK_VIRTUAL_TIMER + myfam));
			AdsController.Helpers.RegisterTimer ((BENCHMARK_REAL_TIMER + myfam));
		}
	}

	public void OnShow(EAdType type, string position){
		//benchmark {virtual} 
		if (OnAdBenchmarkVirtual!=null && AdsController.Helpers.VirtualBenchmarkReady(type)){
			OnAdBenchmarkVirtual(type, position);
		}

		if (OnAdShow!=null){
			OnAdShow(type, position);
		}
	}

	public void OnShowBenchmark(EAdType type, string position){
		//benchmark {real}
		if (type != EAdType.Banner && OnAdBenchmarkReal != null && AdsController.Helpers.RealBenchmarkReady (type, position)) {
			OnAdBenchmarkReal(type, position);
		}
	}

	public void OnShowed(EAdType type, string position){
		if (OnAdShowed != null){
			OnAdShowed(type, position);
		}
	}

	public void OnShown(EAdType type, string position){
		if(OnAdShown!=null){
			OnAdShown(type, position);
		}
	}
	
	public void OnRewarded(AdUnit adUnit){
		AdsController.Helpers.DebugMessage ("OnRewarded: " + adUnit.settings.NetworkType + " ("+adUnit.settings.Id+")");
		if(OnAdRewarded!=null){
			OnAdRewarded(adUnit);
		}
	}

}
}
