/*
 * Runs a five-reel, three-row slot level. A spin first fills the reel strips with random symbols
 * and then sets the symbols each reel stops on from a chosen win prototype. The reels stop one
 * after another on a timed DOTween sequence, and the board is then scored against 21 paylines and
 * against symbol 12, which is counted as a scatter. Each combination pays the bet times its
 * multiplier and is animated in turn. Three or more scatters open a block of free spins whose
 * outcomes come from a prepared list; during free spins, winning symbols are pinned and the reels
 * respin for as long as the number of winning line items keeps rising. The flags _isSpinning,
 * _isCountingWin, _isWin and _isFeatureSpin, together with _featureSpins, are shared across the
 * whole flow and decide when the buttons are disabled.
 */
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

namespace Assets.Main.src.game.engines.hunters
{
    /// <summary>
    /// Slot engine for the Hunters level. Symbol types run from 1 to 12: 11 is the wild in line
    /// scoring and 12 is the scatter. A spin moves through Spin, OsefujVyhry, the reel-stop
    /// handler, SpocitajVyhru, ZobrazVyherneKombinacie and ZobrazVyherneKombinacieComplete, in that
    /// order. The generator region at the bottom builds the prototype tables that OsefujVyhry draws
    /// from.
    /// </summary>
    public class HuntersEngine : LevelEngine
    {
        /// <summary>
        /// The five reels, from left to right. Reel order matters: SymbolTypes in a prototype are
        /// laid out three per reel in this order, and each payline path indexes the reels
        /// positionally.
        /// </summary>
        public ValecScript Valec1;
        public ValecScript Valec2;
        public ValecScript Valec3;
        public ValecScript Valec4;
        public ValecScript Valec5;

        private const int _itemWidth = 148;
        /// <summary>
        /// Row spacing in pixels. InitValce passes it as the item height, and AnimateWinLine uses
        /// it as the vertical step between rows when it draws a payline.
        /// </summary>
        private const int _itemHeight = 130;

        /// <summary>
        /// True while the current spin or respin is a free spin. It picks the prototype source in
        /// OsefujVyhry, makes SpocitajVyhru restore pinned symbols and consider a respin, and keeps
        /// _isWin false.
        /// </summary>
        private bool _isFeatureSpin;
        /// <summary>
        /// Free spins still left to play. Each feature spin in Spin decrements it, and
        /// ShowPanelStartBonusGameComplete adds 10. While it is above zero, buttons stay disabled
        /// and level-up popups are held back.
        /// </summary>
        public int _featureSpins { get; set; }
        /// <summary>
        /// Number of winning line items (scatter excluded) from the last feature evaluation that
        /// started a respin. A respin happens only while the new count is larger than this one.
        /// When it is non-zero, OsefujVyhry picks a losing board with no symbol 11 instead of
        /// taking the next bonus entry.
        /// </summary>
        private int _pocetVyhernychItemov;

        /// <summary>
        /// Win combinations of the current evaluation: paylines first, in line order, then at most
        /// one scatter entry with _lineNumber -1. SpocitajVyhru rebuilds it, and the animation,
        /// pinning and highlight code all read it.
        /// </summary>
        public List<HuntersWinLineVo> _vyherneKombinacie = new List<HuntersWinLineVo>();

        /// <summary>
        /// Set by ZobrazVyherneKombinacie when a scatter combination is shown. It keeps the buttons
        /// disabled until the free-spin panel flow finishes, and it is passed on to
        /// AfterEverySpinActions.
        /// </summary>
        private bool _padolScatterBonus;
        /// <summary>
        /// Queue of outcomes for the free spins. VyGenerujBonusGamesList appends 10 entries, and
        /// OsefujVyhry takes one at random and removes it on each free spin that is not a respin.
        /// </summary>
        private List<HuntersWinPrototypeVo> _bonusGamesPrototypesList = new List<HuntersWinPrototypeVo>();

        public HuntersFGWindowScript HuntersFGWindow;
        public HuntersFreeSpinScript FreeSpinScript;

        /// <summary>
        /// The reels are collected into _valce before base.Init. InitValce, PinToStatic,
        /// TakeFromStatic and the scoring code all iterate that list.
        /// </summary>
        public override void Init()
        {
            _valce = new List<ValecScript>()
            {
                Valec1, Valec2, Valec3, Valec4, Valec5
            };
            // In Unity UI the last sibling is drawn on top, so the free-spin counter and then the
            // feature window end up above the reels.
            FreeSpinScript.transform.SetAsLastSibling();
            HuntersFGWindow.transform.SetAsLastSibling();

            base.Init();
        }

        /// <summary>
        /// Buttons stay disabled while any phase of a spin is running: reels turning, auto-spin, an
        /// unpaid win, free spins left, or a scatter bonus waiting for its panel.
        /// </summary>
        protected override bool GetIsButtonsDisabled()
        {
            return _isSpinning || _isAutoSpin || _isWin || _featureSpins > 0 || _padolScatterBonus;
        }

