/*
 * Runs a three-reel slot level with three visible rows per reel, and also generates the outcome
 * prototypes it later plays back. A spin takes this path: SpinButtonClick, then Spin, then
 * OsefujVyhry, which picks a prototype and writes its nine symbols onto the reels. After that a
 * DOTween sequence stops the reels one by one. Each reel's SignalRotationFinished goes to
 * SpinValecSequenceComplete, and the third reel's signal starts SpocitajVyhru. SpocitajVyhru
 * scores 27 lines plus a full-grid bonus into _vyherneKombinacie, and ZobrazVyherneKombinacie
 * plays those results. The flags _isSpinning, _isCountingWin and _isWin decide what the spin
 * button does at each step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External_Assets.Utils;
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
using Random = UnityEngine.Random;

namespace Assets.Main.src.game.engines.jokerPlus2
{
    public class JokerPlus2Engine : LevelEngine
    {
        /// <summary>
        /// The three reels, left to right. Reel order sets where each reel's three symbols sit in a
        /// prototype's SymbolTypes: reel 1 uses 0–2, reel 2 uses 3–5 and reel 3 uses 6–8.
        /// </summary>
        public ValecScript Valec1;
        public ValecScript Valec2;
        public ValecScript Valec3;
        private const int _itemWidth = 225;
        /// <summary>
        /// Row spacing in pixels. It is passed to each reel's Init and is used for the vertical
        /// step when a win line is drawn.
        /// </summary>
        private const int _itemHeight = 127;
        /// <summary>
        /// Winning combinations from the last evaluation. Highlighting, animation, clearing and
        /// prototype generation all read this list, and each evaluation replaces it with a new one.
        /// </summary>
        public List<JokerPlus2WinLineVo> _vyherneKombinacie = new List<JokerPlus2WinLineVo>();

        /// <summary>
        /// The symbol last returned by GetRandomSelectedType. It carries over between calls, and
        /// between reels, so a kept value makes runs of the same symbol.
        /// </summary>
        private int _prewRandomType = 1;

        /// <summary>
        /// The reel list is set before base.Init, so any base-class code that walks _valce already
        /// finds all three reels.
        /// </summary>
        public override void Init()
        {
            _valce = new List<ValecScript>() {Valec1, Valec2, Valec3};
// ReSharper disable once RedundantBaseQualifier
            base.Init();
        }

        /// <summary>
        /// Builds every row combination across the three reels, which gives 3×3×3 = 27 lines. A
        /// line's index in linesList is the line number that win lines store and that
        /// AnimateWinLine reads to get the line's colour and path.
        /// </summary>
        protected override void DefineLines()
        {
            linesList = new List<LineDefinitionVo>();

            // Counting down puts {2,2,2} at index 0, {2,2,1} at index 1 and {0,0,0} at index 26.
            for (var i = 2; i >= 0; i--)
            {
                for (var j = 2; j >= 0; j--)
                {
                    for (var k = 2; k >= 0; k--)
                    {
                        linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() {i, j, k}));
                    }
                }
            }
        }

        /// <summary>
        /// The checks run in priority order. A win count in progress or a spin in progress only
        /// speeds up the animation. A pending win is shown. Only when neither is active does a new
        /// spin start.
        /// </summary>
        public override void SpinButtonClick()
        {
// ReSharper disable once RedundantBaseQualifier
            base.SpinButtonClick();

            // The base handler runs first. After that, nothing happens while the button is not
            // interactable.
            if (!ListaBot.SpinButton.interactable)
            {
                return;
            }

            // The speed-up only happens after the win sequence has run at least 0.21 s, so a click
            // right at the start of the count does nothing.
            if (_isCountingWin)
            {
                if (_winAnimationSequence != null && _winAnimationSequence.Elapsed() >= 0.21f) {
                    RefreshTimeScale(true); 
                }
                return;
            }

            // Speeds up only while the stop sequence still has time left to run.
            if (_isSpinning)
            {
                if (SpinSequence.Elapsed() < SpinSequence.Duration()) {
                    RefreshTimeScale(true);  
                }
                return;
            }

            // While _isWin is still set from the last spin, the click shows that win instead of
            // starting a spin.
            if (_isWin)
            {
                ListaBot.ShowWinAnimation();
            }
            else
            {
                Spin();
            }
        }

        /// <summary>
        /// Checks the balance, chooses the outcome, charges the bet, and then starts all reels with
        /// staggered stop times.
        /// </summary>
        private void Spin()
        {
            // When the balance can't cover the bet, autospin stops and the no-credits offer is
            // shown. No state changes and nothing is charged.
            if (ProfileHelper.GetSoftCurrency() < _bet)
            {
                StopAutoSpin(false);
                SpecialOfferManager.Instance.ActionNoCredits();
                return;
            }

            _isSpinning = true;
            // The outcome is chosen and written onto the reels before they start to rotate, so
            // they stop on the prototype's symbols.
            OsefujVyhry();

            // The analytics call comes before AddSoftCurrency(-_bet), so it reports the balance
            // before the bet is taken.
            AnalyticsWrapper.ReportSpinStart(ProfileHelper.GetSoftCurrency(), _bet, _isAutoSpin);
            ProfileHelper.AddExperience(ProfileHelper.GetRewardExperienceByBet(_bet), "Levels/JokerPlus2");
            ProfileHelper.AddSoftCurrency(-_bet, "SLOT_SPIN");
            ProfileHelper.ReportSpin("SlotDefJokerPlus2");

            RefreshButtons();

            SoundManager.PlaySFX(SoundModel.Instance.ValecSpining);

            var delayValecItemRotationMilliSeconds = 14;
            Valec1.Rotate(delayValecItemRotationMilliSeconds);
            Valec2.Rotate(delayValecItemRotationMilliSeconds);
            Valec3.Rotate(delayValecItemRotationMilliSeconds);

            // The reels stop at 0.6 s, 0.8 s and 1.0 s. Each stop later raises
            // SignalRotationFinished, which reaches SpinValecSequenceComplete.
            var timer = 0f;
            SpinSequence = DOTween.Sequence();
            SpinSequence.SetId(TweensId);
            timer += 0.6f;
            SpinSequence.InsertCallback(timer, () =>
            {
                Valec1.Stop();
            });
            timer += 0.2f;
            SpinSequence.InsertCallback(timer, () =>
            {
                Valec2.Stop();
            });
            timer += 0.2f;
            SpinSequence.InsertCallback(timer, () =>
            {
                Valec3.Stop();
            });
        }

        /// <summary>
        /// Plays the joker landing sound when the reel that just stopped has symbol 9 anywhere
        /// among its three prototype slots. The third reel's stop then starts the win evaluation.
        /// This relies on LastPrototype having been set by OsefujVyhry.
        /// </summary>
        private void SpinValecSequenceComplete(ValecScript valec)
        {
            if (valec == Valec1)
            {
                // The checked indices follow the reel's slice of SymbolTypes: 0–2 for reel 1, 3–5
                // for reel 2 and 6–8 for reel 3.
                var wPrototype = LastPrototype as WinPrototypeVo;
                if (wPrototype.SymbolTypes[0] == 9 || wPrototype.SymbolTypes[1] == 9 || wPrototype.SymbolTypes[2] == 9)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2PadolJoker);
                }
            }
            if (valec == Valec2)
            {
                var wPrototype = LastPrototype as WinPrototypeVo;
                if (wPrototype.SymbolTypes[3] == 9 || wPrototype.SymbolTypes[4] == 9 || wPrototype.SymbolTypes[5] == 9)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2PadolJoker);
                }
            }
            if (valec == Valec3)
            {
                var wPrototype = LastPrototype as WinPrototypeVo;
                if (wPrototype.SymbolTypes[6] == 9 || wPrototype.SymbolTypes[7] == 9 || wPrototype.SymbolTypes[8] == 9)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2PadolJoker);
                }
                OnSpinComplete();
            }
        }

        /// <summary>
        /// Runs once, after the last reel stops. It returns the time scale to normal and scores the
        /// spin before it clears _isSpinning, so a click while scoring is still handled as a spin
        /// in progress.
        /// </summary>
        private void OnSpinComplete()
        {
            RefreshTimeScale(false);
            SpocitajVyhru();

            _isSpinning = false;
            RefreshButtons();
        }

        /// <summary>
        /// All three reels use the same item prefab, row height and three visible rows. Each reel's
        /// finished signal is connected to SpinValecSequenceComplete.
        /// </summary>
        protected override void InitValce(bool isGeneratorMode = false)
        {
            Valec1.Init("ValecItems/JokerPlus2ValecItem", _itemHeight, 3);
            Valec2.Init("ValecItems/JokerPlus2ValecItem", _itemHeight, 3);
            Valec3.Init("ValecItems/JokerPlus2ValecItem", _itemHeight, 3);
            foreach (var valec in _valce)
            {
                valec.SignalRotationFinished.AddListener(SpinValecSequenceComplete);
            }
        }

        /// <summary>
        /// Fills each reel with 40 random symbols to spin through and 3 random final symbols.
        /// OsefujVyhry then replaces the final symbols when it gets a usable prototype.
        /// </summary>
        protected override void NaplnValce()
        {
            List<int> valecSymbols = new List<int>();
            int priemerProbability = 90;

            // With a change chance of 90, each symbol keeps the previous one 10% of the time.
            // Because _prewRandomType is not reset, a run can carry on from one reel into the
            // next.
            var len = 40;
            for (var i = 0; i < len; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols,priemerProbability));
            }
            Valec1._rotateItemsTypes = valecSymbols;

            valecSymbols = new List<int>();
            for (var i = 0; i < len; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, priemerProbability));
            }
            Valec2._rotateItemsTypes = valecSymbols;

            valecSymbols = new List<int>();
            for (var i = 0; i < len; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, priemerProbability));
            }
            Valec3._rotateItemsTypes = valecSymbols;

            // Each reel's final three symbols come from a new list, so each can hold at most one
            // joker.
            var lastSymbols = new List<int>();
            for (var i = 0; i < 3; i++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, priemerProbability));
            }

            Valec1.SetLastItems(lastSymbols);

            lastSymbols = new List<int>();
            for (var i = 0; i < 3; i++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, priemerProbability));
            }

            Valec2.SetLastItems(lastSymbols);

            lastSymbols = new List<int>();
            for (var i = 0; i < 3; i++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, priemerProbability));
            }

            Valec3.SetLastItems(lastSymbols);

        }

        /// <summary>
        /// Sets up a new spin outcome. The reels get a random fill first, and then a prototype from
        /// BrainScript for the current bet. The debug flags can override that prototype. Only a
        /// prototype with at least nine symbols replaces the final symbols and becomes
        /// LastPrototype. Otherwise the random final symbols stay.
        /// </summary>
        private void OsefujVyhry()
        {
            NaplnValce();

            WinPrototypeVo wPrototype = BrainScript.Instance.GetWinPrototypeVoByBet(_bet, "Levels/JokerPlus2") as WinPrototypeVo;

            #region Debug

            // A test flag forces the feature-game prototype for the current level.
            if (LevelEngineBoss.Instance._testZadelFeatureGame)
            {
                wPrototype =
                    BrainScript.Instance.GetFeatureGamePrototypeByLevelId(
                        LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId) as WinPrototypeVo;
            }
            // A test flag forces a prototype with a given multiplier. A value that is not in
            // WantedMultiplierJokerPlus2 falls back to the first entry in that list and logs the
            // list of valid values.
            if (LevelEngineBoss.Instance._testZadelNasobok)
            {
                float NasobokNaTest = LevelEngineBoss.Instance._testNasobok;
                if (WinPrototypes.Instance.WantedMultiplierJokerPlus2.IndexOf(NasobokNaTest) == -1)
                {
                    NasobokNaTest = WinPrototypes.Instance.WantedMultiplierJokerPlus2[0];
                    string prev = string.Join(";",WinPrototypes.Instance.WantedMultiplierJokerPlus2.Select(x => x.ToString()).ToArray());
                    Debug.LogError(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId + " nema taky nasoobok definovany! su definovane tieto:" + prev);
                }
                wPrototype =
                    WinPrototypes.Instance.GetRandomByWinMultiplier(NasobokNaTest, "Levels/JokerPlus2") as
                        WinPrototypeVo;
            }
            #endregion

            // The nine symbols are split three per reel in the same order that VygenerujPrototype
            // writes them.
            if (wPrototype != null && wPrototype.SymbolTypes.Count >= 9)
            {
                Valec1.SetLastItems(wPrototype.SymbolTypes.GetRange(0, 3).ToList());
                Valec2.SetLastItems(wPrototype.SymbolTypes.GetRange(3, 3).ToList());
                Valec3.SetLastItems(wPrototype.SymbolTypes.GetRange(6, 3).ToList());
                LastPrototype = wPrototype;
            }

        }

        /// <summary>
        /// Returns a random symbol, with at most one joker (9) per list. A change chance of 90
        /// means Random.Range(0,100) draws 0–89 90 times out of 100, and then a new symbol 1–9 is
        /// drawn. Otherwise the previous symbol repeats.
        /// </summary>
        private int GetRandomSelectedType(List<int> valecSymbols, int pravdepodobnostZmeny = 90)
        {
            var newType = _prewRandomType;
            if (Random.Range(0, 100) < pravdepodobnostZmeny)
            {
                newType = GetRandomType();
            }

            // When the list already holds a 9, a drawn 9 is replaced by a low symbol 1–4. That
            // replacement is never 9, so the loop runs at most once.
            var hladacNoveho = true;
            while (hladacNoveho && newType == 9)
            {
                hladacNoveho = false;
                foreach (var symbol in valecSymbols)
                {
                    if (symbol == 9)
                    {
                        hladacNoveho = true;
                        newType = GetRandomLowType();
                    }
                }
            }

            _prewRandomType = newType;
            return newType;
        }

        /// <summary>
        /// Unity's integer Random.Range leaves out the maximum, so this returns 1–9, which includes
        /// the joker.
        /// </summary>
        private int GetRandomType()
        {
            var outSymbol = Random.Range(1, 10);
            return outSymbol;
        }

        /// <summary>
        /// Returns 1–8, which never includes the joker.
        /// </summary>
        private int GetRandomTypeNonJoker()
        {
            var outSymbol = Random.Range(1, 9);
            return outSymbol;
        }

        /// <summary>
        /// Returns only symbols 1–4.
        /// </summary>
        private int GetRandomLowType()
        {
            var outSymbol = Random.Range(1, 5);
            return outSymbol;
        }

        /// <summary>
        /// Scores the stopped reels. It collects combinations, prices each one, and adds them up
        /// into _totalWin and _totalWinMultiplier. Then it branches on the win type: a basic win
        /// plays the line-by-line animation, and any other type plays the big-win effects.
        /// </summary>
        private void SpocitajVyhru()
        {
            _isCountingWin = true;

            _vyherneKombinacie = new List<JokerPlus2WinLineVo>();

            SpocitajLines();
            SpocitajWinX2();

            FixAndRecountMultipliers();

            // The totals are reset here because they are built only from the combinations found in
            // this evaluation.
            _totalWin = 0;
            _totalWinMultiplier = 0f;

            foreach (var winLine in _vyherneKombinacie)
            {
                // Each line's payout is cut to a whole number before it is added. With a bet of 5,
                // a 1.5× line pays 7 and not 7.5.
                _totalWin += (long)(_bet * (double)winLine._betWinMultiplier);
                _totalWinMultiplier += winLine._betWinMultiplier;
            }

            _isWin = _totalWin > 0;

            RefreshWinType();

            // The line-by-line animation and the risk button only apply to basic wins.
            if (_winType == WIN_TYPE_BASIC)
            {
                ZobrazVyherneKombinacie();
                PrepareRiskButton();
            }
            else
            {
                // The shake and item flares start at once. For big and mega wins, autospin stops
                // and the matching popup appears 2.1 s later.
                SoundManager.PlaySFX(SoundModel.Instance.MegaWinStart, false, 0f, 0.5f);

                var timer = 0f;
                var callbackSequence = DOTween.Sequence();
                callbackSequence.SetId(TweensId);
                callbackSequence.InsertCallback(timer, () =>
                {
                    AnimationHelper.PlayAnimation(gameObject, ShakeAnimationId);
                });
                callbackSequence.InsertCallback(timer, ShowBigWinAnimationsOnItems);
                timer += 2.1f;
                if (_winType == WIN_TYPE_BIG_WIN)
                {
                    StopAutoSpin(_isAutoSpin);
                    callbackSequence.InsertCallback(timer, () =>
                    {
                        ScreenHolder.Instance.ShowScreen("BigWinPopup");
                    });
                }
                else if (_winType == WIN_TYPE_MEGA_WIN)
                {
                    StopAutoSpin(_isAutoSpin);
                    callbackSequence.InsertCallback(timer, () =>
                    {
                        ScreenHolder.Instance.ShowScreen("MegaWinPopup");
                    });
                }
                else
                {
                    // For any other win type, autospin stops and the spin button is put into state
                    // 1, with no popup.
                    StopAutoSpin(false);
                    ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(1);
                }
            }
        }

        /// <summary>
        /// Plays the big-win flare and corner effects on every item in every winning combination,
        /// so an item that is in several lines is animated several times.
        /// </summary>
        private void ShowBigWinAnimationsOnItems()
        {
            foreach (var vyhernaKombinacia in _vyherneKombinacie)
            {
                foreach (var item in vyhernaKombinacia._items)
                {
                    item.AnimateBigFlare();
                    item.AnimateCorner();
                }
            }
        }

        /// <summary>
        /// Scores each of the 27 lines. The line's symbol is its first non-joker from the left.
        /// Jokers stand in for that symbol, and the count of jokers is kept for pricing.
        /// </summary>
        void SpocitajLines()
        {
            for (var i = 0; i < linesList.Count; i++)
            {
                // Path values 0–2 map to item indices 1–3, because item 0 and the last item are
                // not part of the visible rows.
                var v1 = Valec1._valecItems[linesList[i].Path[0] + 1].Item.GetComponent<JokerPlus2ValecItemScript>();
                var v2 = Valec2._valecItems[linesList[i].Path[1] + 1].Item.GetComponent<JokerPlus2ValecItemScript>();
                var v3 = Valec3._valecItems[linesList[i].Path[2] + 1].Item.GetComponent<JokerPlus2ValecItemScript>();

                var winningType = 0;
                var winningLine = new JokerPlus2WinLineVo();

                // For example, with (Joker, 5, 5) the symbol is 5 and _jokerCount is 1, so the
                // line wins. With (3, Joker, 4) the symbol is 3, and the line fails at the third
                // reel.
                if(v1._type != JokerPlus2Symbols.Joker)
                    winningType = v1._type;
                else if(v2._type != JokerPlus2Symbols.Joker)
                    winningType = v2._type;
                else if (v3._type != JokerPlus2Symbols.Joker)
                    winningType = v3._type;
                else
                    winningType = JokerPlus2Symbols.Joker;

                winningLine._symbolType = winningType;
                winningLine._jokerCount = 0;

                if (v1._type == JokerPlus2Symbols.Joker) winningLine._jokerCount++;
                if (v2._type == JokerPlus2Symbols.Joker) winningLine._jokerCount++;
                if (v3._type == JokerPlus2Symbols.Joker) winningLine._jokerCount++;

                //Full Joker
                if (winningLine._jokerCount == 3)
                {
                    // Three jokers on one line become eight separate wins, one for each symbol
                    // 1–8. Priced at 1.5×4 + 6×2 + 9 + 30, such a line pays 57× the bet.
                    for (int j = 1; j < 9; j++)
                    {
                        winningLine = new JokerPlus2WinLineVo
                        {
                            _symbolType = j,
                            _lineNumber = i,
                            _jokerCount = 3,
                        };
                        winningLine._items.Add(v1);
                        winningLine._items.Add(v2);
                        winningLine._items.Add(v3);

                        _vyherneKombinacie.Add(winningLine);
                    }
                }
                else if (v1._type == winningType || v1._type == JokerPlus2Symbols.Joker)
                {
                    // Each reel must show either the line's symbol or a joker. A line with no
                    // match adds nothing.
                    if (v2._type == winningType || v2._type == JokerPlus2Symbols.Joker)
                    {
                        if (v3._type == winningType || v3._type == JokerPlus2Symbols.Joker)
                        {
                            winningLine._lineNumber = i;
                            winningLine._items.Add(v1);
                            winningLine._items.Add(v2);
                            winningLine._items.Add(v3);

                            _vyherneKombinacie.Add(winningLine);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one extra combination when all nine visible items show the same low symbol, 1–4.
        /// Jokers do not count toward it. _lineNumber is set to -1 to mark it as the full grid and
        /// not one of the 27 lines.
        /// </summary>
        void SpocitajWinX2()
        {
            var v1 = Valec1._valecItems[1].Item.GetComponent<JokerPlus2ValecItemScript>();
            var v2 = Valec1._valecItems[2].Item.GetComponent<JokerPlus2ValecItemScript>();
            var v3 = Valec1._valecItems[3].Item.GetComponent<JokerPlus2ValecItemScript>();
            var v4 = Valec2._valecItems[1].Item.GetComponent<JokerPlus2ValecItemScript>();
            var v5 = Valec2._valecItems[2].Item.GetComponent<JokerPlus2ValecItemScript>();
            var v6 = Valec2._valecItems[3].Item.GetComponent<JokerPlus2ValecItemScript>();
            var v7 = Valec3._valecItems[1].Item.GetComponent<JokerPlus2ValecItemScript>();
            var v8 = Valec3._valecItems[2].Item.GetComponent<JokerPlus2ValecItemScript>();
            var v9 = Valec3._valecItems[3].Item.GetComponent<JokerPlus2ValecItemScript>();


            JokerPlus2WinLineVo winLine = new JokerPlus2WinLineVo();

            // The candidate symbol is taken from the first item of reel 1. When that item is a
            // joker or a symbol above 4, the switch does nothing.
            var winningType = v1._type;

            winLine._symbolType = winningType;

            // A full grid of symbol 2 also wins all 27 lines at 1× each. Added to this 27×
            // combination, that makes 54× in total.
            switch (winningType)
            {
                case JokerPlus2Symbols.Symbol1:
                case JokerPlus2Symbols.Symbol2:
                case JokerPlus2Symbols.Symbol3:
                case JokerPlus2Symbols.Symbol4:
                    if (v1._type == winningType &&
                       v2._type == winningType &&
                       v3._type == winningType &&
                       v4._type == winningType &&
                       v5._type == winningType &&
                       v6._type == winningType &&
                       v7._type == winningType &&
                       v8._type == winningType &&
                       v9._type == winningType)
                    {
                        winLine._jokerCount = 0;
                        winLine._lineNumber = -1;
                        winLine._items.Add(v1);
                        winLine._items.Add(v2);
                        winLine._items.Add(v3);
                        winLine._items.Add(v4);
                        winLine._items.Add(v5);
                        winLine._items.Add(v6);
                        winLine._items.Add(v7);
                        winLine._items.Add(v8);
                        winLine._items.Add(v9);

                        _vyherneKombinacie.Add(winLine);
                    }
                    break;

            }
        }

        /// <summary>
        /// Sets _betWinMultiplier on every combination that has been found. It must run before the
        /// totals in SpocitajVyhru and VygenerujPrototype are summed.
        /// </summary>
        private void FixAndRecountMultipliers()
        {
            foreach (var winline in _vyherneKombinacie)
            {
                CountBetMultiplierInWinline(winline);
            }
        }

        /// <summary>
        /// Looks up the multiplier from the symbol, the number of items and whether a joker is
        /// present. Any symbol outside 1–8, the joker included, gives 0.
        /// </summary>
        void CountBetMultiplierInWinline(JokerPlus2WinLineVo winline)
        {
            float multiplier = 0f;
            switch (winline._symbolType)
            {
                case JokerPlus2Symbols.Symbol1:
                case JokerPlus2Symbols.Symbol2:
                case JokerPlus2Symbols.Symbol3:
                case JokerPlus2Symbols.Symbol4:
                    // A three-item line with a low symbol pays 1×, or 1.5× if any joker is on it.
                    if (winline._items.Count == 3)
                    {
                        if (winline._jokerCount > 0)
                        {
                            multiplier = 1.5f;
                        }
                        else
                        {
                            multiplier = 1f;
                        }
                    }

                    // The nine-item full grid pays 27×.
                    if (winline._items.Count == 9)
                    {
                        multiplier = 27f;
                    }
                   
                    break;
                // Symbols 5 and 6 pay 4×, 7 pays 6× and 8 pays 20×. Any joker on the line raises
                // each of these by half.
                case JokerPlus2Symbols.Symbol5:
                case JokerPlus2Symbols.Symbol6:
                    if (winline._jokerCount > 0)
                    {
                        multiplier = 6f;
                    }
                    else
                    {
                        multiplier = 4f;
                    }
                    break;
                case JokerPlus2Symbols.Symbol7:
                    if (winline._jokerCount > 0)
                    {
                        multiplier = 9f;
                    }
                    else
                    {
                        multiplier = 6f;
                    }
                    break;
                case JokerPlus2Symbols.Symbol8:
                    if (winline._jokerCount > 0)
                    {
                        multiplier = 30f;
                    }
                    else
                    {
                        multiplier = 20f;
                    }
                    break;
            }
            // The value is always written, so a combination that was priced before is overwritten
            // and not added to.
            winline._betWinMultiplier = multiplier;
        }

        /// <summary>
        /// Schedules one AnimateWinLine call per combination on a single DOTween sequence, and then
        /// a completion callback. Each step's length depends on whether a joker is present, whether
        /// it is the full grid, and the symbol.
        /// </summary>
        protected override void ZobrazVyherneKombinacie()
        {
            HighlightWinItems();

            _winAnimationSequence = DOTween.Sequence();
            _winAnimationSequence.SetId(TweensId);
            // For example, with a plain symbol-2 line and then a symbol-8 line with a joker, the
            // first line plays at 0.2 s with animTime 0.5. The second plays at 1.0 s with animTime
            // 1.2, the timer moves to 7.5, and completion runs at 7.6.
            var timer = 0.2f;

            for (var i = 0; i < _vyherneKombinacie.Count; i++)
            {
                // A copy is needed because a lambda in a for loop shares the single loop variable.
                // Without the copy, every callback would see the final count.
                var lineOrder = i;
                var animTime = 0.5f;
                if (_vyherneKombinacie[i]._jokerCount > 0)
                {
                    animTime += 0.7f;
                }
                // Full-grid combinations get an extra 1.5 s, both in the animation length and in
                // the gap before the next step.
                if (_vyherneKombinacie[i]._lineNumber == -1)
                {
                    animTime += 1.5f;
                }
                _winAnimationSequence.InsertCallback(timer, () =>
                {
                    AnimateWinLine(lineOrder, animTime);
                });
                // Each step takes a base 0.8 s. Symbols 5–7 add 1 s and symbol 8 adds 5 s.
                timer += 0.8f;

                if (_vyherneKombinacie[i]._jokerCount > 0)
                {
                    timer += 0.7f;
                }
                if (_vyherneKombinacie[i]._lineNumber == -1)
                {
                    timer += 1.5f;
                }

                if (_vyherneKombinacie[i]._symbolType == JokerPlus2Symbols.Symbol5 ||
                    _vyherneKombinacie[i]._symbolType == JokerPlus2Symbols.Symbol6 ||
                    _vyherneKombinacie[i]._symbolType == JokerPlus2Symbols.Symbol7)
                {
                    timer++;
                }
                if (_vyherneKombinacie[i]._symbolType == JokerPlus2Symbols.Symbol8)
                {
                    timer += 5f;
                }
            }

            // The completion callback runs 0.1 s after the last step's slot ends.
            timer += 0.1f;
            _winAnimationSequence.InsertCallback(timer, () =>
            {
                ZobrazVyherneKombinacieComplete();
            });
        }

        /// <summary>
        /// Greys out every item on every reel, then re-enables only the items that belong to a
        /// winning combination. When there are no combinations it returns early, so the items keep
        /// their current state.
        /// </summary>
        private void HighlightWinItems()
        {
            if (_vyherneKombinacie.Count <= 0) return;

            foreach (var valec in _valce)
            {
                foreach (var valecItem in valec._valecItems)
                {
                    var item = valecItem.Item;
                    item.GetComponent<JokerPlus2ValecItemScript>().SetIsDisabled(true);
                }
            }

            // An item that is in several combinations is re-enabled once for each of them, which
            // has the same result.
            for (int j = 0; j < _vyherneKombinacie.Count; j++)
            {
                foreach (var item in _vyherneKombinacie[j]._items)
                {
                    item.SetIsDisabled(false);
                }
            }
        }

        /// <summary>
        /// Shows one combination. It stops the previous animations, animates each item in the
        /// line's colour, and draws the path of a normal line. While a count is running, it also
        /// adds this line's payout to the shown win.
        /// </summary>
        private void AnimateWinLine(int lineOrder, float animTime = 0.4f)
        {
            ClearWinlines();

            var winLine = _vyherneKombinacie[lineOrder];
            for (int i = 0; i < winLine._items.Count; i++)
            {
                // The full grid has no entry in linesList, so it uses yellow.
                var color = Color.yellow;
                if (winLine._lineNumber >= 0)
                {
                    color = linesList[winLine._lineNumber].Color;
                }

                winLine._items[i].Animate(winLine._symbolType, i, winLine._items.Count, color, lineOrder, winLine._lineNumber, winLine._jokerCount);
            }

            // The drawn path adds a half-column point before the first reel and another after the
            // last one, so the line reaches past both edge reels.
            if (winLine._lineNumber != -1)
            {
                // With the origin at (-236,-117) and a 231 px step, line {2,0,1} passes through
                // (-351.5,137), (-236,137), (-5,-117), (226,10) and (341.5,10).
                var ltwPosition = new Vector3(-236, -117, 0);
                int itemWidth = 231;
                int itemHeight = _itemHeight;

                List<Vector3> path = new List<Vector3>();
                path.Add(ltwPosition + new Vector3((-itemWidth / 2f), linesList[winLine._lineNumber].Path[0] * itemHeight, 0));
                for (int i = 0; i < linesList[winLine._lineNumber].Path.Count; i++)
                {
                    path.Add(ltwPosition + new Vector3((i * itemWidth), linesList[winLine._lineNumber].Path[i] * itemHeight, 0));
                }
                path.Add(ltwPosition + new Vector3(((linesList[winLine._lineNumber].Path.Count - 1) * itemWidth + (itemWidth / 2f)), linesList[winLine._lineNumber].Path[linesList[winLine._lineNumber].Path.Count - 1] * itemHeight, 0));
                HighlightLine._path = path;
                HighlightLine.DrawLines(linesList[winLine._lineNumber].Color, 6);
            }

            // Uses the same per-line whole-number cut as SpocitajVyhru, so when the shown win
            // starts from zero its steps add up to _totalWin.
            if (_isCountingWin)
            {
                _currentWin += (long)(_bet * (double)winLine._betWinMultiplier);
                ListaBot.RefreshWin(true, animTime);
                ListaBot.AnimationWinPlay(lineOrder, _vyherneKombinacie.Count, _totalWinMultiplier);
            }
        }

        /// <summary>
        /// Ends the win display. It drops the sequence reference, stops the bar animation, and runs
        /// the per-spin actions. For a basic win it arms the gamble prompt. Then it resets the item
        /// states and, when autospin is on, starts the next step.
        /// </summary>
        protected override void ZobrazVyherneKombinacieComplete(bool winAnimationSequenceWasKilled = false)
        {
            _winAnimationSequence = null;
            ListaBot.AnimationWinStop();

            // Both flags passed to AfterEverySpinActions are true when the summed multiplier is at
            // least 66×.
            AfterEverySpinActions(_totalWinMultiplier >= 66, _totalWinMultiplier >= 66, winAnimationSequenceWasKilled);

            if (_isWin && _winType == WIN_TYPE_BASIC)
            {
                SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
                ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
            }

            // _isCountingWin must be cleared before FinalClear, because FinalClear passes that
            // flag to SetIsDisabled. Clearing it first re-enables every item.
            _isCountingWin = false;
            RefreshTimeScale(false);
            ZobrazVyherneKombinacieFinalClear();

            // Autospin goes on through SpinButtonClick only when the sequence ran to its end and
            // was not killed.
            if (_isAutoSpin && !winAnimationSequenceWasKilled)
            {
                SpinButtonClick();
            }
        }

        /// <summary>
        /// Stops the win animations, hides the line, and sets items 0–4 on each reel to disabled or
        /// enabled according to _isCountingWin.
        /// </summary>
        private void ZobrazVyherneKombinacieFinalClear()
        {
            ClearWinlines();
            foreach (var valec in _valce)
            {
                for (int j = 0; j < 5; j++)
                {
                    valec._valecItems[j].Item.GetComponent<JokerPlus2ValecItemScript>().SetIsDisabled(_isCountingWin);
                }
            }
        }

        /// <summary>
        /// Stops animations only on items in the current _vyherneKombinacie, and hides the
        /// highlight line.
        /// </summary>
        void ClearWinlines()
        {
            foreach (var vyhernaKombinacia in _vyherneKombinacie)
            {
                foreach (var item in vyhernaKombinacia._items)
                {
                    item.StopAnimation();
                }
            }
            HighlightLine.SetVisible(false);
        }

        /// <summary>
        /// A short random fill used when generating prototypes. Each reel gets 5 symbols with a 60%
        /// change chance, starting from a non-joker seed. The same three final symbols are given to
        /// all three reels.
        /// </summary>
        private void NaplnValceDebug()
        {
            List<int> valecSymbols = new List<int>();
            // The seed sets the symbol that the first kept draw repeats.
            _prewRandomType = GetRandomTypeNonJoker();
            int priemerProbability = 60;

            var len = 5;
            for (var i = 0; i < len; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, priemerProbability));
            }
            Valec1._rotateItemsTypes = valecSymbols;

            valecSymbols = new List<int>();
            for (var i = 0; i < len; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, priemerProbability));
            }
            Valec2._rotateItemsTypes = valecSymbols;

            valecSymbols = new List<int>();
            for (var i = 0; i < len; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, priemerProbability));
            }
            Valec3._rotateItemsTypes = valecSymbols;

            // The final symbols use the default 90% change chance, not the 60% used above.
            List<int> lastSymbols = new List<int>();
            for (var i = 0; i < 3; i++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols));
            }
            Valec1.SetLastItems(lastSymbols);
            Valec2.SetLastItems(lastSymbols);
            Valec3.SetLastItems(lastSymbols);
        }

        /// <summary>
        /// Fills every reel's spin list with the one symbol given. The final symbols are random and
        /// shared by all three reels.
        /// </summary>
        private void NaplnValcePlnky(int symbolType)
        {
            List<int> valecSymbols = new List<int>();
            for (var i = 0; i < 5; i++)
            {
                valecSymbols.Add(symbolType);
            }
            Valec1._rotateItemsTypes = valecSymbols;

            valecSymbols = new List<int>();
            for (var i = 0; i < 5; i++)
            {
                valecSymbols.Add(symbolType);
            }
            Valec2._rotateItemsTypes = valecSymbols;

            valecSymbols = new List<int>();
            for (var i = 0; i < 5; i++)
            {
                valecSymbols.Add(symbolType);
            }
            Valec3._rotateItemsTypes = valecSymbols;

            List<int> lastSymbols = new List<int>();
            for (var i = 0; i < 3; i++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols));
            }
            Valec1.SetLastItems(lastSymbols);
            Valec2.SetLastItems(lastSymbols);
            Valec3.SetLastItems(lastSymbols);
        }

        /// <summary>
        /// Fills each reel with five low symbols, 1–4, and then puts exactly one joker in each
        /// reel.
        /// </summary>
        private void NaplnValceBary()
        {
            List<int> valecSymbols = new List<int>();
            for (var i = 0; i < 5; i++)
            {
                valecSymbols.Add(GetRandomLowType());
            }

            // Random.Range(1,4) returns 1, 2 or 3, so the joker never lands on the first or last
            // of the five entries.
            int randomNumber = Random.Range(1, 4);
            valecSymbols[randomNumber] = 9;

            Valec1._rotateItemsTypes = valecSymbols;

            valecSymbols = new List<int>();
            for (var i = 0; i < 5; i++)
            {
                valecSymbols.Add(GetRandomLowType());
            }
            randomNumber = Random.Range(1, 4);
            valecSymbols[randomNumber] = 9;
            Valec2._rotateItemsTypes = valecSymbols;

            valecSymbols = new List<int>();
            for (var i = 0; i < 5; i++)
            {
                valecSymbols.Add(GetRandomLowType());
            }
            randomNumber = Random.Range(1, 4);
            valecSymbols[randomNumber] = 9;
            Valec3._rotateItemsTypes = valecSymbols;

            List<int> lastSymbols = new List<int>();
            for (var i = 0; i < 3; i++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols));
            }
            Valec1.SetLastItems(lastSymbols);
            Valec2.SetLastItems(lastSymbols);
            Valec3.SetLastItems(lastSymbols);
        }

        /// <summary>
        /// Generates outcome prototypes: random fills are evaluated (every fourth a Joker on each
        /// reel, for the 66x pool), and then the binary files are written.
        /// </summary>
        [ShowAsButton]
        private void Generuj()
        {
            // Each run evaluates a fill with the same steps as a live spin, without totals or
            // animation, and records the result as a prototype. Across 20000 runs, 5000 use the
            // joker fill (i%4==0) and 15000 use the short random fill.
            for (var i = 0; i < 20000; i++)
            {
                if (i % 4 == 0) NaplnValceBary(); else NaplnValceDebug();
                // Reels are re-initialised after each fill and before evaluation, so scoring reads
                // the items from this run.
                InitValce();
                _vyherneKombinacie = new List<JokerPlus2WinLineVo>();
                SpocitajLines();
                SpocitajWinX2();
                FixAndRecountMultipliers();
                VygenerujPrototype();
            }

            // The binary files are written once, after all prototypes have been added.
            WinPrototypes.Instance.GenerateBinaryFilesByLevelId(new string[] {"Levels/JokerPlus2"});
            WinPrototypes.Instance.Logguj("Levels/JokerPlus2");
        }

        /// <summary>
        /// Records the current evaluation as a prototype. IsWin is true when at least one
        /// combination exists, and BetWinMultiplier is the sum of all combination multipliers.
        /// </summary>
        private void VygenerujPrototype()
        {
            var p = new WinPrototypeVo()
            {
                BetWinMultiplier = 0f,
                IsWin = _vyherneKombinacie.Count >= 1,
            };
            
            foreach (var combination in _vyherneKombinacie)
            {
                p.BetWinMultiplier += combination._betWinMultiplier;
            }
            for (var valecIndex = 0; valecIndex < _valce.Count; valecIndex++)
            {
                // Leaving out the first and last item of each reel keeps only the visible rows.
                // With five items per reel this writes nine symbols, in reel order, which is the
                // layout that OsefujVyhry splits with GetRange.
                for (int j = 1; j < _valce[valecIndex]._valecItems.Count - 1; j++)
                {
                    p.SymbolTypes.Add(_valce[valecIndex]._valecItems[j]._type);
                }
            }

            WinPrototypes.Instance.AddPrototype(p, "Levels/JokerPlus2");
        }
    }
}
