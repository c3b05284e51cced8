using Assets.Main.src.app.components.ads;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Main.src.app.components.ads {
/// <summary>
/// Singleton that owns every ad unit, the per-format priority cursor and the adaptive reload timer;
/// only the first instance to run Awake becomes Instance, and later ones set up nothing.
/// </summary>
public class AdsController : MonoBehaviour{

	public const string SAFE_ZONE_TIMER_ID = "SAFE_ZONE";
	public static AdsController Instance;
	public static AdsHelper Helpers;
	public static AdsEvents Events;
	public static Assets.Main.src.app.components.ads.config.AdsConfig Config;
	public Assets.Main.src.app.components.ads.dummy.AdDummyMono AdDummyPrefab;
	public Transform AdCanvas; //parent pro vsechny ad-instance
	
	public bool IsInitialized { get; private set; }
	public float ReloadInterval { get; private set; }
	public AdUnit LastRewarded { get; set; }

	public AdsTester Tester = new AdsTester();

	/// <summary>
	/// The order follows the config sorted by Priority, so for any format the lower priorities come
	/// earlier in this list.
	/// </summary>
	private List<AdUnit> ActiveUnits = new List<AdUnit>(); //komplet zdroj vsech ad-units (adcontroller, mediazace)
	private List<EAdType> ActiveTypes = new List<EAdType>(); //vsechny spravovane formaty
	/// <summary>
	/// Holds one entry per type in ActiveTypes, set when the first unit of that type is added;
	/// indexing a type with no units throws KeyNotFoundException.
	/// </summary>
	private Dictionary<EAdType, int> CurrPriority = new Dictionary<EAdType, int>(); //aktualni hodnota prioritizace pro dany format adunit
	private System.Action OnRewardedAction; //zpetny pointer na callback volany pouze odmenenym reklamam

	private float NextUpdate; //dalsi cas pro update-cyklus interstitialu
	private bool BannerUsed; //flag pouziti/chteni banneru
	private int BannerHeight; //vyska banneru pro CSS

	public List<AdUnit> GetActiveUnits() {
		return ActiveUnits;
	}

	/// <summary>
	/// Any value of zero or less falls back to ReloadInterval, so passing -1 means "use the
	/// adaptive interval".
	/// </summary>
	public void ResetTimer(float timerOverride = -1) {
		NextUpdate = Time.realtimeSinceStartup + (timerOverride > 0 ? timerOverride : ReloadInterval);
	}

	public float TimerRemaining() { //vraci jak daleko je odmer (ReloadInterval)
		return Mathf.Max(0, NextUpdate - Time.realtimeSinceStartup);
	}

	public void ShowRewarded(Action onRewardedAction) { //inicializator pro zobrazovani Rewarded adunitu (s callbackem)
		OnRewardedAction = onRewardedAction;
		Show(EAdType.Rewarded);
	}

	public void ShowIntersticial(string safeZone) { //Inicializator pro zobrazovani Interstitial (s mozanosti bezpecne zony)
		Show(EAdType.Intersticial, safeZone);
	}

	public void ShowBanner() {
		Show(EAdType.Banner);
	}

	public void HideBanner(){
		if(BannerUsed){ //pokud je banner v pouziti - vypnout...
			BannerUsed = false; //jen pokud byl i vypnut
			Helpers.DebugMessage("TRY Hide Banner: Disabling banner");
			Hide(EAdType.Banner);
		}
	}

	private void Hide(EAdType type){
		for (int i = 0; i < ActiveUnits.Count; i++){
			var a = ActiveUnits[i];
			if (a.settings.TypeAd == type){
				a.DebugDetails("TRY Hide");
				if (a.IsVisible()){
					a.Hide();
					//dont break - some network may support multi-instanced banners
				}
			}
		}
	}

	//vraci vysku vsech banneru (pro CSS)
	public int BannerSize(){
		bool found = false;
		BannerHeight = 0;
		for (int i = 0; i < ActiveUnits.Count; i++){
			var u = ActiveUnits[i];
			if (u.settings.TypeAd == EAdType.Banner && u.IsVisible()){
				BannerHeight = Mathf.Max(BannerHeight, u.Size());
				found = true;
				//dont break - some network may support multi-instanced banners
			}
		}
		// A visible banner reporting 0 or 1 is treated as 50, so callers never lay out around a
		// zero-height banner.
		if (found && BannerHeight < 2){
			BannerHeight = Mathf.Max(50, BannerHeight); //fallback size - 50
		}
		return BannerHeight;
	}

	/// <summary>
	/// In the editor nothing preloads unless TestAds is set. For each format, the cursor is first
	/// moved to the best ready unit, and then only units at exactly that priority are loaded.
	/// </summary>
	public void TryPreloadByIndex() {
		if (!Config.TestAds && Application.isEditor) {
			return;
		}
		foreach (var type in ActiveTypes){
			RenewPriorityFromActive(type);
			// A banner that is not wanted, or any format already on screen, is left alone so a
			// visible ad is not reloaded under the user.
			if ((type == EAdType.Banner && !BannerUsed) || IsVisibleAny(type)){
				continue; //pokud je banner nezapnut nebo nektera z ad visi -> neprenacitat
			}
			// Copy for the lambda's closure, so the predicate does not depend on the foreach
			// variable.
			var currType = type; //pro scope-na predikat camerel
			var units = ActiveUnits.Where(u => u.settings.TypeAd == currType && u.settings.Priority == CurrPriority[currType]);

			foreach (AdUnit u in units){
				u.DebugDetails("TRY PreloadByIndex");
				if (!u.IsLoaded() && !u.IsVisible()){ //jen pokud neni nactena a zaroven se nevi
					u.Load();
				}
			}
		}
	}

	//vraci jestli nektera ADUnit dane kategorie existuje v konfiguraci
	public bool IsAvailableAny(EAdType type) {
		return ActiveUnits.Exists(u => u.settings.TypeAd == type); //exists - test pokud kolekce obsahuje prvek vyhovujici danemu predikatu
	}

	//vraci dostupnost dane adunit podle daneho formatu
	public bool IsReadyAny(EAdType type) {
		for (int i = 0; i < ActiveUnits.Count; i++){
			var u = ActiveUnits[i];
			if (u.settings.TypeAd == type && u.IsLoaded()){ //pokud je formant a je loaded (nebo se momentalne ukazuje) -> ready
				return true;
			}
		}
		return false;
	}

	public bool IsVisibleAny(EAdType type) {
		for (int i = 0; i < ActiveUnits.Count; i++){
			var u = ActiveUnits[i];
			if (u.settings.TypeAd == type && u.IsVisible()){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Advances the priority cursor one step, wrapping from max back to min. It returns false on
	/// the wrap, and also without moving when a unit of this type is already ready or visible. Min
	/// and Max throw if the type has no units.
	/// </summary>
	public bool CanShiftIndex(EAdType type){
		if(IsReadyAny(type) || IsVisibleAny(type)){//pokud je kdekoliv dostupny i visible tento format -> min simulatni chovani
			return false;
		}

		bool shifted;
		var min = ActiveUnits.Where(u => u.settings.TypeAd == type).Min(u => u.settings.Priority);
		var max = ActiveUnits.Where(u => u.settings.TypeAd == type).Max(u => u.settings.Priority);

		// Example: priorities 0..2 with cursor 2 go to 0 and return false; cursor 1 goes to 2 and
		// returns true.
		if (CurrPriority[type] >= max){ //pokud je dosazena nejvyssi hodnota -> reset na cyklus
			CurrPriority[type] = min;
			shifted = false;
		}else{ //jinak zvysit slot
			CurrPriority[type]++;
			shifted = true;
		}
		Helpers.DebugMessage("Shifting ad index for " + type + " (current prio: " + CurrPriority[type] + ")");
		return shifted;
	}

	public void ResetIndex(EAdType type){
		var min = ActiveUnits.Where(u => u.settings.TypeAd == type).Min(u => u.settings.Priority);
		CurrPriority[type] = min;
		Helpers.DebugMessage("Reseting ad index for " + type + " (current prio: " + CurrPriority[type] + ")");
	}

	private void Show(EAdType type, string position = null){
		// OnShow fires before the safe-zone and extension checks, so the virtual benchmark counts
		// requests even when no ad is shown.
		Events.OnShow(type, position);
		if (Helpers.IsInSaveZone(AdsController.SAFE_ZONE_TIMER_ID, position)){
			Helpers.DebugMessage("IsInSafeZone: " + Helpers.SafeZoneElapsed(AdsController.SAFE_ZONE_TIMER_ID));
			return; //pokud je v safe-zone - nezobrazovat
		}
		if(!Config.Extension.CanShowAd(type)){
			Helpers.DebugMessage("Config.Extension.CanShowAd(" + type + ") = false");
			return; //pokud je to blokovane conf-extension...
		}
		// A banner is never shown directly here; it only sets BannerUsed, and the next preload
		// cycle loads it.
		if (type == EAdType.Banner){ //chovani pro banner
			// Pulls the next reload cycle forward to GracePeriod, but only if the wait left is
			// longer than that; it never delays it.
			if (!BannerUsed && TimerRemaining() > Config.GracePeriod) {//pokud neexistuje nove, okno dost velky na nic jineho, nezpomalovat banner inizializaci v mistech kritickych post-render write (napr. vyher minihra)
				Helpers.DebugMessage("TRY Show Banner: Enabling banner");
				ResetTimer(Config.GracePeriod);
			}
			BannerUsed = true;
			return;
		}
		Events.OnShowBenchmark(type, position); //shows benchmarks (for intersticial and rewarded)

		//a , type-verified units
		for (int i = 0; i < ActiveUnits.Count; i++){
			AdUnit a = ActiveUnits[i];
			if (a.settings.TypeAd == type){
				a.DebugDetails("TRY Show");
				// One unit of this type already showing stops the search, so a second one is not
				// stacked over it.
				if (a.IsLoaded() && a.IsVisible()){
					return;
				}
				if(a.IsLoaded() && !a.IsVisible()){
					a.Show(position);
					return;
				}
			}
		}
		// No loaded unit was found; when the flag is set, the next reload cycle is moved to
		// GracePeriod from now.
		if (Config.ReloadOnShowFail){ //pokud zadna siet - pripadne oddalit dalsi interstitial start
			ResetTimer(Config.GracePeriod);
		}
	}

	/// <summary>
	/// Moves the cursor to the lowest priority that is loaded or visible. With no match the cursor
	/// is left unchanged.
	/// </summary>
	private void RenewPriorityFromActive(EAdType type){
		//1.] ochrana proti self-deadlock (pokud se usrne jeste unity nevytvorila, neexistuje), vraci u ani se nikdy nevytvori
		var requireMediation = !ActiveUnits.Exists(u => u.settings.TypeAd == type && u.settings.NetworkType != ENetworkType.dummy && u.IsLoaded()==true);
		//2.] algoritmus - na nejvyssi a nov ready! slot
		foreach (AdUnit unit in ActiveUnits.Where(u => u.settings.TypeAd == type).OrderBy(u => u.settings.Priority).ToList()){
			if (unit.settings.NetworkType == ENetworkType.dummy && requireMediation){ //pokud se nema poustet dummy a nektera av se neokaze - preskocit na reproladich jinych...
				continue; //skip unity dummy, pokud v reloadch nenajde plnohodnotnou av - if flag set...
			}
			if (unit.IsLoaded() || unit.IsVisible()) {  
				CurrPriority[type] = unit.settings.Priority; //pokud je v cyklu nalezena prvni prioritni pozice, ktera je loaded() -> nastavit ji...
				break; //a skonci - (chova se jako index)
			}
		}
	}

	/// <summary>
	/// Shortens the interval only when every format is ready, with an unused banner counting as
	/// ready; otherwise it lengthens it. The result is clamped to [ReloadIntervalMin,
	/// ReloadIntervalMax].
	/// </summary>
	private void RenewReloadInterval(){
		var prev = ReloadInterval;
		var ready = false;
		foreach (var type in ActiveTypes) {
			if (IsReadyAny(type) || (type == EAdType.Banner && !BannerUsed)) {
				ready = true;
			} else {
				ready = false;
				break; //akceeptovat pokud je kazda(Any) availbla v interstitail/reward/banner
			}
		}

		if (ready) { //jedna by stacilo snazit se kratit inteval - !ready - i pri vypnutych reklamach (nejsou interactibles)
			ReloadInterval -= Config.IntervalPerSuccess;
		} else {
			ReloadInterval += Config.IntervalPerFail;
		}
		ReloadInterval = Mathf.Clamp(ReloadInterval, Config.ReloadIntervalMin, Config.ReloadIntervalMax);
		if (prev != ReloadInterval) {
			Helpers.DebugMessage("Shifting ReloadInterval from " + prev + " to " + ReloadInterval);
		}
	}
	
	/// <summary>
	/// Order matters: Helpers must exist before Events (whose constructor registers timers through
	/// it) and before SelectConfig. Config must be set before timers, units and the tester use it.
	/// </summary>
	void Awake(){
		if (Instance == null){
			Instance = this;
			Helpers = new AdsHelper ();
			Events = new AdsEvents ();
			Config = Helpers.SelectConfig ();
			RegisterEvents ();
			Helpers.RegisterTimer (AdsController.SAFE_ZONE_TIMER_ID);
			ResetTimer (Config.GracePeriod);
			InitAds();
			SetupUnits ();
			Tester.InitButtons ();
		}
	}

	private void RegisterEvents(){
		AdsEvents.OnAdRewarded += DispatchRewards; // Register callback
	}

	/// <summary>
	/// The callback is cleared after one call, so a single ShowRewarded pays out at most once.
	/// </summary>
	private void DispatchRewards(AdUnit args){
		if (OnRewardedAction != null){
			OnRewardedAction();
			OnRewardedAction = null;
		}
	}

	private void SetupUnits(){
		//1.] load & init - load config for current family
		var cfgUnits = Config.Units.OrderBy(s => s.Priority).ToList ();
		Helpers.DebugMessage ("Initializing cascade config..");
		for (int i = 0; i < cfgUnits.Count; i++) { //vybrat first(=smallest) value!
			var s = cfgUnits[i];
			AdUnit newUnit = Helpers.CreateUnitFromSettings(s); //factory methods, which chooses correct (instantiable, initiator)
			if (newUnit != null){
				if (!Config.Extension.IsAdEnabled(newUnit.settings.TypeAd)) {
					Helpers.DebugMessage("Config.Extension.IsAdEnabled(" + newUnit.settings.TypeAd + ") = false -> skipping " + newUnit.settings.Id);
				} else {
					ActiveUnits.Add(newUnit);
					Helpers.DebugMessage("[" + s.Priority + "]: "+s.NetworkType.ToString() + " | " + s.TypeAd.ToString() + " | " + s.Id);
					if (!ActiveTypes.Contains(newUnit.settings.TypeAd)){
						ActiveTypes.Add(newUnit.settings.TypeAd);
						// Starts the cursor at the priority of the first enabled unit of this
						// type, which is also its lowest because the list is sorted.
						CurrPriority[newUnit.settings.TypeAd] = cfgUnits.First(cfg => cfg.Id == newUnit.settings.Id ).Priority;
					}
				}
			} else {
				Helpers.DebugMessage("ERR: CANNOT CREATE UNIT FROM CONFIG: [" + s.Priority + "]: " + s.NetworkType.ToString() + " | " + s.TypeAd.ToString() + " | " + s.Id);
			}
		}
	}

	private void InitAds(){
		if (Application.isEditor){//v editoru preskocit init (instantace budou v dummy zapojeni)
			IsInitialized = true;
			return;
		}
		//1.] init loaded ad families
		if (!IsInitialized){
			foreach (var s in Config.Networks){
				s.Init ();
			}
			IsInitialized = true;
		}
	}
	
	void Update(){
		//A.] NEXT INTERVAL update - UPDATE CYCLE FOR NEW CONTENT LOAD (INITIALIZE BANNERS!)
		if (Time.realtimeSinceStartup > NextUpdate){
			bool isAdVisible = IsVisibleAny(EAdType.Intersticial) || IsVisibleAny(EAdType.Rewarded); //banner ignorovat...
			if(!isAdVisible){ //pokud momentalne neni viditelna baner/inter -> shift nastaveni slots (pomale bez vnitrek reklam)
				UpdateInterval (); //prenastavuje interval a prepocitava index
				ResetTimer(-1); //nastaveni noveho cyklu pouzije novy!
			}else{ //jinak jen zvetsit casovou prodlevu dokud se uzivatel nepokusi znovu po veth. zbytek... mozna i nemusi... prozatim test
				ResetTimer(Config.GracePeriod); //prodlouzeni, aby se nereloadovala kdyz je zobrazena viditelna (frozen)
			}
		}
		//B.] events
		if (LastRewarded != null) {
			Events.OnRewarded (LastRewarded);
			LastRewarded = null;
		}
		//C.] extension
		if (Config != null){
			Config.Extension.Update();
		}
	}

	//testovaci ovladaci prvky
	void OnGUI(){
		if (Tester != null && Config.DebugGui){
			Tester.OnGUI ();
		}
	}

	private void UpdateInterval(){
		RenewReloadInterval ();
		TryPreloadByIndex ();
	}
}
}
