/*
 * Runs a five-reel, three-row slot level with ten paylines, a substituting symbol of type 10 and a
 * free-spin feature. A spin takes a stored result in OsefujVyhry and pins it as each reel's last
 * items, then rotates the reels and stops them in turn. The finish of Valec5 leads to
 * SpocitajVyhru, which scores lines and type-10 items and turns them into multipliers; it then
 * either animates the lines or opens a big or mega win popup. Three or more type-10 items set
 * _padliKnihy, and a later spin button press grants ten free spins through PadliKnihy and a window
 * whose completion handler unlocks spinning. During free spins, visible _featureSymbol items
 * spread over their reels and are paid again. Generuj replays the same scoring on random boards to
 * build the prototype set that OsefujVyhry draws from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.time;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.app.specialOffer;
using Assets.Main.src.game.common;
using Assets.Main.src.game.components;
using Assets.Main.src.game.components.simulator;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.books {


    /// <summary>
    /// Keeps the spin, scoring and free-spin state for the level on top of LevelEngine. The flags
    /// below are read across several callbacks, so a change to one usually means checking
    /// SpinButtonClick, SpocitajVyhru and ZobrazVyherneKombinacieComplete together.
    /// </summary>
    public class BooksEngine : LevelEngine {

        /// <summary>
        /// The five reels from left to right. Init gathers them into _valce, and OsefujVyhry gives
        /// each reel three prototype symbols: Valec1 takes entries 0 to 2 and Valec5 takes entries
        /// 12 to 14.
        /// </summary>
        public ValecScript Valec1;
        public ValecScript Valec2;
        public ValecScript Valec3;
        public ValecScript Valec4;
        public ValecScript Valec5;
        [Header("Setting of Item size")]
        public int _itemWidth = 138;
        public int _itemHeight = 129;

        /// <summary>
        /// The symbol type that free spins expand and pay. It is compared with item types during
        /// feature scoring and is reset to 0 when the final win window completes.
        /// </summary>
        public int _featureSymbol;
        /// <summary>
        /// True while the current spin is a free spin. Spin sets it on the free-spin branch and
        /// clears it on a paid spin, and ShowFinalWinWindowComplete clears it when the feature
        /// ends.
        /// </summary>
        public bool _isFeautureSpin = false;
        /// <summary>
        /// The last type GetRandomSelectedType returned. A draw repeats it when the change roll
        /// fails, which builds runs of equal symbols on the strips.
        /// </summary>
        private int _prewRandomType = 1;
        /// <summary>
        /// Free spins still owed. PadliKnihy adds 10 per trigger and each free spin in Spin uses
        /// one, so the count reaches 0 on the last free spin.
        /// </summary>
        private int _featureSpins;
        /// <summary>
        /// Set when a result shows three or more type-10 items, and kept until PadliKnihy hands out
        /// the spins. Button, gamble and popup checks treat it as a pending trigger.
        /// </summary>
        private bool _padliKnihy = false;
        /// <summary>
        /// Counts the triggers in the current run. It scales the multiplier borders in OsefujVyhry
        /// and is reset to 0 after a last free spin that did not retrigger.
        /// </summary>
        private int _pocetKnihInRow = 0;
        /// <summary>
        /// Number of type-10 items on the last scored board. It is stored into generated prototypes
        /// as PocetKnih.
        /// </summary>
        private int _pocetKnih = 0;
        /// <summary>
        /// Sum of win multipliers over the trigger spin and the free spins after it. SpocitajVyhru
        /// and SpocitajFeatureVyhru add to it, OsefujVyhry compares it with the borders, and the
        /// end of the feature resets it.
        /// </summary>
        private float _knihyTotalMultiplier = 0;

        /// <summary>
        /// Win lines of the current result. Each scoring pass replaces the list, and the animation,
        /// highlight and clear methods walk it by index, so it must not be swapped while a sequence
        /// still holds callbacks for the old list.
        /// </summary>
        public List<BooksWinLineVo> _vyherneKombinacie = new List<BooksWinLineVo>();

        /// <summary>
        /// Timeline for the feature expansion; each DoplnFeatureVyhry call builds a new one.
        /// </summary>
        private Sequence _doplnFSymbolSequence;

        /// <summary>
        /// Marks type-10 items. It adds effects when a reel stops, and both position markers and
        /// effects while the type-10 win line is shown. Spin clears it before the reels start.
        /// </summary>
        public BookSelector _BookSelector;

        /// <summary>
        /// The feature windows: the trigger window, the more-spins window and the final win window,
        /// all closed by HideAll. ShowKnihyWindowComplete, ShowMoreSpinsWindowComplete and
        /// ShowFinalWinWindowComplete are the handlers that unlock the spin button after them.
        /// </summary>
        public BooksFeautureGamesWindowsScript BooksFeautureGamesWindowsScript;
        /// <summary>
        /// Shows the remaining free spin count and, once set, the feature symbol type.
        /// </summary>
        public BooksFreeSpinScript BooksFreeSpinScript;

        public BooksEngine() {
        }

        /// <summary>
        /// Builds _valce before base.Init because the reel setup, scoring and highlight loops all
        /// iterate that list. Both feature overlays move to the end of their sibling list, which
        /// Unity UI draws last and so on top. The windows are moved after the counter so they cover
        /// it, and they start hidden.
        /// </summary>
        public override void Init() {
            this._valce = new List<ValecScript>() { this.Valec1, this.Valec2, this.Valec3, this.Valec4, this.Valec5 };

            BooksFreeSpinScript.gameObject.transform.SetAsLastSibling();
            BooksFeautureGamesWindowsScript.gameObject.transform.SetAsLastSibling();
            BooksFeautureGamesWindowsScript.HideAll();
            
            base.Init();
        }

        /// <summary>
        /// Joins the base condition with the free-spin flag, so during a free spin this returns
        /// false whatever the base says.
        /// </summary>
        protected override bool GetStopAutoSpinStateCollectCondition() {
            return base.GetStopAutoSpinStateCollectCondition() && !this._isFeautureSpin;
        }

        /// <summary>
        /// After the base gamble handling, every feature window is closed so none stays visible.
        /// </summary>
        protected override void RiskButtonClick() {
            base.RiskButtonClick();

            BooksFeautureGamesWindowsScript.HideAll();
        }

        /// <summary>
        /// Ten paylines, each a color plus one row (0 to 2) per reel. The scoring adds 1 to a row
        /// to reach the reel item, so row 0 reads item 1. Line index 3, for example, reads rows 2,
        /// 1, 0, 1, 2 across the five reels. A line's position in this list is the _lineNumber
        /// stored in win lines and the index used for its color.
        /// </summary>
        protected override void DefineLines() {

            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("5FA9FD"), new List<int>() { 1, 1, 1, 1, 1 }));
            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("D61725"), new List<int>() { 2, 2, 2, 2, 2 }));
            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("3FA337"), new List<int>() { 0, 0, 0, 0, 0 }));
            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("E8EB00"), new List<int>() { 2, 1, 0, 1, 2 }));
            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("F4780B"), new List<int>() { 0, 1, 2, 1, 0 }));
            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("79F361"), new List<int>() { 1, 0, 0, 0, 1 }));
            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("EC9581"), new List<int>() { 1, 2, 2, 2, 1 }));
            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("60F2FF"), new List<int>() { 0, 0, 1, 2, 2 }));
            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("F54889"), new List<int>() { 2, 2, 1, 0, 0 }));
            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ECB1FF"), new List<int>() { 0, 1, 1, 1, 2 }));
        }

        /// <summary>
        /// Single entry point for the spin button and for autospin. While a win is still counting,
        /// a press speeds it up once the win sequence has run 0.21 s. During a spin, a press speeds
        /// up the reels. Otherwise a pending win is either collected through ShowWinAnimation or
        /// set aside to grant spins or start the next free spin. With no pending win, a new spin
        /// starts.
        /// </summary>
        public override void SpinButtonClick() {
            base.SpinButtonClick();

            // Stops here whenever the button is not interactable, as after PadliKnihy while a
            // feature window waits for its completion handler.
            if (!this.ListaBot.SpinButton.interactable) return;

            if (this._isCountingWin) {
                // A press before the win sequence has run 0.21 s changes nothing, but it still
                // returns, so it cannot start a new spin.
                if (this._winAnimationSequence != null && this._winAnimationSequence.Elapsed(true) >= 0.21f) {
                    this.RefreshTimeScale(true);
                }

                return;
            }

            if (this._isSpinning) {
                // Speeds up only while the spin sequence has time left. After that, presses are
                // ignored until OnSpinComplete clears _isSpinning.
                if (this.SpinSequence.Elapsed(true) < SpinSequence.Duration(true)) {
                    this.RefreshTimeScale(true);
                }

                return;
            }

            // Any open feature window is closed before acting on the press.
            this.BooksFeautureGamesWindowsScript.HideAll();

            if (this._isWin) {
                // Collects normally when nothing in the feature is pending: no trigger is waiting,
                // and the spin is either a paid spin or the last free spin. Example: a free spin
                // with _featureSpins 3 and no trigger takes the else branch and starts the next
                // free spin without the collect animation.
                if ((!this._isFeautureSpin && !this._padliKnihy) || (this._isFeautureSpin && this._featureSpins <= 0 && !this._padliKnihy)) {
                    this.ListaBot.ShowWinAnimation();
                } else {
                    ///// SOUND
                    SoundManager.StopSFXObject(this.ListaBot.RiskButton.gameObject);
                    // Withdraws the gamble option by stopping its sound, stopping its blink and
                    // hiding the button, because the result goes straight on to the trigger or the
                    // next free spin.
                    this.ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = false;

                    this.ListaBot.RiskButton.gameObject.SetActive(false);

                    if (this._isAutoSpin || this._isWaitingToStartAutoSpin) {
                        this.ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(2); // 2 = set state to stop
                    } else {
                        this.ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(1);
                    }

                    // Clearing _isWin means the following press takes the plain Spin path unless
                    // the new result wins.
                    this._isWin = false;

                    // A pending trigger goes to PadliKnihy, which adds spins and waits for a
                    // window. Otherwise the next free spin starts at once.
                    if (this._padliKnihy) {
                        this.PadliKnihy();
                    } else { 
                         this.Spin();
                    }
                }
            } else {
                this.Spin();
            }
        }

        /// <summary>
        /// Grants ten free spins per trigger. Both branches add 10 and lock the spin button; they
        /// differ only in the window they show. The more-spins window appears when spins remain or
        /// a free spin is running, and the first trigger window appears otherwise. Example: a
        /// retrigger on a free spin with 4 left gives 14. The lock holds until the matching
        /// completion handler unlocks the button.
        /// </summary>
        private void PadliKnihy() {
            if (this._featureSpins > 0 || this._isFeautureSpin) {
                BooksFeautureGamesWindowsScript.ShowMoreSpinsWindow();
                this.ListaBot.SpinButton.interactable = false;
                this._featureSpins += 10;
            } else {
                BooksFeautureGamesWindowsScript.ShowKnihyWindow();
                this.ListaBot.SpinButton.interactable = false;
                this._featureSpins += 10;
            }

            // Clears the pending trigger so the next press does not grant spins again.
            _padliKnihy = false;
            this.BooksFreeSpinScript.SetSpins(this._featureSpins);
        }

        /// <summary>
        /// Starts one spin. A free spin costs nothing and uses one of _featureSpins. A paid spin
        /// first checks soft currency against the bet: if it is short, autospin stops and the
        /// no-credits offer takes over; otherwise the bet is charged. In both branches OsefujVyhry
        /// fixes the result before the reels move. The reels then rotate, and a sequence stops them
        /// one by one.
        /// </summary>
        private void Spin() {
            // Removes type-10 markers left from the previous result.
            _BookSelector.Clear();

            // OsefujVyhry runs before the decrement, so it still sees at least one spin left. With
            // _featureSpins 1 it picks a feature result, then the count falls to 0, which marks
            // this as the last free spin.
            if (this._featureSpins > 0) {
                BooksFeautureGamesWindowsScript.HideAll();
                this._isFeautureSpin = true;
                this._isSpinning = true;
                this.OsefujVyhry();

                this._featureSpins--;
                this.BooksFreeSpinScript.SetSpins(this._featureSpins);
            } else {
                // A balance below the bet ends autospin and returns before any state changes. A
                // balance equal to the bet lets the spin go ahead.
                if (ProfileHelper.GetSoftCurrency() < this._bet) {
                    this.StopAutoSpin();
                    SpecialOfferManager.Instance.ActionNoCredits();
                    return;
                }

                // _isFeautureSpin is cleared only after OsefujVyhry. The free-spin half of
                // OsefujVyhry's condition needs _featureSpins above 0, which does not hold on this
                // branch.
                this._isSpinning = true;
                this.OsefujVyhry();

                // The balance reported is the one before the bet is taken. Experience and the bet
                // charge follow, both tagged with the level id.
                AnalyticsWrapper.ReportSpinStart(ProfileHelper.GetSoftCurrency(), this._bet, this._isAutoSpin);

                ProfileHelper.AddExperience(ProfileHelper.GetRewardExperienceByBet(this._bet), "Levels/Books");
                ProfileHelper.AddSoftCurrency(-this._bet, "SLOT_SPIN", false);

                ProfileHelper.ReportSpin("SlotDefBooks");

                this._isFeautureSpin = false;
            }

            // Buttons are refreshed after _isSpinning is set on either branch, so they reflect the
            // running spin.
            this.RefreshButtons();

            ///// SOUND
            SoundManager.PlaySFX(SoundModel.Instance.ValecSpining);

            // Every reel is given the same Rotate value of 15. The stop callbacks below decide
            // when each reel actually stops.
            const int time = (int)(1f * 15f);
            this.Valec1.Rotate(time);
            this.Valec2.Rotate(time);
            this.Valec3.Rotate(time);
            this.Valec4.Rotate(time);
            this.Valec5.Rotate(time);

            // Stops are spaced 0.2 s apart after 0.8 s: Valec1 at 0.8 s, then 1.0, 1.2 and 1.4 s,
            // and Valec5 at 1.6 s. Valec5 is scheduled last, and its finish runs OnSpinComplete.
            // SetId ties this timeline to TweensId like the other sequences here.
            var t = 0f;
            this.SpinSequence = DOTween.Sequence();
            this.SpinSequence.SetId(TweensId);

            t += 0.8f;
            this.SpinSequence.InsertCallback(t, () => this.Valec1.Stop());
            t += +0.2f;
            this.SpinSequence.InsertCallback(t, () => this.Valec2.Stop());
            t += +0.2f;
            this.SpinSequence.InsertCallback(t, () => this.Valec3.Stop());
            t += +0.2f;
            this.SpinSequence.InsertCallback(t, () => this.Valec4.Stop());
            t += +0.2f;
            this.SpinSequence.InsertCallback(t, () => this.Valec5.Stop());
        }

        /// <summary>
        /// Listener on each reel's rotation-finished signal. It schedules a _BookSelector effect
        /// 0.15 s later for each type-10 item from index Count-2 down to 1. It plays that reel's
        /// landing sound when the prototype's three symbols for the reel include type 10. For
        /// Valec5 it also ends the spin through OnSpinComplete.
        /// </summary>
        private void SpinValecSequenceComplete(ValecScript valec) {
            // Indices 0 and Count-1 are skipped, so only the inner items get the effect.
            for (int i = valec._valecItems.Count - 2; i >= 1; i--) {
                IValecItemScript tempScript = valec._valecItems[i];
                if (tempScript._type == 10) {
                    // The callback captures tempScript, which is declared inside the loop, so each
                    // effect targets its own item.
                    Sequence bookSequence = DOTween.Sequence();
                    bookSequence.SetId(TweensId);

                    bookSequence.InsertCallback(0.15f, () => {
                        _BookSelector.AddEffect(tempScript.Item.transform); });
                }
            }

            if (valec == this.Valec1) {
                // The sound test reads LastPrototype, not the reel items. Reel n owns entries 3n
                // to 3n+2 of SymbolTypes, matching the ranges OsefujVyhry gave each reel. The cast
                // expects LastPrototype to hold a BooksWinPrototypeVo.
                if ((this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[0] == 10 || (this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[1] == 10 || (this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[2] == 10) {
                    SoundManager.PlaySFX(SoundModel.Instance.BooksPadlaKnihaLine1);
                }
            }

            if (valec == this.Valec2) {
                if ((this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[3] == 10 || (this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[4] == 10 || (this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[5] == 10) {
                    SoundManager.PlaySFX(SoundModel.Instance.BooksPadlaKnihaLine2);
                }
            }

            if (valec == this.Valec3) {
                if ((this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[6] == 10 || (this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[7] == 10 || (this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[8] == 10) {
                    SoundManager.PlaySFX(SoundModel.Instance.BooksPadlaKnihaLine3);
                }
            }

            if (valec == this.Valec4) {
                if ((this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[9] == 10 || (this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[10] == 10 || (this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[11] == 10) {
                    SoundManager.PlaySFX(SoundModel.Instance.BooksPadlaKnihaLine4);
                }
            }

            if (valec == this.Valec5) {
                if ((this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[12] == 10 || (this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[13] == 10 || (this.LastPrototype as BooksWinPrototypeVo).SymbolTypes[14] == 10) {
                    SoundManager.PlaySFX(SoundModel.Instance.BooksPadlaKnihaLine5);
                }

                // Only the finish of Valec5 leads to scoring, so a spin is scored once.
                this.OnSpinComplete();
            }
        }

        /// <summary>
        /// SpocitajVyhru sets _isCountingWin before _isSpinning is cleared, so SpinButtonClick
        /// never sees both flags off between the spin and the win display.
        /// </summary>
        private void OnSpinComplete() {
            this.RefreshTimeScale(false);

            this.SpocitajVyhru();

            this._isSpinning = false;

            this.RefreshButtons();
        }

        /// <summary>
        /// Each reel loads the same item prefab at _itemHeight with 3 rows. One listener serves all
        /// five reels and tells them apart by reference.
        /// </summary>
        protected override void InitValce(bool isGeneratorMode = false) {
            this.Valec1.Init("ValecItems/BooksValecItem", this._itemHeight, 3, false, false);
            this.Valec2.Init("ValecItems/BooksValecItem", this._itemHeight, 3, false, false);
            this.Valec3.Init("ValecItems/BooksValecItem", this._itemHeight, 3, false, false);
            this.Valec4.Init("ValecItems/BooksValecItem", this._itemHeight, 3, false, false);
            this.Valec5.Init("ValecItems/BooksValecItem", this._itemHeight, 3, false, false);

            foreach (var t in this._valce) {
                t.SignalRotationFinished.AddListener(this.SpinValecSequenceComplete);
            }
        }

        /// <summary>
        /// Gives each reel a fresh 40-item rotation strip and three provisional last items. Every
        /// symbol is drawn by GetRandomSelectedType with a 90 percent change chance, and each reel
        /// gets its own lists. A later OsefujVyhry replaces the last items when it finds a usable
        /// prototype.
        /// </summary>
        protected override void NaplnValce() {
            // Here we are defining rotational items for Valecs (random item types to prevent after-win pre-definition of items)

            var itemsInValec = 40;
            var probability = 90;

            // The list is passed into each draw as it grows, so a type from 6 to 10 appears at
            // most once per strip. Later draws of that type fall back to types 1 to 5.
            var selectedTypes = new List<int>();
            for (var i = 0; i < itemsInValec; i++) {
                selectedTypes.Add(GetRandomSelectedType(selectedTypes, probability));
            }
            this.Valec1._rotateItemsTypes = selectedTypes;

            selectedTypes = new List<int>();
            for (var i = 0; i < itemsInValec; i++) {
                selectedTypes.Add(GetRandomSelectedType(selectedTypes, probability));
            }
            this.Valec2._rotateItemsTypes = selectedTypes;

            selectedTypes = new List<int>();
            for (var i = 0; i < itemsInValec; i++) {
                selectedTypes.Add(GetRandomSelectedType(selectedTypes, probability));
            }
            this.Valec3._rotateItemsTypes = selectedTypes;

            selectedTypes = new List<int>();
            for (var i = 0; i < itemsInValec; i++) {
                selectedTypes.Add(GetRandomSelectedType(selectedTypes, probability));
            }
            this.Valec4._rotateItemsTypes = selectedTypes;

            selectedTypes = new List<int>();
            for (var i = 0; i < itemsInValec; i++) {
                selectedTypes.Add(GetRandomSelectedType(selectedTypes, probability));
            }
            this.Valec5._rotateItemsTypes = selectedTypes;

            // Here we are defining the last items in Valecs before spin stops (DO NOT CHANGE THEM ANYMORE, THEY ARE FIXED PER SPIN)

            var itemsInValecToStop = 3;

            // The same rule limits the three last items to at most one each of types 6 to 10 per
            // reel.
            List<int> selectedTypes2 = new List<int>();
            for (int i = 0; i < itemsInValecToStop; i++) {
                selectedTypes2.Add(GetRandomSelectedType(selectedTypes2, probability));
            }
            this.Valec1.SetLastItems(selectedTypes2);

            selectedTypes2 = new List<int>();
            for (int i = 0; i < itemsInValecToStop; i++) {
                selectedTypes2.Add(GetRandomSelectedType(selectedTypes2, probability));
            }
            this.Valec2.SetLastItems(selectedTypes2);

            selectedTypes2 = new List<int>();
            for (int i = 0; i < itemsInValecToStop; i++) {
                selectedTypes2.Add(GetRandomSelectedType(selectedTypes2, probability));
            }
            this.Valec3.SetLastItems(selectedTypes2);

            selectedTypes2 = new List<int>();
            for (int i = 0; i < itemsInValecToStop; i++) {
                selectedTypes2.Add(GetRandomSelectedType(selectedTypes2, probability));
            }
            this.Valec4.SetLastItems(selectedTypes2);

            selectedTypes2 = new List<int>();
            for (int i = 0; i < itemsInValecToStop; i++) {
                selectedTypes2.Add(GetRandomSelectedType(selectedTypes2, probability));
            }

            this.Valec5.SetLastItems(selectedTypes2);
        }

        /// <summary>
        /// Chooses the stored result for this spin and pins it on the reels. During a pending
        /// trigger, or a free spin with spins left, it compares _knihyTotalMultiplier with borders
        /// scaled by _pocetKnihInRow. Below the lower border it forces a feature-symbol result; at
        /// or above the upper border it forces a result without the feature symbol; in between it
        /// asks BrainScript by bet. The LevelEngineBoss test switches override all of that.
        /// </summary>
        private void OsefujVyhry() {
            BooksWinPrototypeVo prototype;

            if (_padliKnihy || (this._isFeautureSpin && this._featureSpins > 0)) {
                // Example with the loose brain off and one trigger, so the borders are 50 and 130.
                // A run total of 20 draws a feature win, 140 draws a result without the feature
                // symbol, and 90 falls through to BrainScript.
                if (_knihyTotalMultiplier < this.GetFetaureBorderMinMultipler() * _pocetKnihInRow) {
                    prototype = GetFeatureWinPrototype();
                } else if (_knihyTotalMultiplier >= this.GetFetaureBorderMaxMultipler() * _pocetKnihInRow) {
                    prototype = GetFeatureLoosePrototype();
                } else {
                    prototype = BrainScript.Instance.GetWinPrototypeVoByBet(this._bet, "Levels/Books") as BooksWinPrototypeVo;
                }
            } else {
                prototype = BrainScript.Instance.GetWinPrototypeVoByBet(this._bet, "Levels/Books") as BooksWinPrototypeVo;
            }

            // The test feature flag replaces the choice with the level's feature prototype. The
            // test multiplier flag is checked after it, so it wins if both are on.
            if (LevelEngineBoss.Instance._testZadelFeatureGame) prototype = BrainScript.Instance.GetFeatureGamePrototypeByLevelId(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId) as BooksWinPrototypeVo;
            if (LevelEngineBoss.Instance._testZadelNasobok) {
                float definedMultiplaier = LevelEngineBoss.Instance._testNasobok;
                // A test multiplier that is not in WantedMultiplierBooks is replaced by the first
                // listed value. The error log lists all allowed values joined with semicolons.
                if (WinPrototypes.Instance.WantedMultiplierBooks.IndexOf(definedMultiplaier) == -1) {
                    definedMultiplaier = WinPrototypes.Instance.WantedMultiplierBooks[0];
                    string multiplierList = String.Join(";", WinPrototypes.Instance.WantedMultiplierBooks.Select(x => x.ToString()).ToArray());
                    Debug.LogError(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId + " nema taky nasoobok definovany! su definovane tieto:" + multiplierList);
                }

                prototype = WinPrototypes.Instance.GetRandomByWinMultiplier(definedMultiplaier, "Levels/Books") as BooksWinPrototypeVo;
            }

            // If there is no prototype, or it has fewer than 15 symbols, the reels keep the last
            // items NaplnValce set. LastPrototype then stays the previous one, and the landing
            // sounds read that.
            if (prototype != null && prototype.SymbolTypes.Count >= 15) {
                this.Valec1.SetLastItems(prototype.SymbolTypes.GetRange(0, 3).ToList()); // 0,1,2
                this.Valec2.SetLastItems(prototype.SymbolTypes.GetRange(3, 3).ToList()); // 3,4,5
                this.Valec3.SetLastItems(prototype.SymbolTypes.GetRange(6, 3).ToList()); // 6,7,8
                this.Valec4.SetLastItems(prototype.SymbolTypes.GetRange(9, 3).ToList()); // 9,10,11
                this.Valec5.SetLastItems(prototype.SymbolTypes.GetRange(12, 3).ToList()); // 12,13,14

                this.LastPrototype = prototype;
            }
        }

        /// <summary>
        /// Lower border per trigger for the run multiplier: 30 with the loose brain, otherwise 50.
        /// </summary>
        private int GetFetaureBorderMinMultipler() {
            if (BrainScript.Instance.IsLooseBrainActive) {
                return 30;
            }

            return 50;
        }

        /// <summary>
        /// Upper border per trigger: 50 with the loose brain, otherwise 130. With two triggers and
        /// the loose brain off, OsefujVyhry compares the run total against 100 and 260.
        /// </summary>
        private int GetFetaureBorderMaxMultipler() {
            if (BrainScript.Instance.IsLooseBrainActive) {
                return 50;
            }

            return 130;
        }

        /// <summary>
        /// Draws up to 500 loose prototypes and returns the first whose SymbolTypes hold no
        /// _featureSymbol. If none qualifies, the last one drawn is returned even though it
        /// contains the symbol.
        /// </summary>
        private BooksWinPrototypeVo GetFeatureLoosePrototype() {
            BooksWinPrototypeVo prototype = WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Books") as BooksWinPrototypeVo;

            for (int index = 0; index < 500; index++) {
                prototype = WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Books") as BooksWinPrototypeVo;
                if (prototype.SymbolTypes.Count(x => x == _featureSymbol) < 1) {
                    return prototype;
                }
            }

            return prototype;
        }

        /// <summary>
        /// Looks for a loose prototype with enough _featureSymbol copies: at least 2 for types 6 to
        /// 9 and at least 3 for other types, the same split the feature scoring uses. After 500
        /// failed draws it falls back to a random prototype whose multiplier is 4, 5, 10 or 15.
        /// </summary>
        private BooksWinPrototypeVo GetFeatureWinPrototype() {
            BooksWinPrototypeVo prototype = WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Books") as BooksWinPrototypeVo;

            if (this._featureSymbol == 8 || this._featureSymbol == 9 || this._featureSymbol == 7 || this._featureSymbol == 6) {
                for (int index = 0; index < 500; index++) {
                    prototype = WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Books") as BooksWinPrototypeVo;
                    if (prototype.SymbolTypes.Count(x => x == _featureSymbol) >= 2) {
                        return prototype;
                    }
                }
            } else {
                for (int index = 0; index < 500; index++) {
                    prototype = WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Books") as BooksWinPrototypeVo;
                    if (prototype.SymbolTypes.Count(x => x == _featureSymbol) >= 3) {
                        return prototype;
                    }
                }
            }

            // Unity's integer Range excludes its upper bound, so the index runs from 0 to 3 and
            // each of the four values is equally likely.
            var nasobky = new List<float>() { 4f, 5f, 10f, 15f };
            prototype = WinPrototypes.Instance.GetRandomByWinMultiplier(nasobky[UnityEngine.Random.Range(0, nasobky.Count)], "Levels/Books") as BooksWinPrototypeVo;
            return prototype;
        }

        /// <summary>
        /// Upper bound 11 is exclusive for Unity's integer Range.
        /// </summary>
        private int GetRandomType() {
            return UnityEngine.Random.Range(1, 11); //1-10
        }

        /// <summary>
        /// Used as the fallback when a high type is already present; upper bound 6 is exclusive.
        /// </summary>
        private int GetRandomLowType() {
            return UnityEngine.Random.Range(1, 6); //1-5
        }

        /// <summary>
        /// Rerolls until the type matches none of the given objects' BooksValecItemScript types;
        /// the break restarts the scan after each new draw. It can only end if the objects hold
        /// fewer than ten distinct types, because a type already present always sends it round
        /// again.
        /// </summary>
        private int GetRandomTypeCoNieJeVoValci(List<GameObject> valecItems) {
            int symbolType = this.GetRandomType();

            bool isMachtohItem = true;
            while (isMachtohItem) {
                isMachtohItem = false;

                foreach (GameObject item in valecItems) {
                    if (item.GetComponent<BooksValecItemScript>()._type == symbolType) {
                        isMachtohItem = true;
                        symbolType = this.GetRandomType();
                        break;
                    }
                }
            }
            return symbolType;
        }

        /// <summary>
        /// Draws one strip symbol. With pravdepodobnostZmeny 90, a roll of 0 to 89 draws a fresh
        /// type from 1 to 10, and a roll of 90 to 99 repeats _prewRandomType. Then types 10, 9, 8,
        /// 7 and 6 are checked in that order: a high type already in valecSymbols is replaced by a
        /// type from 1 to 5. Because the replacement is low, the later checks pass.
        /// </summary>
        private int GetRandomSelectedType(List<int> valecSymbols, int pravdepodobnostZmeny = 90) {
            int symbolType = _prewRandomType;
            if (UnityEngine.Random.Range(0, 100) < pravdepodobnostZmeny) symbolType = GetRandomType();


            bool isMachtohItem = true;
            // Each loop scans the whole list. Finding the type sets a new low type, which ends the
            // loop at its next condition test.
            while (isMachtohItem && symbolType == 10) {
                isMachtohItem = false;

                foreach (int item in valecSymbols) {
                    if (item == 10) {
                        isMachtohItem = true;
                        symbolType = this.GetRandomLowType();
                    }
                }
            }

            isMachtohItem = true;
            // Example: valecSymbols holds 3 and 9, and the draw is 9. This loop finds the 9 and
            // swaps it for a low type such as 4, so the loops for 8, 7 and 6 are skipped.
            while (isMachtohItem && symbolType == 9) {
                isMachtohItem = false;

                foreach (int item in valecSymbols) {
                    if (item == 9) {
                        isMachtohItem = true;
                        symbolType = this.GetRandomLowType();
                    }
                }
            }

            isMachtohItem = true;
            while (isMachtohItem && symbolType == 8) {
                isMachtohItem = false;

                foreach (int item in valecSymbols) {
                    if (item == 8) {
                        isMachtohItem = true;
                        symbolType = this.GetRandomLowType();
                    }
                }
            }

            isMachtohItem = true;
            while (isMachtohItem && symbolType == 7) {
                isMachtohItem = false;

                foreach (int item in valecSymbols) {
                    if (item == 7) {
                        isMachtohItem = true;
                        symbolType = this.GetRandomLowType();
                    }
                }
            }

            isMachtohItem = true;
            while (isMachtohItem && symbolType == 6) {
                isMachtohItem = false;

                foreach (int item in valecSymbols) {
                    if (item == 6) {
                        isMachtohItem = true;
                        symbolType = this.GetRandomLowType();
                    }
                }
            }

            // The stored value is the final result, not the raw draw, so a repeat never brings
            // back a high type that was just replaced.
            _prewRandomType = symbolType;
            return symbolType;
        }

        /// <summary>
        /// Scores the stopped reels. Lines are scored first, then the type-10 count, and
        /// FixAndRecountMultipliers adjusts both before the totals are summed. _totalWin starts
        /// from _currentWin, so amounts already shown in this run stay included. A basic win goes
        /// straight to the line display. Larger wins shake the screen and flare the items; big and
        /// mega wins also open their popup after 2.1 s, where BigWinComplete takes over.
        /// </summary>
        private void SpocitajVyhru() {

            this._isCountingWin = true;
            this._vyherneKombinacie = new List<BooksWinLineVo>();

            this.SpocitajLines();
            this.SpocitajKnihy();

            this.FixAndRecountMultipliers();

            this._totalWin = this._currentWin;
            this._totalWinMultiplier = 0;
            foreach (BooksWinLineVo t in this._vyherneKombinacie) {
                // Example: a bet of 100 with lines of 0.5 and 3 adds 50 and 300, so _totalWin is
                // _currentWin plus 350. The multiplier goes through decimal before double, which
                // keeps a float such as 0.5f exact and rounds others to about seven digits; the
                // cast to long drops any fraction.
                this._totalWin += (long)(this._bet * (double)(decimal)t._betWinMultiplier);
                this._totalWinMultiplier += t._betWinMultiplier;
            }

            // The run total grows on free spins and on the spin that triggered them, and it feeds
            // the borders in OsefujVyhry.
            if (_isFeautureSpin || _padliKnihy) {
                this._knihyTotalMultiplier += this._totalWinMultiplier;
            }

            // On a last free spin without a new trigger, the trigger count restarts, so the next
            // run's borders begin again at one trigger.
            if (_isFeautureSpin && !_padliKnihy && _featureSpins <= 0) {
                this._pocetKnihInRow = 0;
            }

            this._isWin = this._totalWin > 0;

            // RefreshWinType from the base class sets _winType from the totals. Only
            // WIN_TYPE_BASIC uses the regular line display here.
            this.RefreshWinType();
            if (this._winType == WIN_TYPE_BASIC) {
                this.PrepareRiskButton();
                this.ZobrazVyherneKombinacie();
            } else {
                ///// SOUND
                SoundManager.PlaySFX(SoundModel.Instance.MegaWinStart, false, 0f, 0.5f);

                var t = 0f;
                Sequence sequence = DOTween.Sequence();
                sequence.SetId(TweensId);
                sequence.InsertCallback(t, () => AnimationHelper.PlayAnimation(gameObject, ShakeAnimationId));
                sequence.InsertCallback(t, () => this.ShowBigWinAnimationsOnItems());
                t += 2.1f;

                // Big and mega wins stop autospin, passing the current autospin state, and open
                // their popup 2.1 s after the shake starts.
                if (this._winType == WIN_TYPE_BIG_WIN) {
                    this.StopAutoSpin(_isAutoSpin);
                    sequence.InsertCallback(t, () => ScreenHolder.Instance.ShowScreen("BigWinPopup"));
                } else if (this._winType == WIN_TYPE_MEGA_WIN) {
                    this.StopAutoSpin(_isAutoSpin);
                    sequence.InsertCallback(t, () => ScreenHolder.Instance.ShowScreen("MegaWinPopup"));
                } else { // win less than big
                    // Other non-basic types stop autospin with no argument, open no popup, and
                    // leave the spin button in state 1.
                    this.StopAutoSpin();
                    this.ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(1);
                }
            }
        }

        /// <summary>
        /// Sets the gamble button after a win. A paid spin shows it and, outside autospin, puts the
        /// spin button in state 3. A free spin hides and disables it. A pending trigger hides it in
        /// both cases, because the next press goes to PadliKnihy.
        /// </summary>
        protected override void PrepareRiskButton() {
            if (this._isWin) {
                if (!this._isFeautureSpin) {
                    if (!this._isAutoSpin) {
                        this.ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(3);
                    }

                    this.ListaBot.RiskButton.gameObject.SetActive(true);
                } else {
                    this.ListaBot.RiskButton.gameObject.SetActive(false);
                    this.ListaBot.RiskButton.interactable = false;
                }

                if (this._padliKnihy) {
                    this.ListaBot.RiskButton.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Runs at the start of a non-basic win. Each item in each win line gets both the flare and
        /// the corner animation, so an item shared by two lines is animated twice.
        /// </summary>
        private void ShowBigWinAnimationsOnItems() {
            foreach (BooksWinLineVo line in this._vyherneKombinacie) {
                foreach (BooksValecItemScript item in line._items) {
                    item.AnimateBigFlare();
                    item.AnimateCorner();
                }
            }
        }

        /// <summary>
        /// Counts type-10 items over the scored rows (items 1 to 3) of all reels, regardless of
        /// lines. Three or more become one win line holding all those items; this sets _padliKnihy
        /// and adds a trigger to _pocetKnihInRow. CountBetMultiplierInWinline pays 2, 20 or 50 for
        /// 3, 4 or 5 items. Six or more match no case and pay 0, but the trigger still happens.
        /// </summary>
        private void SpocitajKnihy() {
            this._pocetKnih = 0;
            BooksWinLineVo matchingSymbolsLineObj = new BooksWinLineVo();
            // A line number of -1 makes AnimateWinLine use yellow and the _BookSelector display
            // instead of drawing a payline.
            matchingSymbolsLineObj._lineNumber = -1;
            matchingSymbolsLineObj._symbolType = 10;
            matchingSymbolsLineObj._bookCountFromStart = 0;

            foreach (var element in _valce) {

                for (var i = 1; i < 4; i++) {
                    if (element._valecItems[i]._type == 10) {
                        matchingSymbolsLineObj._items.Add(element._valecItems[i] as BooksValecItemScript);
                    }
                }
            }

            if (matchingSymbolsLineObj._items.Count >= 3) {
                this._vyherneKombinacie.Add(matchingSymbolsLineObj);
                _padliKnihy = true;
                _pocetKnihInRow++;

                // _pocetKnih keeps its reset value of 0 when fewer than three appear.
                _pocetKnih = matchingSymbolsLineObj._items.Count;
            }
        }

        /// <summary>
        /// Scores each payline from left to right. The first item that is not type 10 sets
        /// requiredType, and wheelStopNumber records how many type-10 items lead; type 10 then
        /// stands in for requiredType. Only the longest run from reel 1 is kept: five, four or
        /// three items, or two for types 6 to 9 only. Example: 10, 10, 4, 4, 7 gives requiredType
        /// 4, wheelStopNumber 2 and a four-item line.
        /// </summary>
        private void SpocitajLines() {
            //scitam vsetky wonlines-----------------------------------------------------------------
            for (int i = 0; i < this.linesList.Count; i++) {
                // Path holds rows 0 to 2. Adding 1 skips reel item 0, so the rows map to items 1
                // to 3.
                BooksValecItemScript valecItem0 = this.Valec1._valecItems[this.linesList[i].Path[0] + 1].Item.GetComponent<BooksValecItemScript>();
                BooksValecItemScript valecItem1 = this.Valec2._valecItems[this.linesList[i].Path[1] + 1].Item.GetComponent<BooksValecItemScript>();
                BooksValecItemScript valecItem2 = this.Valec3._valecItems[this.linesList[i].Path[2] + 1].Item.GetComponent<BooksValecItemScript>();
                BooksValecItemScript valecItem3 = this.Valec4._valecItems[this.linesList[i].Path[3] + 1].Item.GetComponent<BooksValecItemScript>();
                BooksValecItemScript valecItem4 = this.Valec5._valecItems[this.linesList[i].Path[4] + 1].Item.GetComponent<BooksValecItemScript>();

                // zistim aky typ mam najst!
                int requiredType = 0;
                int wheelStopNumber = 0;
                BooksWinLineVo newSymbolsLine = new BooksWinLineVo();
                if (valecItem0._type != 10) { //prepis 10 - booksy
                    requiredType = valecItem0._type;
                    wheelStopNumber = 0;
                } else if (valecItem1._type != 10) {
                    requiredType = valecItem1._type;
                    wheelStopNumber = 1;
                } else if (valecItem2._type != 10) {
                    requiredType = valecItem2._type;
                    wheelStopNumber = 2;
                } else if (valecItem3._type != 10) {
                    requiredType = valecItem3._type;
                    wheelStopNumber = 3;
                } else if (valecItem4._type != 10) {
                    requiredType = valecItem4._type;
                    wheelStopNumber = 4;
                } else {
                    // When all five items are type 10, requiredType stays 10 with wheelStopNumber
                    // 5, and FixBooksFromStart later pays it as five of type 8, or of type 9.
                    requiredType = 10;
                    wheelStopNumber = 5;
                }

                newSymbolsLine._bookCountFromStart = wheelStopNumber;
                newSymbolsLine._symbolType = requiredType;

                // The continue after each match stops a five-item line from also being added as
                // four or three items.
                if ((valecItem0._type == requiredType || valecItem0._type == 10) && (valecItem1._type == requiredType || valecItem1._type == 10) &&
                (valecItem2._type == requiredType || valecItem2._type == 10) && (valecItem3._type == requiredType || valecItem3._type == 10) &&
                (valecItem4._type == requiredType || valecItem4._type == 10)) {
                    newSymbolsLine._lineNumber = i;
                    newSymbolsLine._items.Add(valecItem0);
                    newSymbolsLine._items.Add(valecItem1);
                    newSymbolsLine._items.Add(valecItem2);
                    newSymbolsLine._items.Add(valecItem3);
                    newSymbolsLine._items.Add(valecItem4);
                    this._vyherneKombinacie.Add(newSymbolsLine); // zapisem vyhru
                    continue;
                }

                if ((valecItem0._type == requiredType || valecItem0._type == 10) && (valecItem1._type == requiredType || valecItem1._type == 10) &&
                (valecItem2._type == requiredType || valecItem2._type == 10) && (valecItem3._type == requiredType || valecItem3._type == 10)) {
                    newSymbolsLine._lineNumber = i;
                    newSymbolsLine._items.Add(valecItem0);
                    newSymbolsLine._items.Add(valecItem1);
                    newSymbolsLine._items.Add(valecItem2);
                    newSymbolsLine._items.Add(valecItem3);
                    this._vyherneKombinacie.Add(newSymbolsLine); // zapisem vyhru
                    continue;
                }

                if ((valecItem0._type == requiredType || valecItem0._type == 10) && (valecItem1._type == requiredType || valecItem1._type == 10) &&
                (valecItem2._type == requiredType || valecItem2._type == 10)) {
                    newSymbolsLine._lineNumber = i;
                    newSymbolsLine._items.Add(valecItem0);
                    newSymbolsLine._items.Add(valecItem1);
                    newSymbolsLine._items.Add(valecItem2);
                    this._vyherneKombinacie.Add(newSymbolsLine); // zapisem vyhru
                    continue;
                }

                // Pairs are checked only after every longer run has failed, and they pay only for
                // types 6 to 9. A pair of types 1 to 5 adds no line.
                if ((valecItem0._type == requiredType || valecItem0._type == 10) && (valecItem1._type == requiredType || valecItem1._type == 10)) {
                    if (requiredType == 6 || requiredType == 7 || requiredType == 9 || requiredType == 8) {
                        newSymbolsLine._lineNumber = i;
                        newSymbolsLine._items.Add(valecItem0);
                        newSymbolsLine._items.Add(valecItem1);
                        this._vyherneKombinacie.Add(newSymbolsLine); // zapisem vyhru
                    }
                }
            }
        }

        /// <summary>
        /// Every win line, including the type-10 count line, goes through FixBooksFromStart before
        /// its multiplier is set, because that step can change the line's symbol type and length.
        /// </summary>
        private void FixAndRecountMultipliers() {
            foreach (BooksWinLineVo t in this._vyherneKombinacie) {
                this.FixBooksFromStart(t);
                this.CountBetMultiplierInWinline(t);
            }
        }

        private void FixBooksFromStart(BooksWinLineVo winline) {
            int _knihaSymbol = 0;
            if (_isFeautureSpin) _knihaSymbol = _featureSymbol; else _knihaSymbol = 0;


            var _definedtZolkSymbol = 8;
            if (_knihaSymbol == 8) {
                _definedtZolkSymbol = 9;
            }

            // The type-10 count line keeps _bookCountFromStart 0, so none of these cases change
            // it.
            if (winline._items.Count == 3) {
                if (winline._bookCountFromStart == 2) {

                    if (winline._symbolType == 5 || winline._symbolType == 4 || winline._symbolType == 3 || winline._symbolType == 2 || winline._symbolType == 1) {
                        winline._symbolType = _definedtZolkSymbol;
                        winline._items.RemoveAt(winline._items.Count - 1);
                    }
                }
            } else if (winline._items.Count == 4) {
                if (winline._bookCountFromStart == 3) {
                    if (winline._symbolType == 5 || winline._symbolType == 4 || winline._symbolType == 3 || winline._symbolType == 2 || winline._symbolType == 1) {
                        winline._symbolType = _definedtZolkSymbol;
                        winline._items.RemoveAt(winline._items.Count - 1);
                    }
                }
            } else if (winline._items.Count == 5) {
                if (winline._bookCountFromStart == 4) {
                    if (_definedtZolkSymbol == 8) {
                        if (winline._symbolType == 5 || winline._symbolType == 4 || winline._symbolType == 3 || winline._symbolType == 2 || winline._symbolType == 1 || winline._symbolType == 6 || winline._symbolType == 7) {
                            winline._symbolType = _definedtZolkSymbol;
                            winline._items.RemoveAt(winline._items.Count - 1);
                        }
                    } else if (_definedtZolkSymbol == 9) {
                        if (winline._symbolType == 5 || winline._symbolType == 4 || winline._symbolType == 3 || winline._symbolType == 2 || winline._symbolType == 1) {
                            winline._symbolType = _definedtZolkSymbol;
                            winline._items.RemoveAt(winline._items.Count - 1);
                        }
                    }
                } else if (winline._bookCountFromStart == 5) {
                    winline._symbolType = _definedtZolkSymbol;
                }
            }
        }

        /// <summary>
        /// Looks up the bet multiplier by symbol type and item count. Types 1 and 2 pay more than
        /// types 3 to 5 at four and five items. Types 6 to 9 also pay for two items, and type 8
        /// pays the most among line symbols. Any type or count not listed, such as two items of
        /// type 3, leaves 0.
        /// </summary>
        private void CountBetMultiplierInWinline(BooksWinLineVo winline) {
            float betMultiplier = 0;

            switch (winline._symbolType) {
                case 3:
                case 4:
                case 5: {
                        if (winline._items.Count == 3) {
                            betMultiplier = 0.5f;
                        } else if (winline._items.Count == 4) {
                            betMultiplier = 1;
                        } else if (winline._items.Count == 5) {
                            betMultiplier = 3;
                        }
                        break;
                    }
                case 1:
                case 2: {
                        if (winline._items.Count == 3) {
                            betMultiplier = 0.5f;
                        } else if (winline._items.Count == 4) {
                            betMultiplier = 2;
                        } else if (winline._items.Count == 5) {
                            betMultiplier = 5;
                        }
                        break;
                    }
                case 6:
                case 7: {
                        if (winline._items.Count == 2) {
                            betMultiplier = 0.5f;
                        } else if (winline._items.Count == 3) {
                            betMultiplier = 1f;
                        } else if (winline._items.Count == 4) {
                            betMultiplier = 3;
                        } else if (winline._items.Count == 5) {
                            betMultiplier = 10;
                        }
                        break;
                    }
                case 9: {
                        if (winline._items.Count == 2) {
                            betMultiplier = 0.5f;
                        } else if (winline._items.Count == 3) {
                            betMultiplier = 2;
                        } else if (winline._items.Count == 4) {
                            betMultiplier = 5;
                        } else if (winline._items.Count == 5) {
                            betMultiplier = 15;
                        }
                        break;
                    }
                case 8: {
                        if (winline._items.Count == 2) {
                            betMultiplier = 1;
                        } else if (winline._items.Count == 3) {
                            betMultiplier = 3;
                        } else if (winline._items.Count == 4) {
                            betMultiplier = 10;
                        } else if (winline._items.Count == 5) {
                            betMultiplier = 20;
                        }
                        break;
                    }
                case 10: {
                        if (winline._items.Count == 3) {
                            betMultiplier = 2;
                        } else if (winline._items.Count == 4) {
                            betMultiplier = 20;
                        } else if (winline._items.Count == 5) {
                            betMultiplier = 50;
                        }
                        break;
                    }
            }

            winline._betWinMultiplier = betMultiplier;
        }

        /// <summary>
        /// Shows the win lines one after another. Each line starts 1 s after the previous one plus
        /// an extra delay by item count and type, so larger wins are held longer, up to 6 s more
        /// for five of type 8. After the last line, a free spin moves on to DoplnFeatureVyhry for
        /// the expansion; otherwise ZobrazVyherneKombinacieComplete finishes. Example: a three-item
        /// type 4 line and then the three-item type-10 line start at 0.2 s and 1.3 s, and the
        /// finish is at 3.9 s.
        /// </summary>
        protected override void ZobrazVyherneKombinacie() {
            this.HighlightWinItems();

            this._winAnimationSequence = DOTween.Sequence();
            this._winAnimationSequence.SetId(TweensId);
            float t = 0.2f;

            for (int i = 0; i < this._vyherneKombinacie.Count; ++i) {
                // The loop index is copied, so each callback animates its own line rather than the
                // final value of i.
                int lineNumber = i;
                this._winAnimationSequence.InsertCallback(t, () => this.AnimateWinLine(lineNumber, false));
                t += 1f;

                // Two-item lines add no extra delay for any type.
                if (this._vyherneKombinacie[i]._items.Count == 2) {
                    switch (this._vyherneKombinacie[i]._symbolType) {
                        case 1:
                        case 2:
                        t = t;
                        break;

                        case 3:
                        case 4:
                        case 5:
                        t = t;
                        break;

                        case 6:
                        case 7:
                        case 9:
                        t = t;
                        break;

                        case 8:
                        t = t;
                        break;

                        case 10:
                        t = t;
                        break;
                    }
                } else if (this._vyherneKombinacie[i]._items.Count == 3) {
                    // Three items of type 8 add no extra delay either.
                    switch (this._vyherneKombinacie[i]._symbolType) {


                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        t += 0.1f;
                        break;

                        case 6:
                        case 7:
                        case 9:
                        t += 0.2f;
                        break;

                        case 8:
                        t = t;
                        break;

                        case 10:
                        t += +1.6f;
                        break;

                    }
                } else if (this._vyherneKombinacie[i]._items.Count == 4) {
                    switch (this._vyherneKombinacie[i]._symbolType) {

                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        t += 0.2f;
                        break;

                        case 6:
                        case 7:
                        case 9:
                        t += 1.6f;
                        break;

                        case 8:
                        t += 1.3f;
                        break;

                        case 10:
                        t += +1.6f;
                        break;
                    }
                } else if (this._vyherneKombinacie[i]._items.Count == 5) {
                    switch (this._vyherneKombinacie[i]._symbolType) {

                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        t += 1.2f;
                        break;

                        case 6:
                        case 7:
                        case 9:
                        t += 1.2f;
                        break;

                        case 8:
                        t += 6f;
                        break;

                        case 10:
                        t += +1.6f;
                        break;
                    }
                }
            }

            // On a free spin, the expansion step takes the place of the completion call. It leads
            // to ZobrazVyherneKombinacieComplete itself through SpocitajFeatureVyhru.
            if (_isFeautureSpin) {
                _winAnimationSequence.InsertCallback(t, () => this.DoplnFeatureVyhry());
            } else {
                _winAnimationSequence.InsertCallback(t, () => this.ZobrazVyherneKombinacieComplete());
            }
        }

        /// <summary>
        /// Expands _featureSymbol on a free spin. Reels with at least one visible feature symbol
        /// are collected with their other visible items, from item 3 down to item 1. If there are
        /// three such reels, or two for types 6 to 9, the highlights are cleared and the existing
        /// feature symbols are replayed at once. The other collected items then turn into the
        /// feature symbol, one every 0.3 s. Scoring follows 0.3 s after the last change, or at 0.3
        /// s if nothing expands.
        /// </summary>
        private void DoplnFeatureVyhry() {
            List<List<BooksValecItemScript>> itemsToReplace = new List<List<BooksValecItemScript>>();

            foreach (var element in _valce) {

                List<BooksValecItemScript> items = new List<BooksValecItemScript>();
                for (var i = 3; i >= 1; i--) {
                    if (element._valecItems[i]._type != _featureSymbol) {
                        items.Add(element._valecItems[i] as BooksValecItemScript);
                    }
                }

                // A reel without the feature symbol yields three items and is left out. A reel
                // full of it adds an empty list, which still counts toward the reel total.
                if (items.Count < 3) {
                    itemsToReplace.Add(items);
                }
            }

            // Example: feature symbol 4 once each on reels 1, 3 and 5 gives three lists of two
            // items, so six changes run from 0.3 s to 1.8 s and scoring comes at 2.1 s.
            float startTime = 0.3f;
            float deltaTime = 0.3f;

            _doplnFSymbolSequence = DOTween.Sequence();
            _doplnFSymbolSequence.SetId(TweensId);

            if (itemsToReplace.Count >= 3 || (itemsToReplace.Count >= 2 && (_featureSymbol == 8 || _featureSymbol == 9 || _featureSymbol == 7 || _featureSymbol == 6))) {
                // FinalClear dims every item while _isCountingWin is still true, and
                // DoplnFeatureSymbol then undims each feature item it touches.
                this.ZobrazVyherneKombinacieFinalClear();
                foreach (var element in _valce) {
                    for (var i = 3; i >= 1; i--) {
                        if (element._valecItems[i]._type == _featureSymbol) {
                            DoplnFeatureSymbol(element._valecItems[i] as BooksValecItemScript);
                        }
                    }
                }

                foreach (List<BooksValecItemScript> items in itemsToReplace) {
                    foreach (BooksValecItemScript item in items) {
                        BooksValecItemScript itemScript = item;
                        _doplnFSymbolSequence.InsertCallback(startTime, () => DoplnFeatureSymbol(itemScript));

                        startTime += deltaTime;
                    }
                }
            }

            _doplnFSymbolSequence.InsertCallback(startTime, () => SpocitajFeatureVyhru());
        }

        /// <summary>
        /// Sets the item to the feature symbol with the true flag, the same call
        /// ShowKnihyWindowComplete uses for feature symbols, then undims it. A sound plays for each
        /// item.
        /// </summary>
        private void DoplnFeatureSymbol(BooksValecItemScript itemScript) {
            SoundManager.PlaySFX(SoundModel.Instance.BooksAnimFeatureDoplnSymbol);
            itemScript.SetType(_featureSymbol, true);
            itemScript.SetIsDisabled(false);
        }

        /// <summary>
        /// Scores the feature symbol after expansion. On each line, matching items count wherever
        /// they sit, not only as a run from reel 1. Three or more pay, or two for types 6 to 9,
        /// through CountBetMultiplierInWinline with the feature symbol. With no paying line it
        /// finishes at once; otherwise these lines replace _vyherneKombinacie and play 0.6 s apart
        /// with the feature animation.
        /// </summary>
        private void SpocitajFeatureVyhru() {
            List<BooksWinLineVo> newSymbolsLines = new List<BooksWinLineVo>(); //vyherne kombinacie

            for (int i = 0; i < this.linesList.Count; i++) {
                BooksWinLineVo matchingSymbolsLineObj = new BooksWinLineVo();

                // get items
                BooksValecItemScript valecItem0 = this.Valec1._valecItems[this.linesList[i].Path[0] + 1].Item.GetComponent<BooksValecItemScript>();
                BooksValecItemScript valecItem1 = this.Valec2._valecItems[this.linesList[i].Path[1] + 1].Item.GetComponent<BooksValecItemScript>();
                BooksValecItemScript valecItem2 = this.Valec3._valecItems[this.linesList[i].Path[2] + 1].Item.GetComponent<BooksValecItemScript>();
                BooksValecItemScript valecItem3 = this.Valec4._valecItems[this.linesList[i].Path[3] + 1].Item.GetComponent<BooksValecItemScript>();
                BooksValecItemScript valecItem4 = this.Valec5._valecItems[this.linesList[i].Path[4] + 1].Item.GetComponent<BooksValecItemScript>();

                if (valecItem0._type == _featureSymbol) {
                    matchingSymbolsLineObj._items.Add(valecItem0);
                }

                if (valecItem1._type == _featureSymbol) {
                    matchingSymbolsLineObj._items.Add(valecItem1);
                }

                if (valecItem2._type == _featureSymbol) {
                    matchingSymbolsLineObj._items.Add(valecItem2);
                }

                if (valecItem3._type == _featureSymbol) {
                    matchingSymbolsLineObj._items.Add(valecItem3);
                }

                if (valecItem4._type == _featureSymbol) {
                    matchingSymbolsLineObj._items.Add(valecItem4);
                }

                // Example: feature symbol 3 on reels 1, 2 and 5 of a line gives three items and
                // 0.5 times the bet, even though reels 3 and 4 differ.
                if (matchingSymbolsLineObj._items.Count >= 3 || (matchingSymbolsLineObj._items.Count >= 2 && (_featureSymbol == 8 || _featureSymbol == 9 || _featureSymbol == 7 || _featureSymbol == 6))) {
                    matchingSymbolsLineObj._lineNumber = i;
                    matchingSymbolsLineObj._symbolType = _featureSymbol;
                    this.CountBetMultiplierInWinline(matchingSymbolsLineObj);

                    newSymbolsLines.Add(matchingSymbolsLineObj);
                }
            }

            if (newSymbolsLines.Count <= 0) {
                this.ZobrazVyherneKombinacieComplete();
                return;
            }

            _vyherneKombinacie = newSymbolsLines;

            // _currentWin already includes the regular lines, which AnimateWinLine added while
            // counting, so _totalWin becomes that amount plus the feature lines.
            this._totalWin = this._currentWin;
            this._totalWinMultiplier = 0;

            foreach (BooksWinLineVo t in newSymbolsLines) {
                this._totalWin += (long)(this._bet * t._betWinMultiplier);
                this._totalWinMultiplier += t._betWinMultiplier;
            }
            // Feature line multipliers also count toward the run total that sets the borders in
            // OsefujVyhry.
            this._knihyTotalMultiplier += this._totalWinMultiplier;

            if (this._totalWin > 0) {
                this._isWin = true;

                if (!this._isFeautureSpin) {
                    if (!this._isAutoSpin) {
                        this.ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(3);
                    }

                    this.ListaBot.RiskButton.gameObject.SetActive(true);
                }
            }

            this._winAnimationSequence = DOTween.Sequence();
            this._winAnimationSequence.SetId(TweensId);

            // AnimateWinLine is called with isFeatureWin true, so each feature line adds to
            // _currentWin even when _isCountingWin is off.
            float t2 = 0.2f;

            for (int i = 0; i < this._vyherneKombinacie.Count; ++i) {
                int lineNumber = i;
                this._winAnimationSequence.InsertCallback(t2, () => this.AnimateWinLine(lineNumber, true));
                t2 += 0.6f;
            }

            this._winAnimationSequence.InsertCallback(t2, () => this.ZobrazVyherneKombinacieComplete());
        }

        /// <summary>
        /// Dims items 0 to 4 on every reel, then undims each item of each win line. With no win
        /// lines it returns before dimming anything.
        /// </summary>
        private void HighlightWinItems() {
            if (this._vyherneKombinacie.Count <= 0) {
                return;
            }

            foreach (var element in _valce) {
                for (int c = 0; c < 5; c++) {
                    element._valecItems[c].Item.GetComponent<BooksValecItemScript>().SetIsDisabled(true);
                }
            }

            for (int i = 0; i < this._vyherneKombinacie.Count; i++) {
                foreach (BooksValecItemScript item in this._vyherneKombinacie[i]._items) {
                    item.SetIsDisabled(false);
                }
            }
        }

        /// <summary>
        /// Shows one win line. It stops the previous line's animations and animates each item with
        /// its position in the line and the line color. It then either draws the payline or, for
        /// type 10, marks the items with _BookSelector, and adds the line's amount to _currentWin
        /// under the condition below.
        /// </summary>
        private void AnimateWinLine(int lineNumber, bool isFeatureWin) {
            this.ClearWinlines();

            BooksWinLineVo line = this._vyherneKombinacie[lineNumber];
            for (int i = 0; i < line._items.Count; i++) {
                // Yellow stays only for the type-10 count line, whose _lineNumber is -1.
                Color lineColor = Color.yellow;
                if (line._lineNumber >= 0) {
                    //Highlight line
                    lineColor = this.linesList[line._lineNumber].Color;
                }

                line._items[i].Animate(line._symbolType, i, line._items.Count, lineColor, isFeatureWin);
            }

            // Any line that is not type 10 must carry a payline index, because the drawing indexes
            // linesList with it.
            if (line._symbolType != 10) {
                Vector3 linesCenter = new Vector3(-287f, -121f, 0f);
                int itemWidth = _itemWidth + 6;
                int itemHeight = this._itemHeight;

                List<Vector3> v = new List<Vector3>();
                v.Add(linesCenter + new Vector3((-itemWidth / 2f), this.linesList[line._lineNumber].Path[0] * itemHeight, 0));
                for (int i = 0; i < this.linesList[line._lineNumber].Path.Count; i++) {
                    v.Add(linesCenter + new Vector3(i * itemWidth, (this.linesList[line._lineNumber].Path[i] * itemHeight), 0));
                }
                v.Add(linesCenter + new Vector3(((this.linesList[line._lineNumber].Path.Count - 1) * itemWidth) + (itemWidth / 2f), (this.linesList[line._lineNumber].Path[this.linesList[line._lineNumber].Path.Count - 1]) * itemHeight, 0));

                this.HighlightLine._path = v;
                this.HighlightLine.DrawLines(this.linesList[line._lineNumber].Color, 8);
            } else if (line._symbolType == 10) {
                _BookSelector.Clear();
                for (int i = 0; i < line._items.Count; i++) {
                    BooksValecItemScript item = line._items[i];
                    _BookSelector.AddPosition(item.gameObject.transform);
                    _BookSelector.AddEffect(item.gameObject.transform);
                }
            }

            // The displayed win goes up line by line only while counting. After a big win
            // BigWinComplete has already added the full total, and this check stops it being added
            // a second time; the feature expansion's lines come after that total and always add.
            if (this._isCountingWin || isFeatureWin) {
                // Uses the same decimal step as SpocitajVyhru, so the regular lines added here sum
                // to the amount it added to _totalWin for them.
                this._currentWin += (long)(this._bet * (double)(decimal)line._betWinMultiplier);
                this.ListaBot.RefreshWin(true, 0.4f);
                this.ListaBot.AnimationWinPlay(lineNumber, this._vyherneKombinacie.Count, _totalWinMultiplier);
            }
        }

        /// <summary>
        /// Runs when the big or mega popup closes. It pays the whole total at once (which already
        /// holds the earlier feature wins) and then replays the line display.
        /// </summary>
        public override void BigWinComplete() {
            // Clearing _isCountingWin also makes SpinButtonClick skip its counting branch, so a
            // press during the replay goes on to collect or continue.
            this._currentWin = this._totalWin;
            this.ListaBot.RefreshWin(true, 2f);
            this._isCountingWin = false;

            this.PrepareRiskButton();

            if (this._isWin) {
                this.ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(3);

                // A pending trigger gets no gamble prompt, because the next press goes to
                // PadliKnihy.
                if (!_padliKnihy) {
                    ///// SOUND
                    SoundManager.PlaySFX(this.ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
                    this.ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
                }
            }

            this.ZobrazVyherneKombinacie();

            // In auto test mode, autospin restarts through CallBackManager with a delay of 2.
            // Otherwise, an autospin requested during the popup starts now, in state 2 and at
            // normal time scale.
            if (LevelEngineBoss.Instance.IS_AUTO_TEST_MODE) {
                CallBackManager.Instance.AddCallBack(2, StartAutoSpin);
            } else if (this._isWaitingToStartAutoSpin) {
                this._isWaitingToStartAutoSpin = false;
                this._isAutoSpin = true;
                this.ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(2);
                this.RefreshTimeScale(false);
            }
        }

        /// <summary>
        /// Ends the display of a result. It passes AfterEverySpinActions two flags: whether the
        /// spin belongs to a feature run, and whether it is the last free spin with no retrigger.
        /// The second case closes the feature: the counter is hidden, the final win window shows
        /// _currentWin, the level soundtrack returns, the run total resets, and both buttons stay
        /// locked until ShowFinalWinWindowComplete.
        /// </summary>
        protected override void ZobrazVyherneKombinacieComplete(bool winAnimationSequenceWasKilled = false) {
            this._winAnimationSequence = null;
            this.ListaBot.AnimationWinStop();
            base.AfterEverySpinActions(this._isFeautureSpin || _padliKnihy, this._isFeautureSpin && this._featureSpins <= 0 && !_padliKnihy,
                winAnimationSequenceWasKilled);

            // Offers the gamble prompt only for a basic win on a paid spin; big and mega wins get
            // theirs from BigWinComplete.
            if (this._isWin && this._winType == WIN_TYPE_BASIC &&
                !this._isFeautureSpin) {
                ///// SOUND
                SoundManager.PlaySFX(this.ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
                this.ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
            }

            if (this._isFeautureSpin && this._featureSpins <= 0 && !_padliKnihy) {
                this.BooksFreeSpinScript.Hide();
                this.ListaBot.RiskButton.gameObject.SetActive(true);
                this.BooksFeautureGamesWindowsScript.ShowFinalWinWindow(this._currentWin);
                PlayFeatureSundtrack(false);

                _knihyTotalMultiplier = 0;
                if (!this._isAutoSpin) {
                    this.ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(3);
                }

                this.ListaBot.SpinButton.interactable = false;
                this.ListaBot.RiskButton.interactable = false;
            }

            // _isCountingWin is cleared before FinalClear, so every item is undimmed, and before
            // the autospin press, so that press is not taken as a speed-up.
            this._isCountingWin = false;

            this.RefreshTimeScale(false);

            this.ZobrazVyherneKombinacieFinalClear();

            // A killed win sequence does not chain into the next autospin press.
            if (this._isAutoSpin && !winAnimationSequenceWasKilled) {
                this.SpinButtonClick();
            }
        }

        /// <summary>
        /// Stops the line animations and hides the payline, then sets the dimmed state of items 0
        /// to 4 on each reel to _isCountingWin. Items stay dimmed while counting goes on and are
        /// undimmed once it has ended.
        /// </summary>
        private void ZobrazVyherneKombinacieFinalClear() {
            this.ClearWinlines();

            foreach (var element in _valce) {
                for (int c = 0; c < 5; c++) {
                    element._valecItems[c].Item.GetComponent<BooksValecItemScript>().SetIsDisabled(this._isCountingWin);
                }
            }
        }

        /// <summary>
        /// Stops only the items in the current _vyherneKombinacie, so it has to run before that
        /// list is replaced.
        /// </summary>
        private void ClearWinlines() {
            foreach (BooksWinLineVo line in this._vyherneKombinacie) {
                foreach (BooksValecItemScript item in line._items) {
                    item.StopAnimation();
                }
            }

            this.HighlightLine.SetVisible(false);
        }

        /// <summary>
        /// Handler for the end of the first trigger window. It sets the counter's symbol, shows the
        /// counter, unlocks spinning and starts the feature soundtrack. It also re-sets every reel
        /// item already of _featureSymbol with the true flag. Autospin continues straight into the
        /// first free spin.
        /// </summary>
        public void ShowKnihyWindowComplete() {
            this.BooksFreeSpinScript.SetType(this._featureSymbol);
            this.BooksFeautureGamesWindowsScript.HideAll();
            this.BooksFreeSpinScript.Show();
            this.ListaBot.SpinButton.interactable = true;
            this.PlayFeatureSundtrack(true);


            foreach (var element in _valce) {
                foreach (IValecItemScript item in element._valecItems) {
                    if (item._type == _featureSymbol) {
                        item.SetType(this._featureSymbol, true);
                    }
                }
            }

            if (this._isAutoSpin) {
                this.SpinButtonClick();
            }
        }

        /// <summary>
        /// The counter already shows the new total from PadliKnihy, so this only closes the window,
        /// unlocks spinning and resumes autospin.
        /// </summary>
        public void ShowMoreSpinsWindowComplete() {
            this.BooksFeautureGamesWindowsScript.HideAll();
            this.ListaBot.SpinButton.interactable = true;

            if (this._isAutoSpin) {
                this.SpinButtonClick();
            }
        }

        /// <summary>
        /// Ends the feature: clears its state, restores both buttons, and offers the gamble when
        /// _totalWin is above 0. It then re-sets every item through the one-argument SetType,
        /// without the flag the feature calls passed.
        /// </summary>
        public void ShowFinalWinWindowComplete() {
            this.BooksFeautureGamesWindowsScript.HideAll();
            this._isFeautureSpin = false;
            this._featureSymbol = 0;
            this.BooksFreeSpinScript.Hide();
            this.ListaBot.SpinButton.interactable = true;
            this.ListaBot.RiskButton.interactable = true;

            if (this._totalWin > 0) {
                this.ListaBot.RiskButton.gameObject.SetActive(true);
                ///// SOUND
                SoundManager.PlaySFX(this.ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
                this.ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
            }

            foreach (var element in _valce) {
                foreach (IValecItemScript item in element._valecItems) {
                    item.SetType(item._type);
                }
            }

            if (_isAutoSpin) {
                SpinButtonClick();
            }
        }

        /// <summary>
        /// true plays the feature soundtrack; false asks LevelScreenView to play the level
        /// soundtrack again.
        /// </summary>
        private void PlayFeatureSundtrack(bool canPlay) {
            if (canPlay) {
                SoundManager.Play(SoundModel.Instance.FeatureGameSoundtrack, true);
            } else {
                LevelScreenView.Instance.PlaySoundTrack();
            }
        }

        /// <summary>
        /// Fills the reels for Generuj: five strip symbols per reel, which InitValce then puts on
        /// the reel items that are scored.
        /// </summary>
        private void NaplnValceDebug() {
            var selectedTypes = new List<int>();

            // _prewRandomType is reseeded, so each generated board starts from a new random type
            // instead of the previous board's last draw.
            _prewRandomType = this.GetRandomType();

            var pravdepodobnostZmeny = 90;

            for (int i = 0; i < 5; i++) {
                selectedTypes.Add(GetRandomSelectedType(selectedTypes, pravdepodobnostZmeny));
            }
            this.Valec1._rotateItemsTypes = selectedTypes;

            selectedTypes = new List<int>();
            for (int i = 0; i < 5; i++) {
                selectedTypes.Add(GetRandomSelectedType(selectedTypes, pravdepodobnostZmeny));
            }
            this.Valec2._rotateItemsTypes = selectedTypes;

            selectedTypes = new List<int>();
            for (int i = 0; i < 5; i++) {
                selectedTypes.Add(GetRandomSelectedType(selectedTypes, pravdepodobnostZmeny));
            }
            this.Valec3._rotateItemsTypes = selectedTypes;

            selectedTypes = new List<int>();
            for (int i = 0; i < 5; i++) {
                selectedTypes.Add(GetRandomSelectedType(selectedTypes, pravdepodobnostZmeny));
            }
            this.Valec4._rotateItemsTypes = selectedTypes;

            selectedTypes = new List<int>();
            for (int i = 0; i < 5; i++) {
                selectedTypes.Add(GetRandomSelectedType(selectedTypes, pravdepodobnostZmeny));
            }
            this.Valec5._rotateItemsTypes = selectedTypes;

            // One list of three last items is shared by all five reels.
            List<int> selectedTypes2 = new List<int>();

            for (int i = 0; i < 3; i++) {
                selectedTypes2.Add(GetRandomSelectedType(selectedTypes2, 90));
            }
            this.Valec1.SetLastItems(selectedTypes2);
            this.Valec2.SetLastItems(selectedTypes2);
            this.Valec3.SetLastItems(selectedTypes2);
            this.Valec4.SetLastItems(selectedTypes2);
            this.Valec5.SetLastItems(selectedTypes2);

        }

        [ShowAsButton]
        private void Generuj() {
            for (int i = 0; i < 100000; i++) {
                _padliKnihy = false;
                NaplnValceDebug();
                InitValce();
                this._vyherneKombinacie = new List<BooksWinLineVo>();
                this.SpocitajLines();
                this.SpocitajKnihy();
                this.FixAndRecountMultipliers();

                this.VygenerujPrototype();
            }

            WinPrototypes.Instance.GenerateBinaryFilesByLevelId(new string[] { "Levels/Books" });
            WinPrototypes.Instance.Logguj("Levels/Books");
        }

        /// <summary>
        /// Records the scored board. IsWin is set when any win line exists, even one paying 0, and
        /// BetWinMultiplier sums all line multipliers. SymbolTypes lists items 1 to Count-2 of each
        /// reel, reel by reel. With five items per reel that gives 15 entries, the layout
        /// OsefujVyhry splits back into three per reel.
        /// </summary>
        private void VygenerujPrototype() {
            BooksWinPrototypeVo prototype = new BooksWinPrototypeVo();

            prototype.BetWinMultiplier = 0;
            prototype.IsWin = this._vyherneKombinacie.Count >= 1;
            prototype.PadliKnihy = this._padliKnihy;
            prototype.PocetKnih = this._pocetKnih;

            foreach (BooksWinLineVo t in this._vyherneKombinacie) {
                prototype.BetWinMultiplier += t._betWinMultiplier;
            }

            for (int i = 0; i < _valce.Count; i++) {
                for (int j = 1; j < _valce[i]._valecItems.Count - 1; j++) {
                    prototype.SymbolTypes.Add(_valce[i]._valecItems[j]._type);
                }
            }

            WinPrototypes.Instance.AddPrototype(prototype, "Levels/Books");
        }

        private void Update() {
        }
    }
}