        protected override void DefineLines()
        {
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 1, 1, 1, 1, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 2, 2, 2, 2, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 0, 0, 0, 0, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 2, 1, 0, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 0, 1, 2, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 1, 0, 0, 0, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 1, 2, 2, 2, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 0, 0, 1, 2, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 2, 2, 1, 0, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 0, 1, 1, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 2, 1, 1, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 2, 1, 1, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 0, 1, 1, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 0, 0, 1, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 2, 2, 1, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 1, 1, 1, 2, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 1, 1, 1, 0, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 2, 2, 2, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 0, 0, 0, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 0, 1, 0, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int> { 2, 1, 2, 1, 2 }));
        }

        public override void SpinButtonClick()
        {
            // The base handler runs first. The interactable check below then drops clicks that the
            // refreshed state no longer allows.
            base.SpinButtonClick();

            if (!ListaBot.SpinButton.interactable)
            {
                return;
            }

            if (_isCountingWin)
            {
                //če stlačí spin button hocako dlho pocas vyhodnocovania vyhry a spin je uz preňho nepravdivý, tak uspesne skonci v tomto if-y a cakaj na koniec vyhodnocovania
                if (_winAnimationSequence != null && _winAnimationSequence.Elapsed(true) >= 0.21f)
                {
                    RefreshTimeScale(true); //toto je preto aby, ak sa guluje, klikol na spin a pustil, tak pri pretoceni valcov, je tam vycucnute max to na co je nastavenena defaultna rychlost
                }

                return;
            }

            // A click while the reels are still turning only speeds up time, and only if the stop
            // sequence has not finished. It never starts another spin.
            if (_isSpinning)
            {
                if (SpinSequence.Elapsed(true) < SpinSequence.Duration(true))
                {
                    RefreshTimeScale(true);
                }

                return;
            }

            // Outside free spins, a click on an unpaid win plays the win animation instead of
            // spinning.
            if (_isWin && _featureSpins <= 0)
            {
                ListaBot.ShowWinAnimation();
                return;
            }

            Spin();
        }

        /// <summary>
        /// Starts a spin. A free spin uses up one of _featureSpins and costs nothing. A paid spin
        /// checks the balance, then reports the spin, grants experience and deducts the bet. After
        /// that, every reel starts rotating and a DOTween sequence stops the reels one by one.
        /// </summary>
        private void Spin()
        {
            if (_featureSpins > 0)
            {
                // _isFeatureSpin must be set before OsefujVyhry, because that method picks its
                // prototype source from this flag.
                _isFeatureSpin = true;
                _isSpinning = true;
                OsefujVyhry();

                _featureSpins--;
                FreeSpinScript.SetSpins(_featureSpins);
            }
            else
            {
                _isFeatureSpin = false;
                // If the balance is below the bet, auto-spin stops, the no-credits offer is
                // triggered, and nothing is charged or spun.
                if (ProfileHelper.GetSoftCurrency() < _bet)
                {
                    StopAutoSpin(false);
                    SpecialOfferManager.Instance.ActionNoCredits();
                    return;
                }

                _isSpinning = true;
                // The outcome is chosen before the bet is deducted, so that outcome prototype is
                // selected for the balance as it stood before this spin's bet.
                OsefujVyhry();

                AnalyticsWrapper.ReportSpinStart(ProfileHelper.GetSoftCurrency(), _bet, _isAutoSpin);

                ProfileHelper.AddExperience(ProfileHelper.GetRewardExperienceByBet(_bet), "Levels/Hunters");

                ProfileHelper.AddSoftCurrency(-_bet, "SLOT_SPIN", false);
                ProfileHelper.ReportSpin("SlotDefHunters");
            }

            // _isSpinning is already true here, so the refresh disables the buttons for the whole
            // spin.
            RefreshButtons();

            SoundManager.PlaySFX(SoundModel.Instance.ValecSpining, false);

            var drop = 15;
            
            Valec1.Rotate(drop);
            Valec2.Rotate(drop);
            Valec3.Rotate(drop);
            Valec4.Rotate(drop);
            Valec5.Rotate(drop);

            // Reels stop at 0.8 s, 1.0 s, 1.2 s, 1.4 s and 1.6 s. The last stop, on Valec5, is the
            // one that leads to scoring.
            var time = 0f;
            SpinSequence = DOTween.Sequence().SetId(TweensId);

            time += 0.8f;
            SpinSequence.InsertCallback(time, () => { Valec1.Stop(); });
            time += 0.2f;
            SpinSequence.InsertCallback(time, () => { Valec2.Stop(); });
            time += 0.2f;
            SpinSequence.InsertCallback(time, () => { Valec3.Stop(); });
            time += 0.2f;
            SpinSequence.InsertCallback(time, () => { Valec4.Stop(); });
            time += 0.2f;
            SpinSequence.InsertCallback(time, () => { Valec5.Stop(); });
        }

        /// <summary>
        /// Handler registered on every reel's SignalRotationFinished. On paid spins it plays a
        /// sound when reels 2 to 4 show a 12 in LastPrototype. When Valec5 reports, it moves on to
        /// OnSpinComplete.
        /// </summary>
        private void SpinValecSequenceComplete(ValecScript valec)
        {
            if (!_isFeatureSpin)
            {
                if (valec == Valec2)
                {
                    // Valec2's three stop symbols are SymbolTypes 3 to 5. Valec3 uses 6 to 8 and
                    // Valec4 uses 9 to 11, following the three-per-reel layout that OsefujVyhry
                    // uses.
                    if ((LastPrototype as HuntersWinPrototypeVo).SymbolTypes[3] == 12 ||
                        (LastPrototype as HuntersWinPrototypeVo).SymbolTypes[4] == 12 ||
                        (LastPrototype as HuntersWinPrototypeVo).SymbolTypes[5] == 12)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2PadolJoker, false);
                    }
                }
            
                if (valec == Valec3)
                {
                    if ((LastPrototype as HuntersWinPrototypeVo).SymbolTypes[6] == 12 ||
                        (LastPrototype as HuntersWinPrototypeVo).SymbolTypes[7] == 12 ||
                        (LastPrototype as HuntersWinPrototypeVo).SymbolTypes[8] == 12)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2PadolJoker, false);
                    }
                }
            
                if (valec == Valec4)
                {
                    if ((LastPrototype as HuntersWinPrototypeVo).SymbolTypes[9] == 12 ||
                        (LastPrototype as HuntersWinPrototypeVo).SymbolTypes[10] == 12 ||
                        (LastPrototype as HuntersWinPrototypeVo).SymbolTypes[11] == 12)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2PadolJoker, false);
                    }
                }
            }

            // Only the last reel moves on to scoring. This relies on Valec5 being stopped last in
            // the spin sequence.
            if (valec == Valec5)
            {
                OnSpinComplete();
            }
        }

        /// <summary>
        /// Resets the speed-up, then scores the board. _isSpinning is cleared only if scoring did
        /// not start a respin.
        /// </summary>
        private void OnSpinComplete()
        {
            RefreshTimeScale(false);

            var spinSequence = SpinSequence;

            SpocitajVyhru();

            // A respin started during evaluation replaces SpinSequence and keeps spinning.
            if (SpinSequence == spinSequence)
            {
                _isSpinning = false;
            }

            RefreshButtons();
        }

        /// <summary>
        /// Sets up each reel with three visible items of height _itemHeight and subscribes the stop
        /// handler. Because the handler is subscribed through AddListener, each call adds another
        /// subscription to every reel.
        /// </summary>
        protected override void InitValce(bool isGeneratorMode = false)
        {
            Valec1.Init("ValecItems/HuntersValecItem", _itemHeight, 3, true, false);
            Valec2.Init("ValecItems/HuntersValecItem", _itemHeight, 3, true, false);
            Valec3.Init("ValecItems/HuntersValecItem", _itemHeight, 3, true, false);
            Valec4.Init("ValecItems/HuntersValecItem", _itemHeight, 3, true, false);
            Valec5.Init("ValecItems/HuntersValecItem", _itemHeight, 3, true, false);

            foreach (var valec in _valce)
            {
                valec.SignalRotationFinished.AddListener(SpinValecSequenceComplete);
            }
        }

        /// <summary>
        /// Fills the strips that scroll past during a spin with 40 random symbols each, and gives
        /// every reel three random stop symbols. OsefujVyhry then overwrites those stop symbols
        /// with a prototype when it has one. Symbol 12 is never drawn for reels 1 and 5.
        /// </summary>
        protected override void NaplnValce()
        {
            var numItems = 40;
            var pravdepodobnostZmeny = 90;

            var valec1NowSymbols = new List<int>();
            for (int i = 0; i < numItems; i++)
            {
                valec1NowSymbols.Add(GetRandomSelectedType(valec1NowSymbols, pravdepodobnostZmeny));
            }

            Valec1._rotateItemsTypes = valec1NowSymbols;

            var valec2NowSymbols = new List<int>();
            for (int i = 0; i < numItems; i++)
            {
                // On reels 2 to 4, a 12 is placed at strip positions 0, 9, 18, 27 and 36, which is
                // five per 40-item strip. The other positions come from GetRandomSelectedType
                // without scatter, so they are never 12.
                if (i % 9 == 0)
                {
                    valec2NowSymbols.Add(12);
                }
                else
                {
                    valec2NowSymbols.Add(GetRandomSelectedType(valec2NowSymbols, pravdepodobnostZmeny));
                }
            }

            Valec2._rotateItemsTypes = valec2NowSymbols;

            var valec3NowSymbols = new List<int>();
            for (int i = 0; i < numItems; i++)
            {
                if (i % 9 == 0)
                {
                    valec3NowSymbols.Add(12);
                }
                else
                {
                    valec3NowSymbols.Add(GetRandomSelectedType(valec3NowSymbols, pravdepodobnostZmeny));
                }
            }

            Valec3._rotateItemsTypes = valec3NowSymbols;

            var valec4NowSymbols = new List<int>();
            for (int i = 0; i < numItems; i++)
            {
                if (i % 9 == 0)
                {
                    valec4NowSymbols.Add(12);
                }
                else
                {
                    valec4NowSymbols.Add(GetRandomSelectedType(valec4NowSymbols, pravdepodobnostZmeny));
                }
            }

            Valec4._rotateItemsTypes = valec4NowSymbols;

            var valec5NowSymbols = new List<int>();
            for (int i = 0; i < numItems; i++)
            {
                valec5NowSymbols.Add(GetRandomSelectedType(valec5NowSymbols, pravdepodobnostZmeny));
            }

            Valec5._rotateItemsTypes = valec5NowSymbols;

            // Three stop symbols for Valec1. GetRandomSelectedType avoids 12 here because
            // includeScatter is false.
            var lastSymbols = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, pravdepodobnostZmeny));
            }

            Valec1.SetLastItems(lastSymbols);

            lastSymbols = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                // With includeScatter set, a 12 can be drawn, but GetRandomSelectedType swaps in a
                // low symbol once the list already holds one. Each of reels 2 to 4 therefore gets
                // at most one 12 among its stop symbols.
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, pravdepodobnostZmeny, true));
            }

            Valec2.SetLastItems(lastSymbols);

            lastSymbols = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, pravdepodobnostZmeny, true));
            }

            Valec3.SetLastItems(lastSymbols);

            lastSymbols = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, pravdepodobnostZmeny, true));
            }

            Valec4.SetLastItems(lastSymbols);

            lastSymbols = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, pravdepodobnostZmeny));
            }

            Valec5.SetLastItems(lastSymbols);
        }

        /// <summary>
        /// Chooses the outcome of the next spin and writes it into the reels' stop symbols. Random
        /// strips come first, then the prototype: during free spins it comes from a losing list or
        /// from the bonus queue, on paid spins from BrainScript by bet. Test flags can override
        /// either choice.
        /// </summary>
        private void OsefujVyhry()
        {
            NaplnValce();
            HuntersWinPrototypeVo osefovanyWinPrototype;

            if (_isFeatureSpin)
            {
                // A respin is under way, because winning items are already pinned. The new board
                // is a losing prototype without symbol 11, so the unpinned positions hold no
                // wilds.
                if (_pocetVyhernychItemov > 0)
                {
                    var noScatters = WinPrototypes.Instance.HuntersLosePrototypesList
                        .Where(x => !x.SymbolTypes.Contains(11)).ToList();

                    osefovanyWinPrototype = noScatters[Random.Range(0, noScatters.Count)];
                }
                else
                {
                    // A regular free spin takes one random entry from the bonus queue and removes
                    // it, so the outcomes prepared when the feature started are used without
                    // repeats.
                    osefovanyWinPrototype = _bonusGamesPrototypesList[Random.Range(0, _bonusGamesPrototypesList.Count)];
                    _bonusGamesPrototypesList.Remove(osefovanyWinPrototype);
                }
            }
            else
            {
                osefovanyWinPrototype = BrainScript.Instance.GetWinPrototypeVoByBet(_bet, "Levels/Hunters") as HuntersWinPrototypeVo;
            }

            // Test override: forces the level's feature-game prototype, replacing whatever was
            // chosen above.
            if (LevelEngineBoss.Instance._testZadelFeatureGame)
            {
                osefovanyWinPrototype =
                    BrainScript.Instance.GetFeatureGamePrototypeByLevelId(LevelScreenView.Instance
                            ._CurrentSlotsDefinition
                            ._LevelPrefabId) as
                        HuntersWinPrototypeVo;
            }

            if (LevelEngineBoss.Instance._testZadelNasobok)
            {
                var wantedNasoobok = LevelEngineBoss.Instance._testNasobok;
                var multipliers = WinPrototypes.Instance.WantedMultiplierHunters;

                // If the requested test multiplier is not defined, it falls back to the first
                // defined multiplier and logs every valid value joined with semicolons.
                if (multipliers.IndexOf(wantedNasoobok) == -1)
                {
                    wantedNasoobok = WinPrototypes.Instance.WantedMultiplierHunters[0];
                    var vsetkyNasobkyPrietacsimi =
                        string.Join(";", multipliers.Select(x => x.ToString()).ToArray());
                    Debug.LogError(LevelScreenView.Instance
                                       ._CurrentSlotsDefinition._LevelPrefabId +
                                   " nema taky nasoobok definovany! su definovane tieto:" +
                                   vsetkyNasobkyPrietacsimi);
                }

                osefovanyWinPrototype =
                    WinPrototypes.Instance.GetRandomByWinMultiplier(wantedNasoobok, "Levels/Hunters") as
                        HuntersWinPrototypeVo;
            }

            // A prototype is applied only when it has at least 15 symbols. SymbolTypes 0 to 2 go
            // to Valec1, 3 to 5 to Valec2, and so on up to 12 to 14 for Valec5. Otherwise the
            // random stop symbols from NaplnValce stay in place.
            if (osefovanyWinPrototype != null && osefovanyWinPrototype.SymbolTypes.Count >= 15)
            {
                Valec1.SetLastItems(osefovanyWinPrototype.SymbolTypes.GetRange(0, 3).ToList());
                Valec2.SetLastItems(osefovanyWinPrototype.SymbolTypes.GetRange(3, 3).ToList());
                Valec3.SetLastItems(osefovanyWinPrototype.SymbolTypes.GetRange(6, 3).ToList());
                Valec4.SetLastItems(osefovanyWinPrototype.SymbolTypes.GetRange(9, 3).ToList());
                Valec5.SetLastItems(osefovanyWinPrototype.SymbolTypes.GetRange(12, 3).ToList());

                // LastPrototype records only paid spins. It is later read by the reel-stop sound
                // checks and by VyGenerujBonusGamesList through IsLow.
                if (!_isFeatureSpin)
                {
                    LastPrototype = osefovanyWinPrototype;
                }
            }
        }

        /// <summary>
        /// Appends 10 free-spin outcomes to the bonus queue. If the triggering paid spin was marked
        /// IsLow, it adds three wins at 0.5x to 3x and seven losing boards. Otherwise it adds two
        /// wins at 5x to 10x, seven losing boards, and one more entry that is a 5x to 10x win or a
        /// loss with equal chance. Picks are made with replacement, and each range must hold at
        /// least one prototype.
        /// </summary>
        private void VyGenerujBonusGamesList()
        {
            if ((LastPrototype as HuntersWinPrototypeVo).IsLow)
            {
                var mid = WinPrototypes.Instance.HuntersWinPrototypesList
                    .Where(x => x.BetWinMultiplier >= 0.5f && x.BetWinMultiplier <= 3f)
                    .ToList();

                _bonusGamesPrototypesList.Add(mid[Random.Range(0, mid.Count)]);
                _bonusGamesPrototypesList.Add(mid[Random.Range(0, mid.Count)]);
                _bonusGamesPrototypesList.Add(mid[Random.Range(0, mid.Count)]);
                _bonusGamesPrototypesList.Add(
                    WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);
                _bonusGamesPrototypesList.Add(
                    WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);
                _bonusGamesPrototypesList.Add(
                    WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);
                _bonusGamesPrototypesList.Add(
                    WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);
                _bonusGamesPrototypesList.Add(
                    WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);
                _bonusGamesPrototypesList.Add(
                    WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);
                _bonusGamesPrototypesList.Add(
                    WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);
            }
            else
            {
                var top = WinPrototypes.Instance.HuntersWinPrototypesList
                    .Where(x => x.BetWinMultiplier >= 5f && x.BetWinMultiplier <= 10f)
                    .ToList();

                _bonusGamesPrototypesList.Add(top[Random.Range(0, top.Count)]);
                _bonusGamesPrototypesList.Add(top[Random.Range(0, top.Count)]);
                _bonusGamesPrototypesList.Add(
                    WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);
                _bonusGamesPrototypesList.Add(
                    WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);
                _bonusGamesPrototypesList.Add(
                    WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);
                _bonusGamesPrototypesList.Add(
                    WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);
                _bonusGamesPrototypesList.Add(
                    WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);
                _bonusGamesPrototypesList.Add(
                    WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);
                _bonusGamesPrototypesList.Add(
                    WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);

                // Random.value is in [0, 1], so this branch adds a high win slightly less than
                // half the time.
                if (Random.value > 0.5f)
                {
                    _bonusGamesPrototypesList.Add(top[Random.Range(0, top.Count)]);
                }
                else
                {
                    _bonusGamesPrototypesList.Add(
                        WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Hunters") as HuntersWinPrototypeVo);
                }
            }
        }

        /// <summary>
        /// Last symbol returned by GetRandomSelectedType. It is shared across all reels and calls,
        /// so a draw that does not change continues the previous reel's symbol.
        /// </summary>
        private int _prewRandomType = 1;

        /// <summary>
        /// Returns a symbol from 1 to 12. With a 90% chance (pravdepodobnostZmeny) it draws a fresh
        /// symbol; otherwise it repeats _prewRandomType, which produces runs of equal symbols.
        /// Without includeScatter it never returns 12. With includeScatter it returns 12 only if
        /// valecSymbols does not yet contain a 12.
        /// </summary>
        private int GetRandomSelectedType(List<int> valecSymbols, int pravdepodobnostZmeny = 90,
            bool includeScatter = false)
        {
            var item = _prewRandomType;

            // Random.Range with integer bounds excludes the maximum, so this is 0 to 99. Below 90
            // means a change in 90 of 100 cases by default.
            if (Random.Range(0, 100) < pravdepodobnostZmeny)
            {
                if (!includeScatter)
                {
                    item = GetRandomTypeNonJoker();
                }
                else
                {
                    item = GetRandomType();
                }
            }
            else
            {
                // A repeated 12 is redrawn when scatters are not allowed, so a 12 left over from a
                // reel that allowed them cannot leak into one that does not.
                if (!includeScatter && item == 12)
                {
                    item = GetRandomTypeNonJoker();
                }
            }

            // If a 12 is drawn while the list already holds one, it is replaced with a low symbol
            // from 1 to 6. That can never be 12, so the loop runs at most once more.
            var checkUntilNoJoker = true;
            while (checkUntilNoJoker && item == 12)
            {
                checkUntilNoJoker = false;
                foreach (var type in valecSymbols)
                {
                    if (type == 12)
                    {
                        checkUntilNoJoker = true;
                        item = GetRandomLowType();
                    }
                }
            }

            _prewRandomType = item;

            return item;
        }

        /// <summary>
        /// Unity's integer Random.Range excludes the maximum: GetRandomType gives 1 to 12,
        /// GetRandomTypeNonJoker gives 1 to 11 and GetRandomLowType gives 1 to 6.
        /// </summary>
        private int GetRandomType()
        {
            return Random.Range(1, 13);
        }

        private int GetRandomTypeNonJoker()
        {
            return Random.Range(1, 12);
        }

        private int GetRandomLowType()
        {
            return Random.Range(1, 7);
        }

        /// <summary>
        /// Scores the stopped board. It restores pinned symbols on free spins, builds line and
        /// scatter combinations, prices them, and sums the win. On a basic win or any free spin it
        /// either respins or shows the combinations. On a paid big, mega or other non-basic win it
        /// plays the shake and flare effects and, after 2.1 s, opens the matching popup.
        /// </summary>
        private void SpocitajVyhru()
        {
            _isCountingWin = true;

            if (_isFeatureSpin)
            {
                // Pinned symbols from earlier respins are written back onto the visible items
                // before scoring, so they count together with the newly landed symbols.
                TakeFromStatic();
            }

            _vyherneKombinacie = new List<HuntersWinLineVo>();

            SpocitajLines();
            SpocitajScatters();

            FixAndRecountMultipliers();

            _totalWin = 0;
            _totalWinMultiplier = 0;

            var winitemsCount = 0;

            foreach (var winLine in _vyherneKombinacie)
            {
                // The decimal product is truncated when cast to long. For example, a bet of 25 at
                // a 0.5 multiplier adds 12, not 12.5.
                _totalWin += (long) (_bet * (decimal) winLine._betWinMultiplier);
                _totalWinMultiplier += winLine._betWinMultiplier;
                
                // The scatter entry (line -1) is left out of the item count, so only line wins can
                // start a respin.
                if (winLine._lineNumber != -1)
                {
                    winitemsCount += winLine._items.Count;
                }
            }

            // Free-spin wins are not marked as a pending win here. They add up in _currentWin and
            // are paid through the final feature window.
            _isWin = _totalWin > 0 && !_isFeatureSpin;

            RefreshWinType();

            if (_winType == WIN_TYPE_BASIC || _isFeatureSpin)
            {
                // Example: the first free spin has 3 winning line items, which is more than 0, so
                // the board respins with 3 recorded. If the next board scores 5, it respins again.
                // If it scores 5 or fewer after that, the count resets to 0 and the combinations
                // are shown.
                if (_isFeatureSpin && winitemsCount > _pocetVyhernychItemov)
                {
                    _pocetVyhernychItemov = winitemsCount;
                    Respin();
                }
                else
                {
                    _pocetVyhernychItemov = 0;
                    ZobrazVyherneKombinacie();
                    PrepareRiskButton();
                }
            }
            else
            {
                // Big-win presentation. The board shake and the item flares start immediately, and
                // the popup or spin-button reset is scheduled 2.1 s later.
                SoundManager.PlaySFX(SoundModel.Instance.MegaWinStart, false, 0f, 0.5f);

                float winAnimTime = 0f;
                var megaWinSequence = DOTween.Sequence().SetId(TweensId);

                megaWinSequence.InsertCallback(winAnimTime, () =>
                {
                    AnimationHelper.PlayAnimation(gameObject, ShakeAnimationId);
                });

                megaWinSequence.InsertCallback(winAnimTime, ShowBigWinAnimationsOnItems);
                
                winAnimTime += 2.1f;

                if (_winType == WIN_TYPE_BIG_WIN)
                {
                    StopAutoSpin(_isAutoSpin);

                    megaWinSequence.InsertCallback(winAnimTime, () =>
                    {
                        ScreenHolder.Instance.ShowScreen("BigWinPopup");
                    });
                }
                else if (_winType == WIN_TYPE_MEGA_WIN)
                {
                    StopAutoSpin(_isAutoSpin);

                    megaWinSequence.InsertCallback(winAnimTime, () =>
                    {
                        ScreenHolder.Instance.ShowScreen("MegaWinPopup");
                    });
                }
                else
                {
                    // For the remaining non-basic win types, auto-spin is stopped without its flag
                    // argument and the spin button is put back to its spin state, with no popup
                    // scheduled.
                    StopAutoSpin(false);
                    ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_SPIN);
                }
            }
        }

        private void ShowBigWinAnimationsOnItems()
        {
            foreach (var vyhernaKombinacia in _vyherneKombinacie)
            {
                foreach (var vyhernyItem in vyhernaKombinacia._items)
                {
                    vyhernyItem.AnimateBigFlare();
                    vyhernyItem.AnimateCorner();
                }
            }
        }

        /// <summary>
        /// Pins this evaluation's winning items and, unless all 15 positions are now pinned, spins
        /// the reels again without charging a bet or using a free spin. The new outcome comes from
        /// OsefujVyhry's no-wild losing list. It replaces SpinSequence, which is how OnSpinComplete
        /// knows to keep _isSpinning set.
        /// </summary>
        private void Respin()
        {
            var pinned = PinToStatic();
            // With all 15 positions pinned, no further respin is possible, so the count resets and
            // the combinations are shown straight away.
            if (pinned >= 15)
            {
                _pocetVyhernychItemov = 0;
                ZobrazVyherneKombinacie();
                return;
            }

            _isFeatureSpin = true;
            OsefujVyhry();
            _isSpinning = true;

            RefreshButtons();

            // Unlike Spin, this spinning sound is played through the Valec3 game object.
            SoundManager.PlaySFX(Valec3.gameObject, SoundModel.Instance.ValecSpining, false);

            var drop = 15;

            Valec1.Rotate(drop);
            Valec2.Rotate(drop);
            Valec3.Rotate(drop);
            Valec4.Rotate(drop);
            Valec5.Rotate(drop);

            var time = 0f;
            SpinSequence = DOTween.Sequence().SetId(TweensId);

            time += 0.8f;
            SpinSequence.InsertCallback(time, () => { Valec1.Stop(); });
            time += 0.2f;
            SpinSequence.InsertCallback(time, () => { Valec2.Stop(); });
            time += 0.2f;
            SpinSequence.InsertCallback(time, () => { Valec3.Stop(); });
            time += 0.2f;
            SpinSequence.InsertCallback(time, () => { Valec4.Stop(); });
            time += 0.2f;
            SpinSequence.InsertCallback(time, () => { Valec5.Stop(); });
        }

        /// <summary>
        /// Pins every visible item that belongs to any current combination, scatter included, and
        /// then counts the static slots whose Item is active across all three rows of all five
        /// reels. That count includes pins left from earlier respins and reaches 15 when the board
        /// is full.
        /// </summary>
        private int PinToStatic()
        {
            var pinCount = 0;
            foreach (var valec in _valce)
            {
                for (var valciek = 0; valciek < 3; valciek++)
                {
                    var shouldBePinned = false;
                    foreach (var vyhernaKombinacia in _vyherneKombinacie)
                    {
                        if (vyhernaKombinacia._items.Any(huntersValecItemScript =>
                            huntersValecItemScript == valec._valecItems[valciek + 1].Item.GetComponent<HuntersValecItemScript>()))
                        {
                            shouldBePinned = true;
                        }
                    }

                    if (shouldBePinned)
                    {
                        valec.PinItemToStatic(valec._valecItems[valciek + 1]);
                    }

                    if (valec._staticItems[valciek].Item.activeSelf)
                    {
                        pinCount++;
                    }
                }
            }

            return pinCount;
        }

        /// <summary>
        /// Copies every static slot with a non-zero type onto the matching visible item, then
        /// clears each reel's static items. Scoring then sees the pinned symbols, and PinToStatic
        /// can re-pin them from the combinations afterwards.
        /// </summary>
        private void TakeFromStatic()
        {
            foreach (var valec in _valce)
            {
                for (var valciek = 0; valciek < 3; valciek++)
                {
                    if (valec._staticItems[valciek]._type != 0)
                    {
                        // The type is set while the item is marked static, and the static mark is
                        // removed again straight afterwards.
                        valec._valecItems[valciek + 1].SetIsStatic(true);
                        valec._valecItems[valciek + 1].SetType(valec._staticItems[valciek]._type);
                        valec._valecItems[valciek + 1].SetIsStatic(false);
                    }
                }

                valec.ClearStaticItems();
            }
        }

        /// <summary>
        /// Scores each payline from the leftmost reel. The line symbol is the first non-wild
        /// (non-11) symbol on the path. A line whose first non-wild is 12, or which is all wild, is
        /// skipped. The win is the longest run from reel 1 in which every symbol matches or is 11;
        /// runs of 3 to 5 count for any symbol, runs of 2 only for symbols 9 and 10.
        /// </summary>
        private void SpocitajLines()
        {
            for (int lineOrder = 0; lineOrder < linesList.Count; lineOrder++)
            {
                // Path rows 0 to 2 map to _valecItems 1 to 3, because index 0 is not a visible
                // row.
                var item0 = Valec1._valecItems[linesList[lineOrder].Path[0] + 1].Item.GetComponent<HuntersValecItemScript>();
                var item1 = Valec2._valecItems[linesList[lineOrder].Path[1] + 1].Item.GetComponent<HuntersValecItemScript>();
                var item2 = Valec3._valecItems[linesList[lineOrder].Path[2] + 1].Item.GetComponent<HuntersValecItemScript>();
                var item3 = Valec4._valecItems[linesList[lineOrder].Path[3] + 1].Item.GetComponent<HuntersValecItemScript>();
                var item4 = Valec5._valecItems[linesList[lineOrder].Path[4] + 1].Item.GetComponent<HuntersValecItemScript>();

                var lineType = 0;

                var winLine = new HuntersWinLineVo();

                if (item0._type != 11)//first non wild
                {
                    lineType = item0._type;
                }
                else if (item1._type != 11)//first non wild
                {
                    lineType = item1._type;
                }
                else if (item2._type != 11)//first non wild
                {
                    lineType = item2._type;
                }
                else if (item3._type != 11)//first non wild
                {
                    lineType = item3._type;
                }
                else if (item4._type != 11)//first non wild
                {
                    lineType = item4._type;
                }
                else//allWilds
                {
                    lineType = 11;
                }

                // Example: 11, 12, 5, 5, 5 gives lineType 12 and is skipped. A wild before a
                // scatter never starts a line win.
                if (lineType == 12 || lineType == 11)
                {
                    continue;
                }

                winLine._symbolType = lineType;

                // The longest run is tested first, so a full five-symbol match is not also
                // recorded as a shorter one. Example: 11, 4, 4, 4, 7 on a path fails the
                // five-check and passes the four-check, giving four items with one wild.
                if ((item0._type == lineType || item0._type == 11) &&
                    (item1._type == lineType || item1._type == 11) &&
                    (item2._type == lineType || item2._type == 11) &&
                    (item3._type == lineType || item3._type == 11) &&
                    (item4._type == lineType || item4._type == 11))
                {
                    winLine._lineNumber = lineOrder;
                    winLine._items.Add(item0);
                    winLine._items.Add(item1);
                    winLine._items.Add(item2);
                    winLine._items.Add(item3);
                    winLine._items.Add(item4);

                }
                else if ((item0._type == lineType || item0._type == 11) &&
                         (item1._type == lineType || item1._type == 11) &&
                         (item2._type == lineType || item2._type == 11) &&
                         (item3._type == lineType || item3._type == 11))
                {
                    winLine._lineNumber = lineOrder;
                    winLine._items.Add(item0);
                    winLine._items.Add(item1);
                    winLine._items.Add(item2);
                    winLine._items.Add(item3);
                }
                else if ((item0._type == lineType || item0._type == 11) &&
                         (item1._type == lineType || item1._type == 11) &&
                         (item2._type == lineType || item2._type == 11))
                {
                    winLine._lineNumber = lineOrder;
                    winLine._items.Add(item0);
                    winLine._items.Add(item1);
                    winLine._items.Add(item2);
                }
                else if ((item0._type == lineType || item0._type == 11) &&
                         (item1._type == lineType || item1._type == 11))
                {
                    // A two-symbol run pays only for symbols 9 and 10. For other symbols the line
                    // ends up with no items and is dropped below.
                    if (lineType == 9 || lineType == 10)
                    {
                        winLine._lineNumber = lineOrder;
                        winLine._items.Add(item0);
                        winLine._items.Add(item1);
                    }
                }

                // Wilds are counted only among the winning items, so a wild after the run does not
                // raise the multiplier. An all-wild line is skipped earlier, which means at most 4
                // wilds can be counted here.
                if (winLine._items.Count > 0)
                {
                    foreach (var huntersValecItemScript in winLine._items)
                    {
                        if (huntersValecItemScript._type == 11)
                        {
                            winLine._wildCount++;
                        }
                    }

                    _vyherneKombinacie.Add(winLine);
                }
            }
        }

        /// <summary>
        /// Collects every visible 12 across all 15 positions, wherever it lies, into one
        /// combination with line -1. Three or more make a scatter win.
        /// </summary>
        private void SpocitajScatters()
        {
            var scatterVyherVo = new HuntersWinLineVo();
            scatterVyherVo._lineNumber = -1;
            scatterVyherVo._symbolType = 12;
            foreach (var valec in _valce)
            {
                for (var valciek = 1; valciek < 4; valciek++)
                {
                    if (valec._valecItems[valciek]._type == 12)
                    {
                        scatterVyherVo._items.Add(valec._valecItems[valciek] as HuntersValecItemScript);
                    }
                }
            }

            if (scatterVyherVo._items.Count >= 3)
            {
                // The scatter entry gets a 0 multiplier in CountBetMultiplierInWinline, so it adds
                // nothing to the total. What it does is make ZobrazVyherneKombinacie open the
                // free-spin panel.
                _vyherneKombinacie.Add(scatterVyherVo);
            }
        }

        private void FixAndRecountMultipliers()
        {
            foreach (var vyherneKombinacia in _vyherneKombinacie)
            {
                CountBetMultiplierInWinline(vyherneKombinacia);
            }
        }

        /// <summary>
        /// Looks up the base multiplier by symbol and item count, then doubles it for each wild: 1
        /// wild gives 2x, 2 give 4x, 3 give 8x, 4 give 16x. Symbols without a case, such as 12, and
        /// counts without an entry price at 0.
        /// </summary>
        private void CountBetMultiplierInWinline(HuntersWinLineVo winline)
        {
            var betMultiplier = 0f;

            switch (winline._symbolType)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    if (winline._items.Count == 3)
                    {
                        betMultiplier = 0.5f;
                    }
                    if (winline._items.Count == 4)
                    {
                        betMultiplier = 1f;
                    }
                    if (winline._items.Count == 5)
                    {
                        betMultiplier = 2f;
                    }
                    break;
                case 5:
                case 6:
                    if (winline._items.Count == 3)
                    {
                        betMultiplier = 1f;
                    }
                    if (winline._items.Count == 4)
                    {
                        betMultiplier = 2f;
                    }
                    if (winline._items.Count == 5)
                    {
                        betMultiplier = 3f;
                    }
                    break;
                case 7:
                    if (winline._items.Count == 3)
                    {
                        betMultiplier = 2f;
                    }
                    if (winline._items.Count == 4)
                    {
                        betMultiplier = 3f;
                    }
                    if (winline._items.Count == 5)
                    {
                        betMultiplier = 4f;
                    }
                    break;
                case 8:
                    if (winline._items.Count == 3)
                    {
                        betMultiplier = 3f;
                    }
                    if (winline._items.Count == 4)
                    {
                        betMultiplier = 5f;
                    }
                    if (winline._items.Count == 5)
                    {
                        betMultiplier = 6f;
                    }
                    break;
                case 9:
                    if (winline._items.Count == 2)
                    {
                        betMultiplier = 3f;
                    }
                    if (winline._items.Count == 3)
                    {
                        betMultiplier = 4f;
                    }
                    if (winline._items.Count == 4)
                    {
                        betMultiplier = 6f;
                    }
                    if (winline._items.Count == 5)
                    {
                        betMultiplier = 8f;
                    }
                    break;
                case 10:
                    if (winline._items.Count == 2)
                    {
                        betMultiplier = 5f;
                    }
                    if (winline._items.Count == 3)
                    {
                        betMultiplier = 10f;
                    }
                    if (winline._items.Count == 4)
                    {
                        betMultiplier = 15f;
                    }
                    if (winline._items.Count == 5)
                    {
                        betMultiplier = 20f;
                    }
                    break;
            }

            // Example: symbol 10 with 4 items including one wild prices at 15 × 2 = 30x the bet.
            // Symbol 3 with 5 items and 2 wilds prices at 2 × 4 = 8x.
            if(winline._wildCount == 1)
            {
                betMultiplier *= 2;
            }
            
            if (winline._wildCount == 2)
            {
                betMultiplier *= 4;
            }
            
            if (winline._wildCount == 3)
            {
                betMultiplier *= 8;
            }
            
            if (winline._wildCount == 4)
            {
                betMultiplier *= 16;
            }

            winline._betWinMultiplier = betMultiplier;
        }

        /// <summary>
        /// Greys out non-winning items and schedules AnimateWinLine for each combination on one
        /// sequence, with a gap that depends on wilds, scatter and symbol. After the last one it
        /// opens the free-spin panel, shows the final feature win, or finishes the round.
        /// </summary>
        protected override void ZobrazVyherneKombinacie()
        {
            HighlightWinItems();

            _winAnimationSequence = DOTween.Sequence().SetId(TweensId);

            _padolScatterBonus = false;

            var time = 0.2f;

            for (var i = 0; i < _vyherneKombinacie.Count; i++)
            {
                // The loop index is copied into a local variable because the lambda runs later;
                // capturing i directly would see its final value.
                var lineOrder = i;

                // Timing example: the first entry is symbol 8 with a wild. It starts at 0.2 s with
                // animTime 0.5 + 1 + 0.5 = 2.0, and the next start moves to 2.2 s. A second entry
                // of symbol 3 with no wilds then starts at 2.2 s, and the closing callback runs at
                // 2.7 + 0.1 = 2.8 s.
                var animTime = 0.5f;
                if (_vyherneKombinacie[i]._wildCount > 0)
                {
                    animTime += 1;
                }

                if (_vyherneKombinacie[i]._symbolType == 7)
                {
                    animTime += 0.5f;
                }

                if (_vyherneKombinacie[i]._symbolType == 8)
                {
                    animTime += 0.5f;
                }

                if (_vyherneKombinacie[i]._symbolType == 9)
                {
                    animTime += 0.5f;
                }

                if (_vyherneKombinacie[i]._symbolType == 10)
                {
                    animTime += 1;
                }

                _winAnimationSequence.InsertCallback(time, () => { AnimateWinLine(lineOrder, animTime); });
                time += 0.5f;

                if (_vyherneKombinacie[i]._wildCount > 0)
                {
                    time += 1;
                }

                // The scatter entry gets one extra second of gap but no extra animation time, and
                // it marks the round as triggering the bonus.
                if (_vyherneKombinacie[i]._lineNumber == -1)
                {
                    _padolScatterBonus = true;
                    time += 1;
                }

                if (_vyherneKombinacie[i]._symbolType == 7)
                {
                    time += 0.5f;
                }

                if (_vyherneKombinacie[i]._symbolType == 8)
                {
                    time += 0.5f;
                }

                if (_vyherneKombinacie[i]._symbolType == 9)
                {
                    time += 0.5f;
                }

                if (_vyherneKombinacie[i]._symbolType == 10)
                {
                    time += 1;
                }
            }

            time += 0.1f;

            if (_padolScatterBonus)
            {
                _winAnimationSequence.InsertCallback(time, HuntersFGWindow.ShowPanelStart);
            }
            else if (_isFeatureSpin && _featureSpins == 0)
            {
                time += 0.2f;
                _winAnimationSequence.InsertCallback(time, () =>
                {
                    HuntersFGWindow.ShowFinalWinWindow(_currentWin);
                });
            }
            else
            {
                _winAnimationSequence.InsertCallback(time, () =>
                {
                    ZobrazVyherneKombinacieComplete();
                });
            }
        }

        /// <summary>
        /// Disables every reel item and then re-enables those in any combination, so only winners
        /// stay lit. With no combinations nothing is changed.
        /// </summary>
        private void HighlightWinItems()
        {
            if (_vyherneKombinacie.Count <= 0)
            {
                return;
            }

            foreach (ValecScript valec in _valce)
            {
                foreach (IValecItemScript item in valec._valecItems)
                {
                    item.Item.GetComponent<HuntersValecItemScript>().SetIsDisabled(true);
                }
            }

            for (int lineOrder = 0; lineOrder < _vyherneKombinacie.Count; lineOrder++)
            {
                foreach (var vyhernyItem in _vyherneKombinacie[lineOrder]._items)
                {
                    vyhernyItem.SetIsDisabled(false);
                }
            }
        }

        /// <summary>
        /// Shows one combination. It stops the previous item animations, animates this
        /// combination's items, and draws its payline. While the win is being counted, it also adds
        /// this combination's payout to _currentWin and refreshes the win display for animTime.
        /// </summary>
        private void AnimateWinLine(int lineOrder, float animTime = 0.4f)
        {
            ClearWinlines();

            var winLine = _vyherneKombinacie[lineOrder];

            if (winLine._items.Count > 1)
            {
                for (var i = 0; i < winLine._items.Count; i++)
                {
                    var lineColor = Color.yellow;
                    // The scatter entry has line -1 and no line definition, so it falls back to
                    // yellow.
                    if (winLine._lineNumber >= 0)
                    {
                        lineColor = linesList[winLine._lineNumber].Color;
                    }

                    winLine._items[i].Animate(winLine._symbolType, i, winLine._items.Count, lineColor, lineOrder,
                        winLine._lineNumber, winLine._wildCount);
                }
            }

            // Scatter wins have no path. Skipping them here also avoids indexing linesList with
            // -1.
            if (winLine._symbolType != 12)
            {
                var start = new Vector3(-302, -119, 0);

                const int offset = 151;
                const int width = _itemHeight;

                var points = new List<Vector3>();
                // Points run from half a column left of reel 1, through each reel's row centre, to
                // half a column right of reel 5. Columns are 151 apart and rows 130 apart,
                // starting at (-302, -119). For {0,1,2,1,0} the x values are -377.5, -302, -151,
                // 0, 151, 302, 377.5 and the y values move between -119, 11 and 141.
                points.Add(start + new Vector3(-offset / 2f, linesList[winLine._lineNumber].Path[0] * width, 0));
                for (var j = 0; j < linesList[winLine._lineNumber].Path.Count; j++)
                {
                    points.Add(start + new Vector3(j * offset, linesList[winLine._lineNumber].Path[j] * width, 0));
                }

                points.Add(start + new Vector3(
                               (linesList[winLine._lineNumber].Path.Count - 1) * offset + offset / 2f,
                               linesList[winLine._lineNumber].Path[linesList[winLine._lineNumber].Path.Count - 1] * width,
                               0));

                HighlightLine._path = points;
                HighlightLine.DrawLines(linesList[winLine._lineNumber].Color, 6);
            }

            if (_isCountingWin)
            {
                // Uses the same truncating decimal-to-long conversion as the total in
                // SpocitajVyhru, so the running win matches _totalWin once every line has shown.
                _currentWin += (long) (_bet * (decimal) winLine._betWinMultiplier);

                ListaBot.RefreshWin(true, animTime);
                ListaBot.AnimationWinPlay(lineOrder, _vyherneKombinacie.Count, _totalWinMultiplier);
            }
        }

        protected override bool TryShowLevelUp()
        {
            // No level-up popup appears while free spins remain.
            if (_featureSpins > 0)
            {
                return false;
            }

            return base.TryShowLevelUp();
        }

        /// <summary>
        /// Ends a round's presentation. It stops the win animation, runs the per-spin actions,
        /// offers the risk button for a basic paid win or for a finished feature with winnings,
        /// clears the counting state and highlights, and continues auto-spin unless the sequence
        /// was killed.
        /// </summary>
        protected override void ZobrazVyherneKombinacieComplete(bool winAnimationSequenceWasKilled = false)
        {
            _winAnimationSequence = null;
            ListaBot.AnimationWinStop();

            // The first flag is true for free spins and for scatter triggers. The second is true
            // only on the last free spin.
            AfterEverySpinActions(_isFeatureSpin || _padolScatterBonus,
                _isFeatureSpin && !(_featureSpins > 0),
                winAnimationSequenceWasKilled);

            if ((_totalWin > 0 && !_isFeatureSpin && _featureSpins <= 0 && _winType == WIN_TYPE_BASIC) ||
                (_currentWin > 0 && _isFeatureSpin && _featureSpins <= 0))
            {
                ListaBot.RiskButton.gameObject.SetActive(true);
                SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
                ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
            }

            _isCountingWin = false;

            RefreshTimeScale(false);
            RefreshButtons();

            // Called after _isCountingWin is set false, so the reset below re-enables the items.
            ZobrazVyherneKombinacieFinalClear();

            // Auto-spin re-enters through SpinButtonClick, which also plays the next free spin
            // while _featureSpins is above zero.
            if (_isAutoSpin && !winAnimationSequenceWasKilled)
            {
                SpinButtonClick();
            }
        }

        /// <summary>
        /// Clears win animations and sets the disabled state of the first five items on each reel
        /// to _isCountingWin.
        /// </summary>
        private void ZobrazVyherneKombinacieFinalClear()
        {
            ClearWinlines();
            foreach (var valec in _valce)
            {
                for (var item = 0; item < 5; item++)
                {
                    valec._valecItems[item].Item.GetComponent<HuntersValecItemScript>().SetIsDisabled(_isCountingWin);
                }
            }
        }

        /// <summary>
        /// Stops the animation on every item of every current combination and hides the drawn
        /// payline. It runs before each new line animation and when the round ends.
        /// </summary>
        private void ClearWinlines()
        {
            foreach (var vyherneKombinacia in _vyherneKombinacie)
            {
                foreach (var vyhernyItem in vyherneKombinacia._items)
                {
                    vyhernyItem.StopAnimation();
                }
            }

            HighlightLine.SetVisible(false);
        }

        #region GENERATOR

        /// <summary>
        /// Builds a random board for the generator: five-symbol strips per reel, with scatters
        /// allowed only on reels 2 to 4. It then draws a single list of three stop symbols and
        /// passes that same list to all five reels. _prewRandomType is reset to a non-12 symbol
        /// first.
        /// </summary>
        private void NaplnValceDebug()
        {
            var valec1NowSymbols = new List<int>();
            _prewRandomType = GetRandomTypeNonJoker();

            var pravdepodobnostZmeny = 90;
            for (int i = 0; i < 5; i++)
            {
                valec1NowSymbols.Add(GetRandomSelectedType(valec1NowSymbols, pravdepodobnostZmeny));
            }

            Valec1._rotateItemsTypes = valec1NowSymbols;

            var valec2NowSymbols = new List<int>();
            for (int i = 0; i < 5; i++)
            {
                valec2NowSymbols.Add(GetRandomSelectedType(valec2NowSymbols, pravdepodobnostZmeny, true));
            }

            Valec2._rotateItemsTypes = valec2NowSymbols;

            var valec3NowSymbols = new List<int>();
            for (int i = 0; i < 5; i++)
            {
                valec3NowSymbols.Add(GetRandomSelectedType(valec3NowSymbols, pravdepodobnostZmeny, true));
            }

            Valec3._rotateItemsTypes = valec3NowSymbols;

            var valec4NowSymbols = new List<int>();
            for (int i = 0; i < 5; i++)
            {
                valec4NowSymbols.Add(GetRandomSelectedType(valec4NowSymbols, pravdepodobnostZmeny, true));
            }

            Valec4._rotateItemsTypes = valec4NowSymbols;

            var valec5NowSymbols = new List<int>();
            for (int i = 0; i < 5; i++)
            {
                valec5NowSymbols.Add(GetRandomSelectedType(valec5NowSymbols, pravdepodobnostZmeny));
            }

            Valec5._rotateItemsTypes = valec5NowSymbols;

            var lastSymbols = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, 90));
            }

            Valec1.SetLastItems(lastSymbols);

            Valec2.SetLastItems(lastSymbols);

            Valec3.SetLastItems(lastSymbols);

            Valec4.SetLastItems(lastSymbols);

            Valec5.SetLastItems(lastSymbols);
        }

        /// <summary>
        /// Editor-only generator. It plays 10000 random boards, scoring each with the same line,
        /// scatter and multiplier code used in play, and stores each one as a prototype. It then
        /// writes the binary prototype files for this level and logs them.
        /// </summary>
        [ShowAsButton]
        private void Generuj()
        {
            for (var i = 0; i < 10000; i++)
            {
                NaplnValceDebug();
                // InitValce runs after the stop symbols are set, and scoring reads the reels'
                // _valecItems right after it.
                InitValce(false);
                _vyherneKombinacie = new List<HuntersWinLineVo>();
                SpocitajLines();
                SpocitajScatters();
                FixAndRecountMultipliers();
                VygenerujPrototype();
            }

            WinPrototypes.Instance.GenerateBinaryFilesByLevelId(new[] { "Levels/Hunters" });
            WinPrototypes.Instance.Logguj("Levels/Hunters");
        }

        /// <summary>
        /// Turns the current board into a prototype. The multiplier is the sum over all
        /// combinations, and IsWin is true when there is at least one. The 15 visible symbols are
        /// stored three per reel in reel order, matching how OsefujVyhry reads them back. A board
        /// where a scatter win appears together with any other combination is not stored.
        /// </summary>
        private void VygenerujPrototype()
        {
            var prototype = new HuntersWinPrototypeVo
            {
                BetWinMultiplier = 0f,
                IsWin = _vyherneKombinacie.Count >= 1
            };

            foreach (var winLine in _vyherneKombinacie)
            {
                prototype.BetWinMultiplier += winLine._betWinMultiplier;

                if (winLine._symbolType == 12)
                {
                    if (_vyherneKombinacie.Count > 1)
                    {
                        //ak padne scatterBonus ako vyherna kombinacia, tak ich nemoze byt viac
                        return;
                    }

                    prototype.IsBonusGame = true;
                }
            }

            for (var valec = 0; valec < _valce.Count; valec++)
            {
                // The first and last items of each reel are skipped, which leaves the visible
                // rows.
                for (var item = 1; item < _valce[valec]._valecItems.Count - 1; item++)
                {
                    prototype.SymbolTypes.Add(_valce[valec]._valecItems[item]._type);
                }
            }

            WinPrototypes.Instance.AddPrototype(prototype, "Levels/Hunters");
        }
        #endregion

        /// <summary>
        /// Called when the free-spin start panel finishes. It grants 10 free spins, shows the
        /// counter, queues their outcomes and hides the risk button. It then finishes the round, so
        /// auto-spin can start the first free spin.
        /// </summary>
        public void ShowPanelStartBonusGameComplete()
        {
            _featureSpins += 10;
            FreeSpinScript.SetSpins(10);
            FreeSpinScript.Show();
            VyGenerujBonusGamesList();
            ListaBot.RiskButton.gameObject.SetActive(false);
            ZobrazVyherneKombinacieComplete();
        }

        /// <summary>
        /// Called when the final feature-win window closes. If the feature won anything, it marks a
        /// pending win so that the next spin click plays the win animation; it also switches the
        /// spin button to collect unless auto-spin is on, and shows the risk button. It then hides
        /// the counter and finishes the round.
        /// </summary>
        public void ShowPanelEndBonusGameComplete()
        {
            if (_currentWin > 0)
            {
                _isWin = true;
                if (!_isAutoSpin)
                {
                    ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
                }

                ListaBot.RiskButton.gameObject.SetActive(true);
            }

            FreeSpinScript.Hide();
            ZobrazVyherneKombinacieComplete();
        }
    }
}
