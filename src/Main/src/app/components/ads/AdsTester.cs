/*
 * Holds a debug overlay and the simulated timings used for dummy ads. InitButtons must run after
 * the controller has filled its active units. It builds a list of ButtonGui rows: five fixed
 * controls followed by one row for each unit. OnGUI then draws a collapse toggle, the reload and
 * safe-zone status labels, and the buttons, which fire their actions when clicked. Unit buttons
 * are recoloured from their unit's state at most once per second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Main.src.app.components.ads {
public class AdsTester{

	#region config
	public float INTEREST_DURATION = 4;
	public float REWARDED_DURATION = 8;
	public float BANNER_DURATION = 30;
	public float LOAD_TIME_MAX = 8;

	public float LOAD_TIME_MIN = 0;
	public float LOAD_SUCC_PROBABILITY = 0.5f;

	#endregion

	#region internals
	private Texture2D defaultTex;
	private float NextUpdate;
	private bool ShowGui;
	private bool Initialized;
	/// <summary>
	/// Button sizes are taken from the screen size when the tester is constructed.
	/// </summary>
	private float ButtonWidth = 0.32f * Screen.width;
	private float ButtonHeight = 0.06f * Screen.height;
	private List<ButtonGui> Buttons = new List<ButtonGui>();
	#endregion

	/// <summary>
	/// Any type other than Intersticial or Rewarded, banners included, gets BANNER_DURATION.
	/// </summary>
	public float GetDuration(EAdType myType) {
		if (myType == EAdType.Intersticial) {
			return INTEREST_DURATION;
		} else if (myType == EAdType.Rewarded) {
			return REWARDED_DURATION;
		} else {
			return BANNER_DURATION;
		}
	}

	/// <summary>
	/// With the defaults, this gives a random load time between 0 and 8 seconds.
	/// </summary>
	public float GetLoadTime(){
		return UnityEngine.Random.Range (LOAD_TIME_MIN, LOAD_TIME_MAX);
	}

	public void InitButtons(){
		Buttons = new List<ButtonGui> ();
		var units = AdsController.Instance.GetActiveUnits ();
		// Setting the controller timer to 1 second makes its Update run the reload cycle about one
		// second later.
		AddButton ("Invoke Reload", null, delegate {
			AdsController.Instance.ResetTimer(1);
		});
		AddButton ("Show Intersticial", null, delegate {
			AdsController.Instance.ShowIntersticial ("ZONE_EXITGAME");
		});
		AddButton ("Show Rewarded", null, delegate {
			AdsController.Instance.ShowRewarded (delegate() {
				AdsController.Helpers.DebugMessage ("MY CALLBACK HIT");
			});
		});
		AddButton ("Show Banner", null, delegate {
			AdsController.Instance.ShowBanner ();
		});
		AddButton ("Hide Banner", null, delegate {
			AdsController.Instance.HideBanner ();
		});
		for (int i = 0; i < units.Count; i++) {
			var u = units[i];
			var set = u.settings;
			var typerep = set.TypeAd.ToString ();
			var idrep = "dummy";
			// Units without an id are labelled "dummy"; otherwise the label uses the last four
			// characters of the id.
			if (!String.IsNullOrEmpty (set.Id)) {
				idrep = set.Id.Substring(set.Id.Length-4);
			}
			// The label is the priority, the network, the first letter of the ad type and the id
			// tail, for example "0 dummy B dummy".
			AddButton (set.Priority + " " + set.NetworkType + " " + typerep.Substring(0,1) + " " + idrep, u, delegate {
				// Calls Show on the unit directly, so the controller's safe-zone and extension
				// checks do not apply; interstitials pass the exit-game zone.
				u.Show(set.TypeAd == EAdType.Intersticial ? "ZONE_EXITGAME": null);
			});
		}
		Initialized = true;
	}

	public void OnGUI(){
		if (!Initialized || !AdsController.Config.DebugGui) {
			return;
		}
		if (defaultTex == null){ //init textury 
			defaultTex = new Texture2D(4, 4);
		}
		// A square toggle in the top-left corner collapses or expands everything else.
		if (GUI.Button (new Rect (10, 10, ButtonHeight, ButtonHeight), ShowGui ? "▲" : "▼")) {
			ShowGui = !ShowGui;
		}
		if (ShowGui){
			GUI.skin.label.fontSize = Screen.width / 40;
			GUI.Label (new Rect (ButtonHeight+10, 10, ButtonWidth, ButtonHeight+10), String.Format("NextReload: {0:0.0} ({1:0})", AdsController.Instance.TimerRemaining(), AdsController.Instance.ReloadInterval));
			GUI.Label (new Rect (ButtonWidth+ButtonHeight+10, 10, ButtonWidth, ButtonHeight+10), String.Format("SafeZone: {0:0.0} {1}", AdsController.Helpers.SafeZoneElapsed(AdsController.SAFE_ZONE_TIMER_ID), ReadySafeZones()));
	
			foreach (var button in Buttons) {
				GUI.backgroundColor = button.drawColor;
				GUI.skin.button.normal.background = defaultTex;					
				GUI.skin.button.fontSize = Screen.width / 40;
				if(GUI.Button(button.rec, button.context)){
					button.action();
				}
			}
			// Limits colour refreshes to once per second instead of on every OnGUI call.
			if (Time.realtimeSinceStartup > NextUpdate) {
				NextUpdate = Time.realtimeSinceStartup + 1;
				RenewColor ();
			}
		}
	}

	private string ReadySafeZones(){
		var ret = "[";
		var elapsed = AdsController.Helpers.SafeZoneElapsed(AdsController.SAFE_ZONE_TIMER_ID);
		foreach (var zone in AdsController.Config.SafeZones) {
			// Writes one mark per configured zone: "|" once the shared safe-zone timer has passed
			// that zone's offset, otherwise a space. With 30 seconds elapsed and zones of 20 and
			// 60, the result is "[| ]".
			ret += elapsed > zone.Value ? "|" : " ";
		}
		return ret + "]";
	}

	private void RenewColor(){
		foreach (var button in Buttons) {
			// Fixed controls have no targetAd and stay grey. Unit buttons turn green when visible,
			// yellow when loaded and red otherwise.
			if (button.targetAd != null) {
				if (button.targetAd.IsVisible ()) {
					button.drawColor = Color.green;
				} else if (button.targetAd.IsLoaded ()) {
					button.drawColor = Color.yellow;
				} else {
					button.drawColor = Color.red;
				}
			}
		}
	}

	//element for internals
	internal class ButtonGui{
		public Rect rec;
		public string context;
		public Color drawColor = Color.grey;
		public Action action;
		public AdUnit targetAd;
		public ButtonGui(Rect rec, string context, AdUnit targetAd, Action action){
			this.rec = rec;
			this.context = context;
			this.action = action;
			this.targetAd = targetAd;
		}
	}

	private void AddButton(string text, AdUnit unit, Action action) {
		// Each new row is placed at y = (1 + existing count) * 1.25 * ButtonHeight + 10, which
		// leaves the top row for the toggle and labels. With ButtonHeight 60, the first button
		// sits at y 85.
		Buttons.Add (new ButtonGui (new Rect(10, (1+Buttons.Count) * (ButtonHeight*1.25f) + 10, ButtonWidth, ButtonHeight), text, unit, action));
	}
}
}
