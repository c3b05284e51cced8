using Assets.Main.src.app.components.ads;
using Assets.Main.src.app.components.ads.config;
using Assets.Main.src.app.components.ads.dummy;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Assets.Main.src.app.components.ads {
public class AdsHelper {
	private Dictionary<string, float> Timers = new Dictionary<string, float>(); //casove limity, timery - pole casu a posunu ve floatu
	private bool RewardedHasBeenReady = true; //benchmark za usetrene peniezy - urci, jestli je tu nova volna reklama
	
	public void DebugMessage(string message){
		if (AdsController.Config.DebugLog) {
			Debug.Log("ADS: " + message);
		}
	}

	private bool IsInitSetupError(){
		var hasError = false;
		if (AdsController.Instance == null) {
			Debug.LogError ("AdsController instance not found!");
			return true;
		}
		if (AdsController.Instance.AdCanvas == null) {
			Debug.LogWarning ("Invalid AdCanvas setup!");
			hasError = true;
		}
		if (AdsController.Instance.AdDummyPrefab == null) {
			Debug.LogWarning ("Invalid DummyAd prefab!");
			hasError = true;
		}
		return hasError;
	}

	/// <summary>
	/// Returns a dummy when the Id is empty or when running in the editor, but only if AdCanvas,
	/// AdDummyPrefab and Instance are set up; otherwise it always calls ToAdUnit.
	/// </summary>
	public AdUnit CreateUnitFromSettings(AdUnitSettings setting){ //inicializacni metoda, ktera rozhoduje, jestli je to reklama nebo prazdy initiator
		var createErr = IsInitSetupError ();
		var isSmart = setting.TypeAd == EAdType.BannerSmart;
		if (!createErr) {
			if (String.IsNullOrEmpty (setting.Id) || Application.isEditor) {
				DebugMessage ("Using DummyAd for " + setting.TypeAd + " " + setting.NetworkType);
				return new AdDummy (setting, isSmart); //pokud je prazdny -> dummy
			}
		}
		return setting.ToAdUnit (); //jinak init original
	}

	public void RegisterTimer(string timerName){
		// -600 puts the last use ten minutes before startup, so no zone or benchmark rate up to
		// 600 s blocks the first show.
		Timers[timerName] = -600; //inicializuje default time;
	}

	public void UseZone(string timerName) { //update time nastavi na aktualni cas
		Timers[timerName] = Time.realtimeSinceStartup;
	}

	//fce overi, jestli je aktualni cas mensi, nez [timer + offset]
	public bool IsInSaveZone(string timerName, string zone) {
		if (String.IsNullOrEmpty (zone)) {
			return false; //na nulla - reset
		}
		var maxTime = Timers [timerName];
		if (AdsController.Config.SafeZones.ContainsKey (zone)) {
			maxTime += AdsController.Config.SafeZones[zone];
		}
		return Time.realtimeSinceStartup < maxTime;
	}

	public float SafeZoneElapsed(string timerName) {
		return Time.realtimeSinceStartup - Timers[timerName];
	}

	//zobrazovaci benchmark (mereni cen) - udalost volana adunit v Show, sbira se pouze pro intersticial mimo safe-zone
	public bool RealBenchmarkReady(EAdType type, string position){
		var timerId = (AdsEvents.BENCHMARK_REAL_TIMER + type).ToString();
		if (type==EAdType.Intersticial && !IsInSaveZone (timerId, position)) {
			UseZone (timerId);
			return true;
		}
		return false;
	}

	//ziskovaci benchmark (usetreni dolaru) - udalost primarne pro otetreni o rewards, sbira se jak z intersticiu, tak z chybejicich reklam.
	public bool VirtualBenchmarkReady(EAdType adType){
		var timerId = (AdsEvents.BENCHMARK_VIRTUAL_TIMER + adType).ToString();
		// Example: with AdBenchmarkRate 60, an interstitial request at t=100 fires and the next
		// one fires only after t=160.
		if (adType==EAdType.Intersticial && SafeZoneElapsed (timerId) > AdsController.Config.AdBenchmarkRate) {
			UseZone (timerId);
			return true;
		} else if (adType == EAdType.Rewarded) {
			var isRewardedReady = AdsController.Instance.IsReadyAny (EAdType.Rewarded);
			if (!RewardedHasBeenReady) {
				RewardedHasBeenReady = isRewardedReady; //pokud se meni ice z ready na! (uvolni se volna reklama) - true
				return RewardedHasBeenReady;
			} else {
				RewardedHasBeenReady = isRewardedReady; //prepocitani jestli je reklama ready nebo ne, ale false -> nemeni se, uz je tam pouzita	
				return true; //a reklama uz je non-ready
			}
		}
		return false;
	}

	/// <summary>
	/// Picks one concrete AdsConfig subclass at random, weighted by Probability. It returns null
	/// when the weights do not sum to approximately 1.
	/// </summary>
	public AdsConfig SelectConfig(){ //vraci proporcionalni hod konfigurace, ktera se ma zobrazit (eg, kdyz je vypnuty rewarded - priste to hodi...)

		//vyber vsechny config-kandidaty z config.assembly
		var confPool = Assembly.GetAssembly (typeof (AdsConfig)).GetTypes ()
			.Where (t => t.IsSubclassOf (typeof (AdsConfig)) && !t.IsAbstract)
			.Select (t => (AdsConfig)Activator.CreateInstance (t)).OrderBy (t => t.Probability).ToList();

		//zjistit pravdepodobnost rozdeleni a hod
		var totalProbability = 0f;
		var hod = UnityEngine.Random.value;
		var currThresh = 0f;
		foreach (var config in confPool) { //logs info
			totalProbability += config.Probability;
			Debug.Log("ADS: Config found: " + config.GetType().Name + " (probability: " + config.Probability + ")");
		}

		//oznamit rozdeleni a spravnost
		if(!Mathf.Approximately(totalProbability, 1f)){
			Debug.LogError("ADS: Spatne nastaveni disribuce configu! (totalProbability: " + totalProbability + ")");
		} else{
			foreach (var config in confPool) {
				// Example: weights 0.3 and 0.7 with a roll of 0.5: 0.5 > 0.3, so the threshold
				// becomes 0.3, and 0.2 <= 0.7 selects the second.
				if(hod - currThresh <= config.Probability){
					Debug.Log("ADS: " + config.GetType().Name + " selected.");
					return config;
				}
				currThresh += config.Probability;
			}
		}

		return null;
	}

	public void SwitchDebug(){ //prepina stav debuggeru...
		// Both flags flip together: if either one is off, both turn on.
		bool active = AdsController.Config.DebugGui && AdsController.Config.DebugLog;
		Debug.Log("ADS: DebugGui: " + AdsController.Config.DebugGui + " -> " + !active);
		Debug.Log("ADS: DebugLog: " + AdsController.Config.DebugLog + " -> " + !active);
		AdsController.Config.DebugGui = !active;
		AdsController.Config.DebugLog = !active;
	}
}
}
