/*
 * Runs a five-reel, three-row slot level. A spin charges the bet, fills every reel with a random
 * strip and three landing symbols, and may replace those landing symbols with a stored win
 * prototype. It then rotates the reels and stops them one after another on a DOTween timeline.
 * When the fifth reel reports that its rotation has finished, the engine scans the rows for
 * scatter and payline wins and prices each combination from a payout table. It then either plays
 * the combinations one by one or starts a big-win sequence. The list of winning combinations is
 * shared state: each evaluation rebuilds it, and the animation, clearing and prototype code read
 * it afterwards, while editor buttons reuse the same evaluation to generate prototypes stored in
 * the reel-by-reel order the spin path slices them back into.
 */
namespace Assets.Main.src.game.engines.sizzling
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Assets.External_Assets.Utils;
    using Assets.External_Assets.Utils.extensions;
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

    /// <summary>
    /// Reel order matters throughout: Valec1 is stopped first and Valec5 last, and only Valec5's
    /// finish signal triggers win evaluation. The rows that take part in wins are items 1 to 3 of
    /// each reel's _valecItems, so line rows 0 to 2 are looked up with an offset of one.
    /// </summary>
    public class SizzlingEngine : LevelEngine
    {
        // obsahuje vsetky vyherne kombinacie (na linke staci aby boli vsetky ikony rovnake, resp. pokial je spolu zoz. ikony. scatter ulozi zvlast)
        public List<SizzlingWinLineVo> _vyherneKombinacie = new List<SizzlingWinLineVo>();

        /// <summary>
        /// Public so they can be assigned from the scene. Init copies them into _valce in this
        /// order, which is the order SpocitajScatter, ZobrazVyherneKombinacieFinalClear and
        /// VygenerujPrototype walk.
        /// </summary>
        public ValecScript Valec1;
        public ValecScript Valec2;
        public ValecScript Valec3;
        public ValecScript Valec4;
        public ValecScript Valec5;

        /// <summary>
        /// Delay before the first winning combination is shown in ZobrazVyherneKombinacie.
        /// </summary>
        private const float DurationEachRoll = 0.2f;

        /// <summary>
        /// Used only to space the highlight line horizontally, with 3 added as a gap between reels.
        /// </summary>
        private int _itemWidth = 156;
        /// <summary>
        /// Passed to every reel's Init and also used as the vertical step between rows of the
        /// highlight line.
        /// </summary>
        private int _itemHeight = 136;

        /// <summary>
        /// Last type returned by GetRandomSelectedType, kept across calls and across reels so a
        /// symbol can repeat into the next position. It starts at 7 and is reseeded only by
        /// NaplnValceDebug.
        /// </summary>
        private int _prewRandomType = 7;

        public override void Init()
        {
            // Built before base.Init runs, so reel loops, such as the listener wiring in
            // InitValce, find all five reels whenever they run.
            this._valce = new List<ValecScript>
                              {
                                  this.Valec1,
                                  this.Valec2,
                                  this.Valec3,
                                  this.Valec4,
                                  this.Valec5
                              };
            base.Init();
        }

        protected override void DefineLines()
        {
            // Each path gives the row (0 to 2) hit on reels 1 to 5. The list index becomes the
            // payline number, and the colour is used both for item animation and for the drawn
            // line. Indices 0 to 2 are straight rows, and 3 and 4 are V shapes.
            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("00aeef"), new List<int> { 1, 1, 1, 1, 1 }));
            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("a186be"), new List<int> { 2, 2, 2, 2, 2 }));
            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("69f04c"), new List<int> { 0, 0, 0, 0, 0 }));
            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ffdf00"), new List<int> { 2, 1, 0, 1, 2 }));
            this.linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ed1c24"), new List<int> { 0, 1, 2, 1, 0 }));
        }

        public override void SpinButtonClick()
        {
            // Base handling runs first, and the interactable check below reads the button state as
            // base leaves it.
            base.SpinButtonClick();

            if (!this.ListaBot.SpinButton.interactable)
            {
                return;
            }

            // While a win is being counted, a click only speeds the animation up, and only once
            // the sequence has run at least 0.21 s. The return means this branch never starts a
            // new spin.
            if (this._isCountingWin)
            {
                ////zrychlovanie ak sa pocita vyhra
                if (this._winAnimationSequence != null)
                {
                    if (this._winAnimationSequence.Elapsed() >= 0.21f)
                    {
                        this.RefreshTimeScale(true);
                    }
                }

                return;
            }

            // During a spin, a click speeds the stop timeline up while it still has time left. It
            // never stops reels directly.
            if (this._isSpinning)
            {
                ////zrychlovanie ak sa toci valec
                if (this.SpinSequence.Elapsed() < this.SpinSequence.Duration())
                {
                    this.RefreshTimeScale(true);
                }
            }
            else
            {
                // Between spins, a pending win is handed to the bottom bar instead of spinning, so
                // a new spin starts only when _isWin is false.
                if (this._isWin)
                {
                    this.ListaBot.ShowWinAnimation();
                }
                else
                {
                    this.Spin();
                }
            }
        }

        private void Spin()
        {
            // With too little soft currency, autospin is stopped and the no-credits offer is
            // shown. Nothing is charged, no state changes and no reel moves.
            if (ProfileHelper.GetSoftCurrency() < this._bet)
            {
                this.StopAutoSpin(false);
                SpecialOfferManager.Instance.ActionNoCredits();
                return;
            }

            // Set before the other steps, so clicks during the spin are routed to the speed-up
            // branch of SpinButtonClick.
            this._isSpinning = true;

            // Reel strips and landing symbols are decided here, before rotation starts, so the
            // outcome is fixed by the time the bet is taken and the reels begin to move.
            this.OsefujVyhry();

            // Reported before the charge below, so the balance sent is the pre-spin one.
            AnalyticsWrapper.ReportSpinStart(ProfileHelper.GetSoftCurrency(), this._bet, this._isAutoSpin);

            // Experience is granted for every spin from the bet alone, independent of whether it
            // wins.
            ProfileHelper.AddExperience(Assets.Main.src.app.model.ProfileHelper.GetRewardExperienceByBet(this._bet), "Levels/Sizzling");

            // odpocitanie softmeny za spin
            ProfileHelper.AddSoftCurrency(-this._bet, "SLOT_SPIN");

            // zapocitanie do levelSpinov -> porovnava sa  s levelLockerLevelsteps.Spins
            ProfileHelper.ReportSpin("SlotDefSizzling");

            // Refreshed after _isSpinning is set, so the buttons reflect the spinning state.
            this.RefreshButtons();
            SoundManager.PlaySFX(SoundModel.Instance.ValecSpining);
            // The same value 13 is passed to every reel's Rotate.
            var duration = 13;
            this.Valec1.Rotate(duration);
            this.Valec2.Rotate(duration);
            this.Valec3.Rotate(duration);
            this.Valec4.Rotate(duration);
            this.Valec5.Rotate(duration);

            float currentInsertTime = 0;
            // Stop callbacks fire at 0.8, 1.0, 1.2, 1.4 and 1.6 s of sequence time, from left to
            // right, and the shared TweensId tags this sequence with the engine's other tweens.
            // The win is not evaluated at 1.6 s but when Valec5 reports that its rotation has
            // finished.
            this.SpinSequence = DOTween.Sequence();
            this.SpinSequence.SetId(TweensId);
            currentInsertTime = currentInsertTime + 0.8f;
            this.SpinSequence.InsertCallback(currentInsertTime, () => { this.Valec1.Stop(); });
            currentInsertTime = currentInsertTime + 0.2f;
            this.SpinSequence.InsertCallback(currentInsertTime, () => { this.Valec2.Stop(); });
            currentInsertTime = currentInsertTime + 0.2f;
            this.SpinSequence.InsertCallback(currentInsertTime, () => { this.Valec3.Stop(); });
            currentInsertTime = currentInsertTime + 0.2f;
            this.SpinSequence.InsertCallback(currentInsertTime, () => { this.Valec4.Stop(); });
            currentInsertTime = currentInsertTime + 0.2f;
            this.SpinSequence.InsertCallback(currentInsertTime, () => { this.Valec5.Stop(); });
        }

        /// <summary>
        /// Listener for every reel's finish signal. Reels 1 to 4 are ignored, so evaluation runs
        /// once per spin, after the last reel.
        /// </summary>
        private void SpinValecSequenceComplete(ValecScript valec)
        {
            if (valec == this.Valec5)
            {
                this.OnSpinComplete();
            }
        }

        // po dojeti zvalcov sa vypocita vyhra a zobrazia vyherne kombinacie
        private void OnSpinComplete()
        {
            // RefreshTimeScale is called without the true flag used by speed-up clicks before the
            // win is shown. _isSpinning is cleared only after SpocitajVyhru has set _isWin and
            // _isCountingWin, so the next click lands in the right branch.
            this.RefreshTimeScale();
            this.SpocitajVyhru();
            this._isSpinning = false;
            this.RefreshButtons();
        }

        protected override void InitValce(bool isGeneratorMode = false)
        {
            // Every reel uses the same item prefab path and item height, and the generator flag is
            // forwarded unchanged.
            this.Valec1.Init("ValecItems/SizzlingValecItem", this._itemHeight, 3, false, isGeneratorMode);
            this.Valec2.Init("ValecItems/SizzlingValecItem", this._itemHeight, 3, false, isGeneratorMode);
            this.Valec3.Init("ValecItems/SizzlingValecItem", this._itemHeight, 3, false, isGeneratorMode);
            this.Valec4.Init("ValecItems/SizzlingValecItem", this._itemHeight, 3, false, isGeneratorMode);
            this.Valec5.Init("ValecItems/SizzlingValecItem", this._itemHeight, 3, false, isGeneratorMode);

            // Each reel reports its finish to SpinValecSequenceComplete and its item clicks to
            // SignalValecItemClick.
            foreach (var valec in this._valce)
            {
                valec.SignalRotationFinished.AddListener(this.SpinValecSequenceComplete);
                valec.SignalValecItemClick.AddListener(this.SignalValecItemClick);
            }
        }

        private void SignalValecItemClick(IValecItemScript valecItem)
        {
            // Sets a clicked item to the symbol that SizzlingSymbols.GetNextSymbol returns for its
            // current type, so repeated clicks step it on further each time.
            valecItem.SetType(SizzlingSymbols.GetNextSymbol(valecItem._type));
        }

        protected override void NaplnValce()
        {
            // Each reel gets its own fresh 40-symbol strip and its own three landing symbols.
            // Because every list is new, the at-most-once limit on types 8 and 9 applies per strip
            // and per landing set, not across reels. _prewRandomType carries over between lists,
            // so the first symbol of one list can repeat the last of the previous one.
            var symbolsInValecSpin = 40;
            var probabilityOfSymbolChange = 90;
            List<int> rollItemsTypes = new List<int>();
            for (var i = 0; i < symbolsInValecSpin; i++)
            {
                rollItemsTypes.Add(this.GetRandomSelectedType(rollItemsTypes, probabilityOfSymbolChange));
            }

            this.Valec1._rotateItemsTypes = rollItemsTypes;
            rollItemsTypes = new List<int>();
            for (var i = 0; i < symbolsInValecSpin; i++)
            {
                rollItemsTypes.Add(this.GetRandomSelectedType(rollItemsTypes, probabilityOfSymbolChange));
            }

            this.Valec2._rotateItemsTypes = rollItemsTypes;
            rollItemsTypes = new List<int>();
            for (var i = 0; i < symbolsInValecSpin; i++)
            {
                rollItemsTypes.Add(this.GetRandomSelectedType(rollItemsTypes, probabilityOfSymbolChange));
            }

            this.Valec3._rotateItemsTypes = rollItemsTypes;
            rollItemsTypes = new List<int>();
            for (var i = 0; i < symbolsInValecSpin; i++)
            {
                rollItemsTypes.Add(this.GetRandomSelectedType(rollItemsTypes, probabilityOfSymbolChange));
            }

            this.Valec4._rotateItemsTypes = rollItemsTypes;
            rollItemsTypes = new List<int>();
            for (var i = 0; i < symbolsInValecSpin; i++)
            {
                rollItemsTypes.Add(this.GetRandomSelectedType(rollItemsTypes, probabilityOfSymbolChange));
            }

            this.Valec5._rotateItemsTypes = rollItemsTypes;
            ////nastavenie poslednych 3 itemov zvalca
            var lastItems = new List<int>();

            for (var i = 0; i < 3; i++)
            {
                lastItems.Add(this.GetRandomSelectedType(lastItems, probabilityOfSymbolChange));
            }

            this.Valec1.SetLastItems(lastItems);

            lastItems = new List<int>();
            for (var i = 0; i < 3; i++)
            {
                lastItems.Add(this.GetRandomSelectedType(lastItems, probabilityOfSymbolChange));
            }

            this.Valec2.SetLastItems(lastItems);
            lastItems = new List<int>();
            for (var i = 0; i < 3; i++)
            {
                lastItems.Add(this.GetRandomSelectedType(lastItems, probabilityOfSymbolChange));
            }

            this.Valec3.SetLastItems(lastItems);
            lastItems = new List<int>();
            for (var i = 0; i < 3; i++)
            {
                lastItems.Add(this.GetRandomSelectedType(lastItems, probabilityOfSymbolChange));
            }

            this.Valec4.SetLastItems(lastItems);
            lastItems = new List<int>();
            for (var i = 0; i < 3; i++)
            {
                lastItems.Add(this.GetRandomSelectedType(lastItems, probabilityOfSymbolChange));
            }

            this.Valec5.SetLastItems(lastItems);
        }

        private void OsefujVyhry()
        {
            this.NaplnValce();

            // The prototype is chosen by bet for this level. The as-cast gives null if the
            // returned object is not a WinPrototypeVo.
            var winRatio = BrainScript.Instance.GetWinPrototypeVoByBet(this._bet, "Levels/Sizzling") as WinPrototypeVo;
            // Both test flags replace the bet-based prototype. When both are set, the multiplier
            // flag wins because it is applied last.
            if (LevelEngineBoss.Instance._testZadelFeatureGame)
            {
                // sizzling nema do verzie v0.47 fiuerovku ak by sme chceli mat megawin teda 25x sa bude generovat 15,
                // inak by kod nic nedaval preto iba tento debug s chybou na konzolu TB-1427
                winRatio = BrainScript.Instance.GetFeatureGamePrototypeByLevelId(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId) as WinPrototypeVo;
                Debug.LogError("Sizzling nema Fíčurovku - davam megawin");
            }

            if (LevelEngineBoss.Instance._testZadelNasobok)
            {
                var nasobok = LevelEngineBoss.Instance._testNasobok;
                // A requested multiplier not listed in WantedMultiplierSizzling falls back to the
                // first listed value, and all listed values are logged joined by ';'.
                if (WinPrototypes.Instance.WantedMultiplierSizzling.IndexOf(nasobok) == -1)
                {
                    nasobok = WinPrototypes.Instance.WantedMultiplierSizzling[0];
                    var multipls = string.Join(";", WinPrototypes.Instance.WantedMultiplierSizzling.Select(x => x.ToString()).ToArray());
                    Debug.LogError(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId + " nema taky nasoobok definovany! su definovane tieto:" + multipls);
                }

                winRatio = WinPrototypes.Instance.GetRandomByWinMultiplier(nasobok, "Levels/Sizzling") as WinPrototypeVo;
            }

            // Prototype symbols are stored reel by reel, three per reel, so entries 0-2 go to reel
            // 1, 3-5 to reel 2 and so on up to 12-14. A null prototype, or one with fewer than 15
            // symbols, leaves the random landing symbols and the previous LastPrototype in place.
            if (winRatio != null && winRatio.SymbolTypes.Count >= 15)
            {
                this.Valec1.SetLastItems(winRatio.SymbolTypes.GetRange(0, 3).ToList());
                this.Valec2.SetLastItems(winRatio.SymbolTypes.GetRange(3, 3).ToList());
                this.Valec3.SetLastItems(winRatio.SymbolTypes.GetRange(6, 3).ToList());
                this.Valec4.SetLastItems(winRatio.SymbolTypes.GetRange(9, 3).ToList());
                this.Valec5.SetLastItems(winRatio.SymbolTypes.GetRange(12, 3).ToList());

                this.LastPrototype = winRatio;
            }
        }

        private int GetRandomType()
        {
            // Unity's integer Random.Range excludes the upper bound, so this yields 1 to 9.
            return UnityEngine.Random.Range(1, 10);
        }

        private int GetRandomFruitType()
        {
            // Yields 1 to 7, never 8 or 9, so a replacement drawn here cannot trip either limit in
            // GetRandomSelectedType again.
            return UnityEngine.Random.Range(1, 8);
        }

        private int GetRandomSelectedType(List<int> valecSymbols, int pravdepodobnostZmeny = 50)
        {
            // With chance pravdepodobnostZmeny percent a new type from 1 to 9 is drawn; otherwise
            // the previous result is repeated. For example, with 90 a roll of 95 keeps the
            // previous type. Types 9 and 8 may then appear at most once in valecSymbols: a
            // candidate already present there is replaced by a type from 1 to 7.
            var randomType = this._prewRandomType;

            if (UnityEngine.Random.Range(0, 100) < pravdepodobnostZmeny)
            {
                randomType = this.GetRandomType();
            }

            // A candidate other than 9 ends the loop after one pass, because continue with
            // findsame false exits. A 9 found in the list ends it after two passes, since the
            // replacement is never 9.
            var findsame = true;
            while (findsame)
            {
                ////zolik nesmie byt viac krat v tocci
                findsame = false;

                if (randomType != 9)
                {
                    continue;
                }

                foreach (var symbol in valecSymbols)
                {
                    if (symbol == 9)
                    {
                        findsame = true;
                        randomType = this.GetRandomFruitType();
                    }
                }
            }

            // Same check for type 8, run after the 9 check. Its replacement can be neither 8 nor
            // 9, so both limits hold on return.
            findsame = true;
            while (findsame)
            {
                ////hviezda nesmie byt viac krat v tocci
                findsame = false;

                if (randomType != 8)
                {
                    continue;
                }

                foreach (var symbol in valecSymbols)
                {
                    if (symbol == 8)
                    {
                        findsame = true;
                        randomType = this.GetRandomFruitType();
                    }
                }
            }

            // Stored so the next call, in this list or the next one, can repeat it.
            this._prewRandomType = randomType;

            return randomType;
        }

        private void SpocitajVyhru()
        {
            // vyherné kombinácie uloží do this._vyherneKombinacie;
            this._isCountingWin = true;
            // Order matters: combinations are collected (scatter, then lines), priced by
            // RecountMultipliers, and only then summed.
            this._vyherneKombinacie = new List<SizzlingWinLineVo>();
            this.SpocitajScatter();
            this.SpocitajLines();
            this.RecountMultipliers();
            this._totalWin = 0;
            this._totalWinMultiplier = 0;

            // Each share is truncated to whole credits on its own. For example, bet 100 with a
            // line at multiplier 5 and a scatter at 2 gives _totalWin 700 and _totalWinMultiplier
            // 7.
            foreach (var winLines in this._vyherneKombinacie)
            {
                this._totalWin = this._totalWin + (long)(this._bet * (double)winLines._betWinMultiplier);
                this._totalWinMultiplier = this._totalWinMultiplier + winLines._betWinMultiplier;
            }

            // _isWin is true only when the summed credits are positive.
            this._isWin = this._totalWin > 0;
            ////ak existuje aspon jedna vyhra, zobrazime vyherne kombinacie, inak dokoncime spin

            this.RefreshWinType();
            // The basic type plays the combinations one by one. The other types shake the engine
            // and flare every winning item at once, then after 2.1 s show a popup for big and mega
            // wins.
            if (this._winType == WIN_TYPE_BASIC)
            {
                this.ZobrazVyherneKombinacie();
                this.PrepareRiskButton();
            }
            else
            {
                SoundManager.PlaySFX(SoundModel.Instance.MegaWinStart, false, 0f, 0.5f);
                float currentInsertTime = 0;
                var totalWinSequence = DOTween.Sequence();
                totalWinSequence.SetId(TweensId);
                totalWinSequence.InsertCallback(currentInsertTime, () => { AnimationHelper.PlayAnimation(this.gameObject, ShakeAnimationId); });
                totalWinSequence.InsertCallback(currentInsertTime, this.ShowBigWinAnimationsOnItems);

                currentInsertTime += 2.1f;

                if (this._winType == WIN_TYPE_BIG_WIN)
                {
                    // Autospin is stopped before the popup is scheduled, passing the current
                    // autospin state.
                    this.StopAutoSpin(this._isAutoSpin);
                    totalWinSequence.InsertCallback(currentInsertTime, () => { ScreenHolder.Instance.ShowScreen("BigWinPopup"); });
                }
                else if (this._winType == WIN_TYPE_MEGA_WIN)
                {
                    this.StopAutoSpin(this._isAutoSpin);
                    totalWinSequence.InsertCallback(currentInsertTime, () => { ScreenHolder.Instance.ShowScreen("MegaWinPopup"); });
                }
                else
                {
                    // Any other win type stops autospin and puts the spin button into state 1 at
                    // once, with no popup.
                    this.StopAutoSpin();
                    this.ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(1);
                }
            }
        }

        private void ShowBigWinAnimationsOnItems()
        {
            // Used by the big-win path: every item of every combination gets both the flare and
            // the corner animation at the same moment, instead of line by line.
            foreach (var t in this._vyherneKombinacie)
            {
                var vyherna = t;
                foreach (var valecItem in vyherna._items)
                {
                    valecItem.AnimateBigFlare();
                    valecItem.AnimateCorner();
                }
            }
        }

        // metoda hlada scatter v celom valci a ak je ich viac/rovnaky ako 3, okamui statnu vyhru a pripise ju do zoznamu vyhernych kombinacii;
        private void SpocitajScatter()
        {
            // Counts scatters anywhere in rows 1 to 3 of every reel, not along a payline. The
            // entry uses line number -1, which AnimateWinLine reads as having no line colour.
            // Because lines are added after it, a scatter win is always the first entry.
            var scatter = new SizzlingWinLineVo();
            scatter._lineNumber = -1;
            scatter._symbolType = SizzlingSymbols.SCATTER_TYPE;
            foreach (var valec in this._valce)
            {
                //// prvy a posledny item netreba porovnavat, nemovu sa zucastnit vyheru
                for (var j = 1; j < 4; j++)
                {
                    if (valec._valecItems[j]._type == SizzlingSymbols.SCATTER_TYPE)
                    {
                        scatter._items.Add(valec._valecItems[j] as SizzlingValecItemScript);
                    }
                }
            }

            // Three or more items make a win. The payout table prices counts of 3, 4 and 5, and
            // any larger count keeps multiplier 1.
            if (scatter._items.Count >= 3)
            {
                this._vyherneKombinacie.Add(scatter);
            }
        }

        // Porovna jednotlive ikony na vsetkych linach a pokial su vsetky rovnake alebo zolik, zapise ich do zoznamu vyhernych kombinacii
        private void SpocitajLines()
        {
            // For each line, the reference symbol pom is the first non-MULTIPLIER symbol from the
            // left, and MULTIPLIER then stands in for pom. Lengths are tried longest first (5,
            // then 4, then 3 from reel 1), and continue keeps only the first match, so a line
            // yields at most one entry. Example: [MULTIPLIER, A, A, B, A] gives pom = A, reels 1-3
            // match and reel 4 fails, so a 3-item line of A is added.
            for (var i = 0; i < this.linesList.Count; i++)
            {
                ////podla cisel v path z line definitions sa vyber item z kazdeho valca potrebny k porovnaniu
                var item1 = this.Valec1._valecItems[this.linesList[i].Path[0] + 1].Item.GetComponent<SizzlingValecItemScript>();
                var item2 = this.Valec2._valecItems[this.linesList[i].Path[1] + 1].Item.GetComponent<SizzlingValecItemScript>();
                var item3 = this.Valec3._valecItems[this.linesList[i].Path[2] + 1].Item.GetComponent<SizzlingValecItemScript>();
                var item4 = this.Valec4._valecItems[this.linesList[i].Path[3] + 1].Item.GetComponent<SizzlingValecItemScript>();
                var item5 = this.Valec5._valecItems[this.linesList[i].Path[4] + 1].Item.GetComponent<SizzlingValecItemScript>();

                ////hladanie vyhernej linie cez tmp premenne, ktoru potom nastavi do winlines a polkadne ak je ziva
                var pom = 0;
                // A fresh entry is made per line and is added to the list only when one of the
                // checks succeeds.
                var tmpWinLine = new SizzlingWinLineVo();

                ////urcenie pomocnej hodnotyl zavslosti od toho ci sa na riadku nachadza item
                if (item1._type != SizzlingSymbols.MULTIPLIER_TYPE)
                {
                    pom = item1._type;
                }
                else if (item2._type != SizzlingSymbols.MULTIPLIER_TYPE)
                {
                    pom = item2._type;
                }
                else if (item3._type != SizzlingSymbols.MULTIPLIER_TYPE)
                {
                    pom = item3._type;
                }
                else if (item4._type != SizzlingSymbols.MULTIPLIER_TYPE)
                {
                    pom = item4._type;
                }
                else if (item5._type != SizzlingSymbols.MULTIPLIER_TYPE)
                {
                    pom = item5._type;
                }

                // Lines whose reference is the scatter are skipped, since scatters are paid only
                // by SpocitajScatter.
                if (pom == SizzlingSymbols.SCATTER_TYPE)
                {
                    continue;
                }

                if (item1._type == pom || item1._type == SizzlingSymbols.MULTIPLIER_TYPE)
                {
                    if (item2._type == pom || item2._type == SizzlingSymbols.MULTIPLIER_TYPE)
                    {
                        if (item3._type == pom || item3._type == SizzlingSymbols.MULTIPLIER_TYPE)
                        {
                            if (item4._type == pom || item4._type == SizzlingSymbols.MULTIPLIER_TYPE)
                            {
                                if (item5._type == pom || item5._type == SizzlingSymbols.MULTIPLIER_TYPE)
                                {
                                    tmpWinLine._lineNumber = i;
                                    tmpWinLine._items.Add(item1);
                                    tmpWinLine._items.Add(item2);
                                    tmpWinLine._items.Add(item3);
                                    tmpWinLine._items.Add(item4);
                                    tmpWinLine._items.Add(item5);
                                    tmpWinLine._symbolType = pom;

                                    this._vyherneKombinacie.Add(tmpWinLine);
                                    continue;
                                }
                            }
                        }
                    }
                }

                if (item1._type == pom || item1._type == SizzlingSymbols.MULTIPLIER_TYPE)
                {
                    if (item2._type == pom || item2._type == SizzlingSymbols.MULTIPLIER_TYPE)
                    {
                        if (item3._type == pom || item3._type == SizzlingSymbols.MULTIPLIER_TYPE)
                        {
                            if (item4._type == pom || item4._type == SizzlingSymbols.MULTIPLIER_TYPE)
                            {
                                tmpWinLine._lineNumber = i;
                                tmpWinLine._items.Add(item1);
                                tmpWinLine._items.Add(item2);
                                tmpWinLine._items.Add(item3);
                                tmpWinLine._items.Add(item4);
                                tmpWinLine._symbolType = pom;

                                this._vyherneKombinacie.Add(tmpWinLine);
                                continue;
                            }
                        }
                    }
                }

                if (item1._type == pom || item1._type == SizzlingSymbols.MULTIPLIER_TYPE)
                {
                    if (item2._type == pom || item2._type == SizzlingSymbols.MULTIPLIER_TYPE)
                    {
                        if (item3._type == pom || item3._type == SizzlingSymbols.MULTIPLIER_TYPE)
                        {
                            tmpWinLine._lineNumber = i;
                            tmpWinLine._items.Add(item1);
                            tmpWinLine._items.Add(item2);
                            tmpWinLine._items.Add(item3);
                            tmpWinLine._symbolType = pom;
                            this._vyherneKombinacie.Add(tmpWinLine);
                            continue;
                        }
                    }
                }

                if (item1._type == pom || item1._type == SizzlingSymbols.MULTIPLIER_TYPE)
                {
                    if (item2._type == pom || item2._type == SizzlingSymbols.MULTIPLIER_TYPE)
                    {
                        // Two-item lines count only when reel 1 or 2 holds ZAGO_TYPE. This is the
                        // last check, so no continue is needed.
                        if (item1._type == SizzlingSymbols.ZAGO_TYPE || item2._type == SizzlingSymbols.ZAGO_TYPE)
                        {
                            tmpWinLine._lineNumber = i;
                            tmpWinLine._items.Add(item1);
                            tmpWinLine._items.Add(item2);
                            tmpWinLine._symbolType = pom;
                            this._vyherneKombinacie.Add(tmpWinLine);
                        }
                    }
                }
            }
        }

        // obsahuj switch s hodnotami nasobicov, pre jednotlive ocky, ak je ocko s indexom 8 je to multiplier, ten je zalozeny na existoanci winline s zoliakmi ci  hvieznickami
        private void RecountMultipliers()
        {
            foreach (var winline in this._vyherneKombinacie)
            {
                // _jokerMultiplier is reset to 1 on every entry before pricing, so each entry's
                // multiplier is the plain table value.
                winline._jokerMultiplier = 1;
                this.CountBetMultiplierInWinline(winline);
            }
        }

        // metoda zobrazi vyherne kombinacie cakaim medzi nimi
        protected override void ZobrazVyherneKombinacie()
        {
            // Each combination is shown at its own callback time, starting at DurationEachRoll.
            // The gap to the next is 1.2 s plus an extra that depends on item count and symbol
            // type, and two items take 0.2 s less. Example: a 3-item type-4 line, then a 5-item
            // type-7 line, are shown at 0.2 s and 1.8 s, and completion fires at 9.0 s.
            this._winAnimationSequence = DOTween.Sequence();
            this._winAnimationSequence.SetId(TweensId);

            var currentInsertTime = DurationEachRoll;
            for (var i = 0; i < this._vyherneKombinacie.Count; i++)
            {
                // Copied per iteration because a lambda would otherwise capture the shared
                // for-loop variable i, and every callback would see its final value.
                var lineNumber = i;
                this._winAnimationSequence.InsertCallback(currentInsertTime, () => { this.AnimateWinLine(lineNumber); });
                currentInsertTime += 1.2f;

                if (this._vyherneKombinacie[i]._items.Count == 2)
                {
                    currentInsertTime -= 0.2f;
                }
                else if (this._vyherneKombinacie[i]._items.Count == 3)
                {
                    // Symbol types not listed in these switches add nothing beyond the base 1.2 s.
                    switch (this._vyherneKombinacie[i]._symbolType)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 6:
                        case 9:
                            currentInsertTime += 0.2f;
                            break;
                        case 4:
                        case 5:
                            currentInsertTime += 0.4f;
                            break;
                        case 7:
                            currentInsertTime += 1.3f;
                            break;
                    }
                }
                else if (this._vyherneKombinacie[i]._items.Count == 4)
                {
                    switch (this._vyherneKombinacie[i]._symbolType)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 6:
                        case 9:
                            currentInsertTime += 0.4f;
                            break;
                        case 4:
                        case 5:
                            currentInsertTime += 1f;
                            break;
                        case 7:
                            currentInsertTime += 6f;
                            break;
                    }
                }
                else if (this._vyherneKombinacie[i]._items.Count == 5)
                {
                    switch (this._vyherneKombinacie[i]._symbolType)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 6:
                        case 9:
                            currentInsertTime += 1.2f;
                            break;
                        case 4:
                        case 5:
                            currentInsertTime += 1.2f;
                            break;
                        case 7:
                            currentInsertTime += 6f;
                            break;
                    }
                }
            }

            // Completion is scheduled after the last gap, so it waits out the final combination's
            // animation time.
            this._winAnimationSequence.InsertCallback(currentInsertTime, () => { this.ZobrazVyherneKombinacieComplete(false); });
        }

        // metoda zobrazuje jednu vyhernu kombinaciu
        private void AnimateWinLine(int lineNumber)
        {
            // Previous highlights are cleared so only one combination is lit at a time.
            this.ClearWinlines();

            var vyherna = this._vyherneKombinacie[lineNumber];
            for (var i = 0; i < vyherna._items.Count; i++)
            {
                // Entries without a line, such as the scatter with -1, are animated in yellow.
                var color = Color.yellow;
                if (vyherna._lineNumber >= 0)
                {
                    color = this.linesList[vyherna._lineNumber].Color;
                }

                vyherna._items[i].Animate(vyherna._symbolType, i, vyherna._items.Count, color);
            }

            // Only non-scatter entries draw a line, which also keeps linesList from being indexed
            // with the scatter's -1.
            if (vyherna._symbolType != SizzlingSymbols.SCATTER_TYPE)
            {
                //// ak je scatter tak sa linka nemuse kreslit
                var start = new Vector3(-307, -124, 0);

                var itemWidth = this._itemWidth + 3;
                var itemHeight = this._itemHeight;

                // vykreslenei linie
                var path = new List<Vector3>();
                path.Add(start + new Vector3(-itemWidth / 2f, (this.linesList[vyherna._lineNumber].Path[0] * itemHeight), 0));
                for (var i = 0; i < this.linesList[vyherna._lineNumber].Path.Count; i++)
                {
                    path.Add(start + new Vector3(i * itemWidth, (this.linesList[vyherna._lineNumber].Path[i] * itemHeight), 0));
                }

                path.Add(start
                         + new Vector3(
                             ((this.linesList[vyherna._lineNumber].Path.Count - 1) * itemWidth) + (itemWidth / 2f),
                             this.linesList[vyherna._lineNumber].Path[this.linesList[vyherna._lineNumber].Path.Count - 1] * itemHeight,
                             0));

                this.HighlightLine._path = path;
                this.HighlightLine.DrawLines(this.linesList[vyherna._lineNumber].Color, 6);
            }

            // Only while counting, the running _currentWin grows by this entry's share, computed
            // and truncated as in SpocitajVyhru, and the bottom bar is updated with the entry's
            // position and the total multiplier.
            if (this._isCountingWin)
            {
                this._currentWin = this._currentWin + (long)(this._bet * (double)vyherna._betWinMultiplier);
                this.ListaBot.RefreshWin(true);
                this.ListaBot.AnimationWinPlay(lineNumber, this._vyherneKombinacie.Count, this._totalWinMultiplier);
            }
        }

        // zavyslost od symbolu vyhry, tj v wini line = pocet znakov a nasobenie vsetkych multiplierov v winline, sucet multiplieroRv, krat bet, pricitat k vyhre
        private void CountBetMultiplierInWinline(SizzlingWinLineVo winline)
        {
            // Table lookup by symbol and item count, scaled by _jokerMultiplier. For example, 4
            // FIRE_TYPE items give 10 and 5 JOKER_TYPE items give 100. Any pair not in the table,
            // such as a symbol with no case here, keeps 1.
            var multiplier = 1;
            switch (winline._symbolType)
            {
                case SizzlingSymbols.ZAGO_TYPE:
                    if (winline._items.Count == 2)
                    {
                        multiplier = 1 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 3)
                    {
                        multiplier = 2 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 4)
                    {
                        multiplier = 5 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 5)
                    {
                        multiplier = 10 * winline._jokerMultiplier;
                    }

                    break;
                case SizzlingSymbols.ICE_TYPE:
                case SizzlingSymbols.DRAGON_TYPE:
                case SizzlingSymbols.SPHINX_TYPE:
                    if (winline._items.Count == 3)
                    {
                        multiplier = 2 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 4)
                    {
                        multiplier = 5 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 5)
                    {
                        multiplier = 10 * winline._jokerMultiplier;
                    }

                    break;
                case SizzlingSymbols.FIRE_TYPE:
                case SizzlingSymbols.SKIRIT_TYPE:
                    if (winline._items.Count == 3)
                    {
                        multiplier = 5 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 4)
                    {
                        multiplier = 10 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 5)
                    {
                        multiplier = 20 * winline._jokerMultiplier;
                    }

                    break;
                case SizzlingSymbols.SCATTER_TYPE:
                {
                    if (winline._items.Count == 3)
                    {
                        multiplier = 2 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 4)
                    {
                        multiplier = 10 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 5)
                    {
                        multiplier = 20 * winline._jokerMultiplier;
                    }

                    break;
                }

                case SizzlingSymbols.JOKER_TYPE:
                    if (winline._items.Count == 3)
                    {
                        multiplier = 10 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 4)
                    {
                        multiplier = 40 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 5)
                    {
                        multiplier = 100 * winline._jokerMultiplier;
                    }

                    break;
            }

            winline._betWinMultiplier = multiplier;
        }

        // metoda vola samu seba ak je rezim autospinov
        protected override void ZobrazVyherneKombinacieComplete(bool winAnimationSequenceWasKilled = false)
        {
            // Called with true when the win sequence was killed; in that case autospin does not
            // continue.
            this._winAnimationSequence = null;
            this.ListaBot.AnimationWinStop();
            this.AfterEverySpinActions(false, false, winAnimationSequenceWasKilled);

            // The risk button sound and blink are offered only after a basic win.
            if (this._isWin && this._winType == WIN_TYPE_BASIC)
            {
                SoundManager.PlaySFX(this.ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
                this.ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
            }

            // Cleared before ZobrazVyherneKombinacieFinalClear, so that method passes false to
            // SetIsDisabled for every item.
            this._isCountingWin = false;

            this.RefreshTimeScale();

            this.ZobrazVyherneKombinacieFinalClear();

            // Autospin continues by re-entering the click handler, which goes through the same
            // checks as a manual click.
            if (this._isAutoSpin && !winAnimationSequenceWasKilled)
            {
                this.SpinButtonClick();
            }
        }

        // metoda vypne vsetky animacie na zvalcoch a starne znak
        private void ZobrazVyherneKombinacieFinalClear()
        {
            // Touches items 0 to 4 of each reel, so each reel needs at least five items.
            this.ClearWinlines();
            foreach (var valec in this._valce)
            {
                for (var j = 0; j < 5; j++)
                {
                    valec._valecItems[j].Item.GetComponent<SizzlingValecItemScript>().SetIsDisabled(this._isCountingWin);
                }
            }
        }

        private void ClearWinlines()
        {
            // Stops the animation only on items that belong to the current combinations, then
            // hides the highlight line.
            foreach (var winline in this._vyherneKombinacie)
            {
                foreach (SizzlingValecItemScript item in winline._items)
                {
                    item.StopAnimation();
                }
            }

            this.HighlightLine.SetVisible(false);
        }

        [ShowAsButton]
        public void GeneratePrototype()
        {
            // Sets fresh symbol lists before InitValce rebuilds the reels in generator mode, then
            // evaluates and logs the layout without charging, counting or animating.
            this.NaplnValceDebug();
            this.InitValce(true);
            this.SpocitajDebugVyhru();
        }

        [ShowAsButton]
        private void Generuj()
        {
            // Runs 100000 random layouts through the same evaluation as a real spin. Every layout
            // that VygenerujPrototype does not reject, winning or not, is added under
            // "Levels/Sizzling", and the binary files are written once after the loop.
            for (var i = 0; i < 100000; i++)
            {
                this.NaplnValceDebug();
                this.InitValce();
                this._vyherneKombinacie = new List<SizzlingWinLineVo>();
                this.SpocitajScatter();
                this.SpocitajLines();
                this.RecountMultipliers();

                var prototype = this.VygenerujPrototype();
                if (prototype != null)
                {
                    WinPrototypes.Instance.AddPrototype(prototype, "Levels/Sizzling");
                }
            }

            WinPrototypes.Instance.GenerateBinaryFilesByLevelId(new string[] { "Levels/Sizzling" });
            WinPrototypes.Instance.Logguj("Levels/Sizzling");
        }

        [ShowAsButton]
        public void SpocitajDebugVyhru()
        {
            // Evaluates the current reel contents without touching totals, win flags or
            // animations, and logs the summed multiplier or the rejection.
            this._vyherneKombinacie = new List<SizzlingWinLineVo>();
            this.SpocitajScatter();
            this.SpocitajLines();
            this.RecountMultipliers();

            var prototype = this.VygenerujPrototype();
            if (!prototype.IsNullOrDestroyed())
            {
                Debug.Log("IsWin:" + prototype.IsWin + "BetWinMultiplier:" + prototype.BetWinMultiplier);
            }
            else
            {
                Debug.Log("nevhodny prototyp");
            }
        }

        public void NaplnValceDebug()
        {
            List<int> rollItemsTypes = new List<int>();

            // Reseeded first, so the previous run's last symbol does not carry over into this
            // layout.
            this._prewRandomType = this.GetRandomType();

            // Strips here are only five symbols long. The landing symbols below use a 50 percent
            // change chance, and the same three values are given to all five reels.
            var probabilityOfSymbolChange = 90;
            for (var i = 0; i < 5; i++)
            {
                rollItemsTypes.Add(this.GetRandomSelectedType(rollItemsTypes, probabilityOfSymbolChange));
            }

            this.Valec1._rotateItemsTypes = rollItemsTypes;
            rollItemsTypes = new List<int>();

            for (var i = 0; i < 5; i++)
            {
                rollItemsTypes.Add(this.GetRandomSelectedType(rollItemsTypes, probabilityOfSymbolChange));
            }

            this.Valec2._rotateItemsTypes = rollItemsTypes;
            rollItemsTypes = new List<int>();
            for (var i = 0; i < 5; i++)
            {
                rollItemsTypes.Add(this.GetRandomSelectedType(rollItemsTypes, probabilityOfSymbolChange));
            }

            this.Valec3._rotateItemsTypes = rollItemsTypes;
            rollItemsTypes = new List<int>();
            for (var i = 0; i < 5; i++)
            {
                rollItemsTypes.Add(this.GetRandomSelectedType(rollItemsTypes, probabilityOfSymbolChange));
            }

            this.Valec4._rotateItemsTypes = rollItemsTypes;
            rollItemsTypes = new List<int>();
            for (var i = 0; i < 5; i++)
            {
                rollItemsTypes.Add(this.GetRandomSelectedType(rollItemsTypes, probabilityOfSymbolChange));
            }

            this.Valec5._rotateItemsTypes = rollItemsTypes;
            List<int> lastItems = new List<int>();
            for (var i = 0; i < 3; i++)
            {
                lastItems.Add(this.GetRandomSelectedType(lastItems, 50));
            }

            this.Valec1.SetLastItems(lastItems);
            this.Valec2.SetLastItems(lastItems);
            this.Valec3.SetLastItems(lastItems);
            this.Valec4.SetLastItems(lastItems);
            this.Valec5.SetLastItems(lastItems);
        }

        private WinPrototypeVo VygenerujPrototype()
        {
            // IsWin is true when any combination exists, and BetWinMultiplier is the sum of their
            // multipliers, both set before the layout checks run.
            var winRatio = new WinPrototypeVo();
            winRatio.BetWinMultiplier = 0;
            winRatio.IsWin = this._vyherneKombinacie.Count >= 1;

            foreach (var winline in this._vyherneKombinacie)
            {
                winRatio.BetWinMultiplier = winRatio.BetWinMultiplier + winline._betWinMultiplier;
            }

            // A layout is rejected (null) if, on any line, the first three reels hold three
            // MULTIPLIER symbols, or two MULTIPLIER and one SCATTER in any order.
            for (int i = 0; i < this.linesList.Count; i++)
            {
                var item1 = this.Valec1._valecItems[this.linesList[i].Path[0] + 1].Item.GetComponent<SizzlingValecItemScript>();
                var item2 = this.Valec2._valecItems[this.linesList[i].Path[1] + 1].Item.GetComponent<SizzlingValecItemScript>();
                var item3 = this.Valec3._valecItems[this.linesList[i].Path[2] + 1].Item.GetComponent<SizzlingValecItemScript>();

                if (item1._type == SizzlingSymbols.MULTIPLIER_TYPE && item2._type == SizzlingSymbols.MULTIPLIER_TYPE && item3._type == SizzlingSymbols.MULTIPLIER_TYPE)
                {
                    UnityEngine.Debug.Log("//nechcem 3 a viac zolikov vedla seba z lavej strany");
                    return null;
                }
                
                if (item1._type == SizzlingSymbols.MULTIPLIER_TYPE && item2._type == SizzlingSymbols.MULTIPLIER_TYPE && item3._type == SizzlingSymbols.SCATTER_TYPE)
                {
                    UnityEngine.Debug.Log("//nechcem zolika a hviezdu pokope");
                    return null;
                }

                if (item1._type == SizzlingSymbols.MULTIPLIER_TYPE && item2._type == SizzlingSymbols.SCATTER_TYPE && item3._type == SizzlingSymbols.MULTIPLIER_TYPE)
                {
                    UnityEngine.Debug.Log("//nechcem zolika a hviezdu pokope");
                    return null;
                }

                if (item1._type == SizzlingSymbols.SCATTER_TYPE && item2._type == SizzlingSymbols.MULTIPLIER_TYPE && item3._type == SizzlingSymbols.MULTIPLIER_TYPE)
                {
                    UnityEngine.Debug.Log("//nechcem zolika a hviezdu pokope");
                    return null;
                }
            }

            // Symbols are recorded reel by reel, skipping the first and last item of each reel.
            // With five items per reel this gives the 15 values that OsefujVyhry slices into
            // groups of three.
            for (int i = 0; i < this._valce.Count; i++)
            {
                for (int j = 1; j < this._valce[i]._valecItems.Count - 1; j++)
                {
                    winRatio.SymbolTypes.Add(this._valce[i]._valecItems[j]._type);
                }
            }

            return winRatio;
        }
    }
}
