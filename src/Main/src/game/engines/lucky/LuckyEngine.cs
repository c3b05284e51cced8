/*
 * Runs one five-reel, four-row slot level on top of LevelEngine. A spin either charges the bet or
 * uses up a free spin, picks an outcome prototype and fills the reels with random scrolling
 * strips. The reels then stop on the prototype's 20 symbols in staggered order, and the board is
 * scored against 20 fixed paylines plus a count of type-10 symbols. Three or more type-10 symbols
 * set _padliScatters, and the next SpinButtonClick opens a free-spin feature in which type-10
 * symbols are pinned to the reels spin after spin and paid as a total at the end. The flags
 * _isSpinning, _isCountingWin, _isWin, _isFeautureSpin and _padliScatters are shared by all these
 * steps and decide what the next button press does. A generator region runs the same scoring over
 * random boards to build the prototype set for this level.
 */
using System;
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

namespace Assets.Main.src.game.engines.lucky
{
    public class LuckyEngine : LevelEngine
    {
        /// <summary>
        /// Reels in left-to-right order. Every per-reel table in this class follows this order: the
        /// four-symbol slices of SymbolTypes, the ReelsToRespin numbers 2 to 5 (counted from 1),
        /// and the five row indices of each payline.
        /// </summary>
        public ValecScript Valec1;
        public ValecScript Valec2;
        public ValecScript Valec3;
        public ValecScript Valec4;
        public ValecScript Valec5;
        /// <summary>
        /// Row pitch in pixels. It is passed to each reel's Init and also used as the vertical step
        /// between rows when AnimateWinLine draws a payline.
        /// </summary>
        private const int _itemHeight = 97;
        /// <summary>
        /// Column pitch for drawing paylines. AnimateWinLine adds 3 to it, so line points sit 153
        /// units apart horizontally.
        /// </summary>
        private int _itemWidth = 150;
        /// <summary>
        /// True while the current spin is a free spin of the feature. It routes SpocitajVyhru to
        /// pinning instead of line scoring. It stays set after the last free spin until
        /// ShowFinalWinWindowComplete clears it, and a paid spin in Spin sets it back to false.
        /// </summary>
        private bool _isFeautureSpin;
        /// <summary>
        /// Set by SpocitajScatter when three or more type-10 symbols land. While it is set, the
        /// buttons stay locked, TryShowLevelUp returns false, and the next SpinButtonClick goes to
        /// PadliScatters instead of spinning.
        /// </summary>
        private bool _padliScatters;
        /// <summary>
        /// Previous symbol handed out by GetRandomSelectedType. It seeds the next pick, so strips
        /// form runs of one symbol. NaplnaPrewWild resets it to 9 before most strips.
        /// </summary>
        private int _prewRandomType = 9;
        /// <summary>
        /// Upper bound on the type-10 symbols that GetFeatureGameWinPrototype lets stay pinned over
        /// the whole feature. PadliScatters rolls it when a feature starts.
        /// </summary>
        private int _maxScatters;
        public LuckyFeautureGamesWindowsScript LuckyFeautureGamesWindowsScript;
        public LuckyFreeSpinScript LuckyFreeSpinScript;
        /// <summary>
        /// Extra seconds added before a reel stops when the prototype lists that reel in
        /// ReelsToRespin. Because stop times accumulate in Spin, the extra also delays every reel
        /// to its right.
        /// </summary>
        private const float RESPIN_TIME = 2f;
        /// <summary>
        /// Frame moved over a reel that is about to get extra spin time; ShowValecFrame positions
        /// and toggles it.
        /// </summary>
        public GameObject ValecFrame;
        public DORDELIX.PointsMove PointsMove1;
        public DORDELIX.PointsMove PointsMove2;

        public LuckyEngine()
        {

        }

        /// <summary>
        /// Free spins left in the feature. Spin decrements it only after OsefujVyhry, so
        /// GetFeatureGameWinPrototype sees a count that still includes the spin in progress. A
        /// value of zero or less right after a free spin marks that spin as the feature's last.
        /// </summary>
        public int _featureSpins { get; set; }

        #region overrides

        /// <summary>
        /// _valce is filled before base.Init, and InitValce listeners, IncreaseReelSpeed, the
        /// pinning code and the scoring loops all iterate it. Under Unity UI the last sibling draws
        /// on top, so after the two calls the feature windows draw over the free-spin counter. They
        /// start hidden.
        /// </summary>
        public override void Init()
        {
            _valce = new System.Collections.Generic.List<ValecScript> {Valec1, Valec2, Valec3, Valec4, Valec5};

            LuckyFreeSpinScript.transform.SetAsLastSibling();
            LuckyFeautureGamesWindowsScript.transform.SetAsLastSibling();
            LuckyFeautureGamesWindowsScript.HideAll();

            base.Init();
        }

        /// <summary>
        /// Main buttons stay locked during a spin or auto-spin, while a win is unclaimed, during a
        /// free spin, and while a type-10 trigger waits to open the feature.
        /// </summary>
        protected override bool GetIsButtonsDisabled()
        {
            return _isSpinning || _isAutoSpin || _isWin || _isFeautureSpin || _padliScatters;
        }

        /// <summary>
        /// Pressing the gamble button also closes any open feature window.
        /// </summary>
        protected override void RiskButtonClick()
        {
            base.RiskButtonClick();
            this.LuckyFeautureGamesWindowsScript.HideAll();
        }

        /// <summary>
        /// Twenty paylines, each listing a row index from 0 to 3 for reels 1 to 5. Spocitaj5Lines
        /// adds 1 to each index because the visible rows are items 1 to 4 of a reel. AnimateWinLine
        /// multiplies the index by the row pitch to draw the line. The position in this list is the
        /// line number stored in LuckyWinLineVo._lineNumber, so reordering the list changes which
        /// path a stored line points to. All twenty use the same colour.
        /// </summary>
        protected override void DefineLines()
        {
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{3, 3, 3, 3, 3}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{3, 3, 2, 1, 1}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{3, 2, 2, 2, 3}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{3, 2, 1, 2, 3}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{2, 3, 3, 3, 2}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{2, 3, 2, 1, 0}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{2, 2, 2, 2, 2}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{2, 2, 1, 0, 0}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{2, 1, 1, 1, 2}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{2, 1, 0, 1, 2}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{1, 2, 3, 2, 1}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{1, 2, 2, 2, 1}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{1, 1, 2, 3, 3}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{1, 1, 1, 1, 1}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{1, 0, 1, 2, 3}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{1, 0, 0, 0, 1}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{0, 1, 2, 1, 0}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{0, 1, 1, 1, 0}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{0, 0, 1, 2, 2}));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new System.Collections.Generic.List<int>{0, 0, 0, 0, 0}));
        }
        /// <summary>
        /// One button does several jobs depending on the state. The checks run in priority order
        /// and each earlier branch returns, so the later branches only see an idle engine.
        /// Examples: a press during win counting only speeds time up; a press after a basic paid
        /// win starts the collect animation; a press with _padliScatters set opens the feature
        /// instead of spinning.
        /// </summary>
        public override void SpinButtonClick()
        {
            base.SpinButtonClick();

            // base.SpinButtonClick runs first. If the button is not interactable afterwards,
            // nothing else happens. This also ends chained calls from
            // ZobrazVyherneKombinacieComplete once the final feature window has locked the button.
            if (!ListaBot.SpinButton.interactable)
            {
                return;
            }

            // While wins are being counted, a press only speeds time up, and only once the win
            // sequence has run 0.21 s. That is just past the 0.2 s at which
            // ZobrazVyherneKombinacie schedules its first callback.
            if (_isCountingWin)
            {
                if (_winAnimationSequence != null && _winAnimationSequence.Elapsed() >= 0.21f)
                {
                    RefreshTimeScale(true);
                }

                return;
            }

            // During the reel sequence, a press speeds it up unless every stop callback has
            // already fired.
            if (_isSpinning)
            {
                if (SpinSequence.Elapsed() < SpinSequence.Duration())
                {
                    RefreshTimeScale(true);
                }

                return;
            }

            this.LuckyFeautureGamesWindowsScript.HideAll();

            // Reached after a win or a type-10 trigger. The first test is true for a paid-spin
            // win, or for the feature's last spin when no new trigger is pending; those cases go
            // to the collect animation. Every other case moves on: a free-spin win with spins
            // left, or any pending trigger. It clears the gamble button and _isWin, then calls
            // PadliScatters for a trigger or Spin for the next free spin.
            if (_isWin || _padliScatters)
            {
                if ((!_isFeautureSpin && !_padliScatters) || (_isFeautureSpin && _featureSpins <= 0 && !_padliScatters))
                {

                    ListaBot.ShowWinAnimation();
                }
                else
                {
                    // The looping gamble sound and blinking are stopped before the button is
                    // hidden, and _isWin is cleared so GetIsButtonsDisabled no longer counts the
                    // old win.
                    SoundManager.StopSFXObject(ListaBot.RiskButton.gameObject);
                    ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = false;
                    ListaBot.RiskButton.gameObject.SetActive(false);
                    _isWin = false;
                    if (_padliScatters)
                    {
                        PadliScatters();
                    }
                    else
                    {
                        Spin();
                    }
                }
            }
            else
            {
                Spin();
            }
        }

        /// <summary>
        /// Starts the feature. It shows the feature-spins window, locks the spin button until
        /// ShowFeatureSpinsWindowComplete2 unlocks it, and rolls _maxScatters. The int form of
        /// UnityEngine.Random.Range excludes its upper bound, so the cap is 15 to 18 with 20 or
        /// more free spins, 13 to 18 with 15 to 19, and 11 to 18 otherwise. The flag is cleared
        /// here, so the next press spins instead of re-entering this method.
        /// </summary>
        private void PadliScatters()
        {
            this.LuckyFeautureGamesWindowsScript.ShowFeatureSpinsWindow();
            ListaBot.SpinButton.interactable = false;
            if (_featureSpins >= 20)
            {
                _maxScatters = UnityEngine.Random.Range(15, 19);
            }
            else if (_featureSpins >= 15)
            {
                _maxScatters = UnityEngine.Random.Range(13, 19);
            }
            else
            {
                _maxScatters = UnityEngine.Random.Range(11, 19);
            }
            _padliScatters = false;
            this.LuckyFreeSpinScript.SetSpins(_featureSpins);
        }

        /// <summary>
        /// Starts one spin. Free spins use up _featureSpins and cost nothing. Paid spins first
        /// check the balance; when it is below _bet, they stop auto-spin, trigger the no-credits
        /// offer and return without setting _isSpinning. In both cases OsefujVyhry fixes the
        /// outcome before the reels move, because the stop schedule below reads ReelsToRespin from
        /// LastPrototype.
        /// </summary>
        private void Spin()
        {
            if (_featureSpins > 0)
            {
                this.LuckyFeautureGamesWindowsScript.HideAll();

                _isFeautureSpin = true;
                _isSpinning = true;

                // OsefujVyhry tests _featureSpins > 0 as well, so a free spin gets a board
                // generated by GetFeatureGameWinPrototype rather than a looked-up prototype.
                OsefujVyhry();

                // The decrement comes after OsefujVyhry, so the pin spreading in
                // GetFeatureGameWinPrototype counts this spin among those left. The counter
                // display is updated at once.
                _featureSpins--;
                this.LuckyFreeSpinScript.SetSpins(_featureSpins);

            }
            else
            {
                // A balance exactly equal to _bet is enough; only a smaller one blocks the spin.
                if (ProfileHelper.GetSoftCurrency() < _bet)
                {
                    StopAutoSpin(false);
                    SpecialOfferManager.Instance.ActionNoCredits();

                    return;
                }

                _isSpinning = true;

                // The outcome is chosen from the current _bet before the bet is deducted.
                // Analytics receive the balance as it was before the deduction.
                OsefujVyhry();

                AnalyticsWrapper.ReportSpinStart(ProfileHelper.GetSoftCurrency(), _bet, _isAutoSpin);
                ProfileHelper.AddExperience(ProfileHelper.GetRewardExperienceByBet(_bet), LEVEL_NAME_LUCKY_LAND);
                ProfileHelper.AddSoftCurrency(-_bet, "SLOT_SPIN", false);
                ProfileHelper.ReportSpin("SlotDefLucky");

                _isFeautureSpin = false;
            }

            RefreshButtons();

            SoundManager.PlaySFX(SoundModel.Instance.ValecSpining, false, 0, float.MaxValue, float.MaxValue, new Vector3(),
                null, SoundDuckingSetting.DoNotDuck, 0, 1f);

            // Every reel starts at the same speed. IncreaseReelSpeed later adds 4 to all of them
            // each time a reel gets extra time in this spin.
            const int speed = 13;
            Valec1.Rotate(speed);
            Valec2.Rotate(speed);
            Valec3.Rotate(speed);
            Valec4.Rotate(speed);
            Valec5.Rotate(speed);

            // Stop times accumulate. Reel 1 stops at 0.8 s and each next reel 0.2 s later, plus
            // RESPIN_TIME when the prototype lists that reel (counted from 1) in ReelsToRespin.
            // With no entries the stops fall at 0.8, 1.0, 1.2, 1.4 and 1.6 s. With reel 3 listed
            // they become 0.8, 1.0, 3.2, 3.4 and 3.6 s, because the delay carries over to the
            // later reels.
            var delay = 0f;

			SpinSequence = DOTween.Sequence();
            SpinSequence.SetId(TweensId);
            delay += 0.8f;
            SpinSequence.InsertCallback(delay, delegate { Valec1.Stop(); });

            delay += 0.2f;
            // Reel 1 is never checked: ReelsToRespin numbers only the reels from 2 to 5, each
            // extended because of the reel before it.
            if ((LastPrototype as LuckyWinPrototypeVo).ReelsToRespin.Contains(2))
            {
                delay += RESPIN_TIME;
            }
            SpinSequence.InsertCallback(delay, delegate { Valec2.Stop(); });

            delay += 0.2f;
            if ((LastPrototype as LuckyWinPrototypeVo).ReelsToRespin.Contains(3))
            {
                delay += RESPIN_TIME;
            }
            SpinSequence.InsertCallback(delay, delegate { Valec3.Stop(); });

            delay += 0.2f;
            if ((LastPrototype as LuckyWinPrototypeVo).ReelsToRespin.Contains(4))
            {
                delay += RESPIN_TIME;
            }
            SpinSequence.InsertCallback(delay, delegate { Valec4.Stop(); });

            delay += 0.2f;
            if ((LastPrototype as LuckyWinPrototypeVo).ReelsToRespin.Contains(5))
            {
                delay += RESPIN_TIME;
            }
            SpinSequence.InsertCallback(delay, delegate { Valec5.Stop(); });
        }

        /// <summary>
        /// Shows or hides the frame. When a reel is given, it moves the frame horizontally over
        /// that reel, keeps the frame's own y and z, and restarts both point movers so their motion
        /// begins fresh at the new spot.
        /// </summary>
        private void ShowValecFrame(bool show, ValecScript valec = null)
        {
            ValecFrame.SetActive(show);

            if (valec != null)
            {
                ValecFrame.transform.position = new Vector3(valec.gameObject.transform.position.x, ValecFrame.transform.position.y, ValecFrame.transform.position.z);
                PointsMove1.Reset();
                PointsMove2.Reset();
            }
        }

        /// <summary>
        /// Handler for each reel's SignalRotationFinished, wired in InitValce. Every stop first
        /// hides the frame. For the stopped reel k (counted from 0), it checks prototype symbols 4k
        /// to 4k+3 for type 10 and plays that reel's landing sound. If the next reel is in
        /// ReelsToRespin, that reel gets the tension sound and the frame, and all reels speed up.
        /// Reel 5's stop finishes the spin.
        /// </summary>
        private void SpinValecSequenceComplete(ValecScript valec)
        {
            ShowValecFrame(false);
                if (valec == Valec1)
                {
                    if ((LastPrototype as LuckyWinPrototypeVo).SymbolTypes[0] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[1] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[2] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[3] == 10)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.BooksPadlaKnihaLine1, false, 0, float.MaxValue, float.MaxValue, new Vector3(),
                            null, SoundDuckingSetting.DoNotDuck, 0, 1f);
                    }

                    if ((LastPrototype as LuckyWinPrototypeVo).ReelsToRespin.Contains(2))
                    {
                        SoundManager.PlaySFX(Valec2.gameObject, SoundModel.Instance.LuckyLuckValecDotacanie, false, 0, float.MaxValue, float.MaxValue,
                            null, SoundDuckingSetting.DoNotDuck, 0, 1f);
                        IncreaseReelSpeed();
                        ShowValecFrame(true, Valec2);
                    }
                }
                if (valec == Valec2)
                {
                    if ((LastPrototype as LuckyWinPrototypeVo).SymbolTypes[4] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[5] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[6] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[7] == 10)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.BooksPadlaKnihaLine2, false, 0, float.MaxValue, float.MaxValue, new Vector3(),
                            null, SoundDuckingSetting.DoNotDuck, 0, 1f);
                    }

                    if ((LastPrototype as LuckyWinPrototypeVo).ReelsToRespin.Contains(3))
                    {
                        SoundManager.PlaySFX(Valec3.gameObject, SoundModel.Instance.LuckyLuckValecDotacanie, false, 0, float.MaxValue, float.MaxValue,
                            null, SoundDuckingSetting.DoNotDuck, 0, 1f);

                        IncreaseReelSpeed();
                        ShowValecFrame(true, Valec3);
                    }
                }
                if (valec == Valec3)
                {
                    if ((LastPrototype as LuckyWinPrototypeVo).SymbolTypes[8] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[9] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[10] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[11] == 10)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.BooksPadlaKnihaLine3, false, 0, float.MaxValue, float.MaxValue, new Vector3(),
                            null, SoundDuckingSetting.DoNotDuck, 0, 1f);
                    }

                    if ((LastPrototype as LuckyWinPrototypeVo).ReelsToRespin.Contains(4))
                    {
                        SoundManager.PlaySFX(Valec4.gameObject, SoundModel.Instance.LuckyLuckValecDotacanie, false, 0, float.MaxValue, float.MaxValue,
                            null, SoundDuckingSetting.DoNotDuck, 0, 1f);

                        IncreaseReelSpeed();
                        ShowValecFrame(true, Valec4);
                    }
                }
                if (valec == Valec4)
                {
                    if ((LastPrototype as LuckyWinPrototypeVo).SymbolTypes[12] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[13] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[14] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[15] == 10)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.BooksPadlaKnihaLine4, false, 0, float.MaxValue, float.MaxValue, new Vector3(),
                            null, SoundDuckingSetting.DoNotDuck, 0, 1f);
                    }

                    if ((LastPrototype as LuckyWinPrototypeVo).ReelsToRespin.Contains(5))
                    {
                        SoundManager.PlaySFX(Valec5.gameObject, SoundModel.Instance.LuckyLuckValecDotacanie, false, 0, float.MaxValue, float.MaxValue,
                            null, SoundDuckingSetting.DoNotDuck, 0, 1f);

                        IncreaseReelSpeed();
                        ShowValecFrame(true, Valec5);
                    }
                }
                if (valec == Valec5)
                {
                    if ((LastPrototype as LuckyWinPrototypeVo).SymbolTypes[16] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[17] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[18] == 10 || (LastPrototype as LuckyWinPrototypeVo).SymbolTypes[19] == 10)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.BooksPadlaKnihaLine5, false, 0, float.MaxValue, float.MaxValue, new Vector3(),
                            null, SoundDuckingSetting.DoNotDuck, 0, 1f);
                    }

                    // Only reel 5 ends the spin; Spin schedules reel 5's stop last, after every
                    // accumulated delay.
                    OnSpinComplete();
                }

        }

        /// <summary>
        /// Time scale returns to normal before scoring, so the win display does not inherit a
        /// sped-up spin. SpocitajVyhru sets _isCountingWin before _isSpinning is cleared here.
        /// </summary>
        private void OnSpinComplete()
        {
            RefreshTimeScale(false);

            SpocitajVyhru();

            _isSpinning = false;
            RefreshButtons();
        }

        /// <summary>
        /// Adds 4 to the _speed of every reel, not only the one being extended. Starting from the
        /// 13 passed in Spin, two extensions in one spin leave the reels at 21.
        /// </summary>
        private void IncreaseReelSpeed()
        {
            foreach (var valec in _valce)
            {
                valec._speed += 4;
            }
        }

        /// <summary>
        /// Generator-only fill. It picks one non-10 seed and one change chance (60 or 10 percent,
        /// even odds) for all reels, and gives each reel a six-symbol strip. It then builds a
        /// single four-symbol list and hands that same list object to all five reels as their final
        /// items.
        /// </summary>
        private void NaplnValceDebug()
        {
            var valecSymbols = new System.Collections.Generic.List<int>();

            _prewRandomType = GetRandomTypeNonScatter();
            // Random.value above 0.5 selects the 60 percent chance; otherwise 10 percent applies.
            int pravdepodobnostZmeny = UnityEngine.Random.value > 0.5f ? 60 : 10;

            #region naplnvalce
            for (int i = 0; i < 6; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
            }
            Valec1._rotateItemsTypes = valecSymbols;

            valecSymbols = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 6; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
            }
            Valec2._rotateItemsTypes = valecSymbols;

            valecSymbols = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 6; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
            }
            Valec3._rotateItemsTypes = valecSymbols;
               
            valecSymbols = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 6; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
            }
            Valec4._rotateItemsTypes = valecSymbols;

            valecSymbols = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 6; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
            }
            Valec5._rotateItemsTypes = valecSymbols;
            #endregion

            // The final items use the default 10 percent change chance. GetRandomSelectedType
            // swaps out a second type 10, so the shared list holds at most one.
            var valecLastItems = new System.Collections.Generic.List<int>();
            for (int i = 0; i < 4; i++)
            {
                valecLastItems.Add(GetRandomSelectedType(valecLastItems));
            }
            Valec1.SetLastItems(valecLastItems);
            Valec2.SetLastItems(valecLastItems);
            Valec3.SetLastItems(valecLastItems);
            Valec4.SetLastItems(valecLastItems);
            Valec5.SetLastItems(valecLastItems);
        }

        /// <summary>
        /// Initialises every reel with the item prefab path, _itemHeight and the same fixed
        /// arguments, then subscribes SpinValecSequenceComplete to each reel's finish signal. Every
        /// call subscribes again; Generuj calls this once per generated board.
        /// </summary>
        protected override void InitValce(bool isGeneratorMode = false)
        {
            Valec1.Init("ValecItems/LuckyValecItem", _itemHeight, 4, true, false);
            Valec2.Init("ValecItems/LuckyValecItem", _itemHeight, 4, true, false);
            Valec3.Init("ValecItems/LuckyValecItem", _itemHeight, 4, true, false);
            Valec4.Init("ValecItems/LuckyValecItem", _itemHeight, 4, true, false);
            Valec5.Init("ValecItems/LuckyValecItem", _itemHeight, 4, true, false);

            foreach (var valec in _valce)
            {
                valec.SignalRotationFinished.AddListener(SpinValecSequenceComplete);
            }
        }

        /// <summary>
        /// With probability 0.9 (Random.value above 0.1), resets the seed symbol to 9, so most
        /// strips start from that symbol. Otherwise the seed carries over from the last symbol of
        /// the previous strip.
        /// </summary>
        private void NaplnaPrewWild()
        {
            if (UnityEngine.Random.value > 0.1f)
            {
                _prewRandomType= 9;
            }
        }

        /// <summary>
        /// Fills the scrolling strips for a real spin. Each reel gets its own seed through
        /// NaplnaPrewWild, its own change chance, and 40 symbols. With a 60 percent chance, most
        /// picks roll a fresh symbol; with 10 percent, most repeat the previous one, giving long
        /// runs. Each reel then gets its own four random final items. OsefujVyhry overwrites these
        /// whenever it has a full prototype.
        /// </summary>
        protected override void NaplnValce()
        {
            var valecSymbols = new System.Collections.Generic.List<int>();
            var width = 40;

            NaplnaPrewWild();
            int pravdepodobnostZmeny = 10;
            if (UnityEngine.Random.value > 0.5f)
            {
                pravdepodobnostZmeny = 60;
            }
            else
            {
                pravdepodobnostZmeny = 10;
            }
            for (int i = 0; i < width; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
            }
            Valec1._rotateItemsTypes = valecSymbols;

            valecSymbols = new System.Collections.Generic.List<int>();
            NaplnaPrewWild();
            if (UnityEngine.Random.value > 0.5f)
            {
                pravdepodobnostZmeny = 60;
            }
            else
            {
                pravdepodobnostZmeny = 10;
            }
            for (int i = 0; i < width; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
            }
            Valec2._rotateItemsTypes = valecSymbols;

            valecSymbols = new System.Collections.Generic.List<int>();
            NaplnaPrewWild();
            if (UnityEngine.Random.value > 0.5f)
            {
                pravdepodobnostZmeny = 60;
            }
            else
            {
                pravdepodobnostZmeny = 10;
            }
            for (int i = 0; i < width; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
            }
            Valec3._rotateItemsTypes = valecSymbols;

            valecSymbols = new System.Collections.Generic.List<int>();
            NaplnaPrewWild();
            if (UnityEngine.Random.value > 0.5f)
            {
                pravdepodobnostZmeny = 60;
            }
            else
            {
                pravdepodobnostZmeny = 10;
            }
            for (int i = 0; i < width; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
            }
            Valec4._rotateItemsTypes = valecSymbols;

            valecSymbols = new System.Collections.Generic.List<int>();
            NaplnaPrewWild();
            if (UnityEngine.Random.value > 0.5f)
            {
                pravdepodobnostZmeny = 60;
            }
            else
            {
                pravdepodobnostZmeny = 10;
            }
            for (int i = 0; i < width; i++)
            {
                valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
            }
            Valec5._rotateItemsTypes = valecSymbols;
            // From here width counts final items: four per reel, one per visible row.
            width = 4;

            var valecLastItems = new System.Collections.Generic.List<int>();
            for (int i = 0; i < width; i++)
            {
                valecLastItems.Add(GetRandomSelectedType(valecLastItems, 10));
            }
            Valec1.SetLastItems(valecLastItems);

            valecLastItems = new System.Collections.Generic.List<int>();
            for (int i = 0; i < width; i++)
            {
                valecLastItems.Add(GetRandomSelectedType(valecLastItems, 10));
            }
            Valec2.SetLastItems(valecLastItems);

            valecLastItems = new System.Collections.Generic.List<int>();
            for (int i = 0; i < width; i++)
            {
                valecLastItems.Add(GetRandomSelectedType(valecLastItems, 10));
            }
            Valec3.SetLastItems(valecLastItems);

            valecLastItems = new System.Collections.Generic.List<int>();
            for (int i = 0; i < width; i++)
            {
                valecLastItems.Add(GetRandomSelectedType(valecLastItems, 10));
            }
            Valec4.SetLastItems(valecLastItems);

            valecLastItems = new System.Collections.Generic.List<int>();
            for (int i = 0; i < width; i++)
            {
                valecLastItems.Add(GetRandomSelectedType(valecLastItems, 10));
            }
            Valec5.SetLastItems(valecLastItems);
        }

        /// <summary>
        /// Decides the spin result. The strips are refilled first. During the feature the prototype
        /// comes from GetFeatureGameWinPrototype; otherwise it comes from BrainScript by bet. Two
        /// LevelEngineBoss test switches can replace it: one forces the feature prototype for the
        /// current level prefab, the other a prototype with a chosen multiplier. When both are set,
        /// the multiplier switch wins because it runs last.
        /// </summary>
        private void OsefujVyhry()
        {
            NaplnValce();

            LuckyWinPrototypeVo winPrototypeVo;
            if (_featureSpins > 0)
            {
                winPrototypeVo = GetFeatureGameWinPrototype();
            }
            else
            {
                winPrototypeVo = BrainScript.Instance.GetWinPrototypeVoByBet(_bet, LEVEL_NAME_LUCKY_LAND) as LuckyWinPrototypeVo;

                if (LevelEngineBoss.Instance._testZadelFeatureGame)
                {
                    winPrototypeVo =
                        BrainScript.Instance.GetFeatureGamePrototypeByLevelId(
                            LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId) as LuckyWinPrototypeVo;
                }

                if (LevelEngineBoss.Instance._testZadelNasobok)
                {
                    var nasobok = LevelEngineBoss.Instance._testNasobok;

                    // A multiplier missing from WantedMultiplierLucky falls back to the list's
                    // first entry. The error log names the level prefab and lists the allowed
                    // values joined with semicolons.
                    if (WinPrototypes.Instance.WantedMultiplierLucky.IndexOf(nasobok) == -1)
                    {
                        nasobok = WinPrototypes.Instance.WantedMultiplierLucky[0];
                        var names = string.Join(";",
                            WinPrototypes.Instance.WantedMultiplierLucky.Select(x => x.ToString()).ToArray());
                        Debug.LogError(
                            LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId +
                            " nema taky nasoobok definovany! su definovane tieto:" + names);
                    }

                    winPrototypeVo =
                        WinPrototypes.Instance.GetRandomByWinMultiplier(nasobok, LEVEL_NAME_LUCKY_LAND) as
                            LuckyWinPrototypeVo;
                }
            }

            // A usable prototype needs at least 20 symbols laid out reel by reel, four per reel:
            // reel 1 takes indices 0 to 3 and reel 5 takes 16 to 19. With null or fewer symbols,
            // the random final items from NaplnValce stay on the reels and LastPrototype keeps the
            // previous spin's prototype, which Spin then reads for ReelsToRespin.
            if (winPrototypeVo != null && winPrototypeVo.SymbolTypes.Count >= 20)
            {
                Valec1.SetLastItems(winPrototypeVo.SymbolTypes.GetRange(0, 4).ToList());
                Valec2.SetLastItems(winPrototypeVo.SymbolTypes.GetRange(4, 4).ToList());
                Valec3.SetLastItems(winPrototypeVo.SymbolTypes.GetRange(8, 4).ToList());
                Valec4.SetLastItems(winPrototypeVo.SymbolTypes.GetRange(12, 4).ToList());
                Valec5.SetLastItems(winPrototypeVo.SymbolTypes.GetRange(16, 4).ToList());
                LastPrototype = winPrototypeVo;
            }
        }

        /// <summary>
        /// Builds a free-spin board instead of looking one up. It starts with 20 random non-10
        /// symbols, then places a number of type-10 symbols on cells that do not already hold a
        /// pinned type 10. Pinned cells are read from each reel's _staticItems in reel order. Their
        /// positions line up with SymbolTypes only when every reel holds four static items.
        /// </summary>
        private LuckyWinPrototypeVo GetFeatureGameWinPrototype()
        {
            var winPrototype = new LuckyWinPrototypeVo
            {
                IsWin = true,
                IsFeature = true
            };

            for (int i = 0; i < 20; i++)
            {
                winPrototype.SymbolTypes.Add(GetRandomTypeNonScatter());
            }

            var workTypes = new System.Collections.Generic.List<int>();
            for (int i = 0; i < _valce.Count; i++)
            {
                for (int j = 0; j < _valce[i]._staticItems.Count; j++)
                {
                    if (_valce[i]._staticItems[j]._type == 10)
                    {
                        workTypes.Add(10);
                    }
                    else
                    {
                        workTypes.Add(0);
                    }
                }
            }

            // Decides how many new type-10 symbols to place; scatters is _maxScatters minus those
            // already pinned. With more than 2 spins left, the count is 0 to 2 at random while 8
            // or more remain, otherwise scatters / (_featureSpins - 2) in integer division, capped
            // by scatters. With exactly 3 left, it is the whole remainder. Example: a cap of 16
            // with 10 pinned and 5 spins left gives 6 / 3 = 2. A remainder of zero or less places
            // nothing.
            var width = 0;
            var scatters = _maxScatters - workTypes.Count(x => x == 10);
            if (_featureSpins > 2)
            {
                if (_featureSpins >= 8)
                {
                    width = UnityEngine.Random.Range(0, 3);
                }
                else
                {
                    width = scatters / (_featureSpins - 2);
                }

                if (width > scatters)
                {
                    width = scatters;
                }

                if (_featureSpins == 3)
                {
                    width = scatters;
                }
            }
            else
            {
                // With 2 or fewer spins left the cap is not consulted: values 51 to 99 give 0, and
                // 0 to 50 give 1, so one extra lands 51 times in 100.
                if (UnityEngine.Random.Range(0, 100) > 50)
                {
                    width = 0;
                }
                else
                {
                    width = 1;
                }
            }

            // Each placement starts at a random cell and walks forward, wrapping to 0, until it
            // reaches a cell that is not yet type 10. It then marks that cell in both lists so
            // later placements skip it.
            for (int i = 0; i < width; i++)
            {
                var index = UnityEngine.Random.Range(0, workTypes.Count);
                while (workTypes[index] == 10)
                {
                    index++;
                    if (index >= workTypes.Count)
                    {
                        index = 0;
                    }
                }

                winPrototype.SymbolTypes[index] = 10;
                workTypes[index] = 10;
            }

            return winPrototype;
        }

        /// <summary>
        /// Returns the previous pick unless a roll from 0 to 99 below pravdepodobnostZmeny asks for
        /// a fresh symbol from 1 to 10. A type 10 is kept only if valecSymbols has none yet;
        /// otherwise it becomes a random 1 to 8, so each list gets at most one type 10. The result
        /// becomes the next seed. Example: with the default 10 and seed 9, the result stays 9 in at
        /// least nine calls out of ten.
        /// </summary>
        private int GetRandomSelectedType(System.Collections.Generic.List<int> valecSymbols, int pravdepodobnostZmeny = 10)
        {
            int newType = _prewRandomType;
            if (UnityEngine.Random.Range(0, 100) < pravdepodobnostZmeny)
            {
                newType = GetRandomType();
            }

            bool again = true;

            // The loop re-checks after a swap. A swap yields 1 to 8, so the next pass takes the
            // else branch and the loop ends.
            while (again)
            {
                if (newType == 10)
                {
                    again = false;
                    foreach (var symbol in valecSymbols)
                    {
                        if (symbol == 10)
                        {
                            again = true;
                            newType = GetRandomLowType();
                        }
                    }
                }
                else
                {
                    again = false;
                }
            }

            _prewRandomType = newType;
            return newType;
        }

        /// <summary>
        /// The int form of Range excludes its upper bound, giving 1 to 10.
        /// </summary>
        private int GetRandomType()
        {
            return UnityEngine.Random.Range(1, 11);
        }

        /// <summary>
        /// Gives 1 to 9, so never type 10.
        /// </summary>
        private int GetRandomTypeNonScatter()
        {
            return UnityEngine.Random.Range(1, 10);
        }

        /// <summary>
        /// Gives 1 to 8. GetRandomSelectedType uses it to replace a second type 10.
        /// </summary>
        private int GetRandomLowType()
        {
            return UnityEngine.Random.Range(1, 9);
        }

        #endregion

        /// <summary>
        /// Win lines of the current spin. SpocitajVyhru replaces it with a new list each spin, and
        /// the highlighting, animation, pinning totals and the generator all read it.
        /// </summary>
        public System.Collections.Generic.List<LuckyWinLineVo> _vyherneKombinacie = new System.Collections.Generic.List<LuckyWinLineVo>();

        /// <summary>
        /// Scores the stopped reels. A paid spin evaluates paylines, then the type-10 count, then
        /// applies the wild rewrite and sets every multiplier. Totals skip SPACIAL_SCATTER lines,
        /// so a trigger alone does not make _isWin true. A free spin skips all of this and goes
        /// straight to ZobrazVyherneKombinacie, which pins type-10 symbols.
        /// </summary>
        private void SpocitajVyhru()
        {
            _isCountingWin = true;

            _vyherneKombinacie = new System.Collections.Generic.List<LuckyWinLineVo>();

            if (!_isFeautureSpin)
            {
                Spocitaj5Lines();
                SpocitajScatter();

                FixAndRecountMultipliers();

                _totalWin = 0;
                _totalWinMultiplier = 0;

                foreach (LuckyWinLineVo vyherneKombinacie in _vyherneKombinacie)
                {
                    if (vyherneKombinacie._symbolType != LuckyValecItemScript.SPACIAL_SCATTER)
                    {
                        // Converting a float to decimal keeps at most 7 significant digits, so
                        // 0.2f becomes exactly 0.2 before the double multiply; the cast to long
                        // then truncates. Example: bet 50 with multiplier 0.3 adds 15.
                        _totalWin += (long)(_bet * (double)(decimal)vyherneKombinacie._betWinMultiplier);
                        _totalWinMultiplier += vyherneKombinacie._betWinMultiplier;
                    }
                }

                _isWin = _totalWin > 0;

                // Once RefreshWinType has set _winType, only WIN_TYPE_BASIC gets the line-by-line
                // display and the gamble button here.
                RefreshWinType();

                if (_winType == WIN_TYPE_BASIC)
                {
                    ZobrazVyherneKombinacie();
                    PrepareRiskButton();
                }
                else
                {
                    SoundManager.PlaySFX(SoundModel.Instance.MegaWinStart, false, 0, 0.5f, float.MaxValue, new Vector3(), null,
                        SoundDuckingSetting.DoNotDuck, 0, 1);

                    // Big and mega wins play the shake and the item flares at once and open their
                    // popup 2.1 s later, stopping auto-spin with its current flag as the argument.
                    // Any other non-basic type stops auto-spin with false and puts the spin button
                    // in state 1 without showing the lines.
                    var delay = 0f;
                    var sequence = DOTween.Sequence();
                    sequence.SetId(TweensId);

                    sequence.InsertCallback(delay, () => AnimationHelper.PlayAnimation(gameObject, ShakeAnimationId));
                    sequence.InsertCallback(delay, ShowBigWinAnimationsOnItems);
                    delay += 2.1f;

                    if (_winType == WIN_TYPE_BIG_WIN)
                    {
                        StopAutoSpin(_isAutoSpin);
                        sequence.InsertCallback(delay, () => ScreenHolder.Instance.ShowScreen("BigWinPopup"));
                    }
                    else if (_winType == WIN_TYPE_MEGA_WIN)
                    {
                        StopAutoSpin(_isAutoSpin);
                        sequence.InsertCallback(delay, () => ScreenHolder.Instance.ShowScreen("MegaWinPopup"));
                    }
                    else
                    {
                        StopAutoSpin(false);

                        ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(1);

                    }
                }
            }
            else
            {
                ZobrazVyherneKombinacie();
            }
        }

        /// <summary>
        /// Flares every item of every win line. An item that lies on several lines is animated once
        /// for each of them.
        /// </summary>
        private void ShowBigWinAnimationsOnItems()
        {
            foreach (LuckyWinLineVo vyherneKombinacie in _vyherneKombinacie)
            {
                foreach (var item in vyherneKombinacie._items)
                {
                    item.AnimateBigFlare();
                    item.AnimateCorner();
                }
            }
        }

        /// <summary>
        /// Running total shown after pinning in a free spin. It collects every static
        /// SPACIAL_SCATTER item on all reels and prices the count with the scatter table, so
        /// _currentWin is replaced rather than increased. Example: 7 pinned at bet 100 shows 6 ×
        /// 100 = 600. The line joins _vyherneKombinacie only with three or more items, but the
        /// amount is shown either way, and is 0 below three.
        /// </summary>
        private void RefreshFeatureWin()
        {
            var newLine = new LuckyWinLineVo()
            {
                _lineNumber = -1,
                _symbolType = 10,
                _wildCountFromStart = 0
            };

            foreach (var valec in _valce)
            {
                for (int i = 0; i < valec._staticItems.Count(); i++)
                {
                    if (valec._staticItems[i]._type == LuckyValecItemScript.SPACIAL_SCATTER)
                    {
                        newLine._items.Add(valec._staticItems[i].Item.GetComponent<LuckyValecItemScript>());
                    }
                }
            }

            if (newLine._items.Count >= 3)
            {
                _vyherneKombinacie.Add(newLine);
            }

            CountScatterMultiplierInWinline(newLine);

            _currentWin = (long)(_bet * (double)(decimal)newLine._betWinMultiplier);

            ListaBot.RefreshWin(true, 0.4f);
        }

        /// <summary>
        /// Final feature payout after the last free spin's pins. It collects pinned items as
        /// RefreshFeatureWin does, but prices them with CountBetMultiplierInWinline. That table
        /// pays 5 to 50 for 6 to 20 items, pays nothing for 3 to 5, and sets _featureSpins to 10,
        /// 15 or 20 for those counts. A positive amount marks a win, sets the spin button to state
        /// 3 unless auto-spinning, and shows the gamble button.
        /// </summary>
        private void SpocitajFeatureWin()
        {
            var newLine = new LuckyWinLineVo()
            {
                _lineNumber = -1,
                _symbolType = 10,
                _wildCountFromStart = 0
            };

            foreach (var valec in _valce)
            {
                for (int i = 0; i < valec._staticItems.Count(); i++)
                {
                    if (valec._staticItems[i]._type == LuckyValecItemScript.SPACIAL_SCATTER)
                    {
                        newLine._items.Add(valec._staticItems[i].Item.GetComponent<LuckyValecItemScript>());
                    }
                }
            }

            if (newLine._items.Count >= 3)
            {
                _vyherneKombinacie.Add(newLine);
            }

            CountBetMultiplierInWinline(newLine);

            _totalWin = 0;
            _totalWinMultiplier = 0;
            _totalWin = (long)(_bet * (double)(decimal)newLine._betWinMultiplier);
            _totalWinMultiplier = newLine._betWinMultiplier;

            if (_totalWin > 0)
            {
                _isWin = true;

                if (!_isAutoSpin)
                {
                    ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(3);
                }

                ListaBot.RiskButton.gameObject.SetActive(true);
            }

            // _isCountingWin is normally still set from SpocitajVyhru at this point, so the shown
            // win jumps to the final amount.
            if (_isCountingWin)
            {
                _currentWin = (long)(_bet * (double)(decimal)newLine._betWinMultiplier);

                ListaBot.RefreshWin(true, 0.4f);
            }

            // Completion is called directly instead of through the sequence. Its final-window
            // branch runs only if _featureSpins is still zero or less after the pricing above.
            ZobrazVyherneKombinacieComplete();


        }

        /// <summary>
        /// Counts type-10 symbols anywhere in visible rows 1 to 4. It walks row 4 down to row 1
        /// and, within a row, reel 1 to reel 5; this is also the order of the index each item gets
        /// when the line animates. Three or more form one line with _lineNumber -1 and set
        /// _padliScatters.
        /// </summary>
        private void SpocitajScatter()
        {
            var newLine = new LuckyWinLineVo();
            newLine._lineNumber = -1;
            newLine._symbolType = 10;
            newLine._wildCountFromStart = 0;

            for (int i = 4; i >= 1; i--)
            {
                if (Valec1._valecItems[i]._type == 10)
                {
                    newLine._items.Add(Valec1._valecItems[i].Item.GetComponent<LuckyValecItemScript>());
                }
                if (Valec2._valecItems[i]._type == 10)
                {
                    newLine._items.Add(Valec2._valecItems[i].Item.GetComponent<LuckyValecItemScript>());
                }
                if (Valec3._valecItems[i]._type == 10)
                {
                    newLine._items.Add(Valec3._valecItems[i].Item.GetComponent<LuckyValecItemScript>());
                }
                if (Valec4._valecItems[i]._type == 10)
                {
                    newLine._items.Add(Valec4._valecItems[i].Item.GetComponent<LuckyValecItemScript>());
                }
                if (Valec5._valecItems[i]._type == 10)
                {
                    newLine._items.Add(Valec5._valecItems[i].Item.GetComponent<LuckyValecItemScript>());
                }
            }

            if (newLine._items.Count >= 3)
            {
                _vyherneKombinacie.Add(newLine);
                _padliScatters = true;

            }
        }

        /// <summary>
        /// Left-anchored payline check. The line's symbol is the first non-wild from reel 1, and
        /// the leading wilds are counted in wildCountFromStart. An all-wild line is a wild line of
        /// 5. The longest run from reel 1 of that symbol or wild is kept: 5, 4 or 3 items, or 2
        /// only for SPACIAL_PAD. Example: wild, wild, A, A, B gives symbol A, two leading wilds and
        /// a 4-item line.
        /// </summary>
        private void Spocitaj5Lines()
        {
            for (int i = 0; i < linesList.Count; i++)
            {
                // The +1 skips item 0: the visible rows are items 1 to 4, matching the 0 to 3
                // indices in the paths.
                var valec1Item = Valec1._valecItems[linesList[i].Path[0] + 1].Item.GetComponent<LuckyValecItemScript>();
                var valec2Item = Valec2._valecItems[linesList[i].Path[1] + 1].Item.GetComponent<LuckyValecItemScript>();
                var valec3Item = Valec3._valecItems[linesList[i].Path[2] + 1].Item.GetComponent<LuckyValecItemScript>();
                var valec4Item = Valec4._valecItems[linesList[i].Path[3] + 1].Item.GetComponent<LuckyValecItemScript>();
                var valec5Item = Valec5._valecItems[linesList[i].Path[4] + 1].Item.GetComponent<LuckyValecItemScript>();

                var type = 0;
                var wildCountFromStart = 0;

                //zistenie typu 
                #region zistenie typu
                if (valec1Item._type != LuckyValecItemScript.SPACIAL_WILD)
                {
                    type = valec1Item._type;
                    wildCountFromStart = 0;
                }
                else if (valec2Item._type != LuckyValecItemScript.SPACIAL_WILD)
                {
                    type = valec2Item._type;
                    wildCountFromStart = 1;
                }
                else if (valec3Item._type != LuckyValecItemScript.SPACIAL_WILD)
                {
                    type = valec3Item._type;
                    wildCountFromStart = 2;
                }
                else if (valec4Item._type != LuckyValecItemScript.SPACIAL_WILD)
                {
                    type = valec4Item._type;
                    wildCountFromStart = 3;
                }
                else if (valec5Item._type != LuckyValecItemScript.SPACIAL_WILD)
                {
                    type = valec5Item._type;
                    wildCountFromStart = 4;
                }
                else
                {
                    type = LuckyValecItemScript.SPACIAL_WILD;
                    wildCountFromStart = 5;
                }
                #endregion

                // Lines whose first non-wild symbol is type 10 are never paid here;
                // SpocitajScatter counts type 10 across the whole board instead.
                if (type == 10)
                {
                    continue;
                }

                var newLine = new LuckyWinLineVo();
                newLine._wildCountFromStart = wildCountFromStart;
                newLine._symbolType = type;

                if ((valec1Item._type == type || valec1Item._type == LuckyValecItemScript.SPACIAL_WILD) &&
                    (valec2Item._type == type || valec2Item._type == LuckyValecItemScript.SPACIAL_WILD) &&
                    (valec3Item._type == type || valec3Item._type == LuckyValecItemScript.SPACIAL_WILD) &&
                    (valec4Item._type == type || valec4Item._type == LuckyValecItemScript.SPACIAL_WILD) &&
                    (valec5Item._type == type || valec5Item._type == LuckyValecItemScript.SPACIAL_WILD))
                {
                    newLine._lineNumber = i;
                    newLine._items.Add(valec1Item);
                    newLine._items.Add(valec2Item);
                    newLine._items.Add(valec3Item);
                    newLine._items.Add(valec4Item);
                    newLine._items.Add(valec5Item);

                    _vyherneKombinacie.Add(newLine);
                }
                else if ((valec1Item._type == type || valec1Item._type == LuckyValecItemScript.SPACIAL_WILD) &&
                       (valec2Item._type == type || valec2Item._type == LuckyValecItemScript.SPACIAL_WILD) &&
                       (valec3Item._type == type || valec3Item._type == LuckyValecItemScript.SPACIAL_WILD) &&
                       (valec4Item._type == type || valec4Item._type == LuckyValecItemScript.SPACIAL_WILD))
                {
                    newLine._lineNumber = i;
                    newLine._items.Add(valec1Item);
                    newLine._items.Add(valec2Item);
                    newLine._items.Add(valec3Item);
                    newLine._items.Add(valec4Item);

                    _vyherneKombinacie.Add(newLine);
                }
                else if ((valec1Item._type == type || valec1Item._type == LuckyValecItemScript.SPACIAL_WILD) &&
                    (valec2Item._type == type || valec2Item._type == LuckyValecItemScript.SPACIAL_WILD) &&
                    (valec3Item._type == type || valec3Item._type == LuckyValecItemScript.SPACIAL_WILD))
                {
                    newLine._lineNumber = i;
                    newLine._items.Add(valec1Item);
                    newLine._items.Add(valec2Item);
                    newLine._items.Add(valec3Item);

                    _vyherneKombinacie.Add(newLine);

                }
                else if ((valec1Item._type == type || valec1Item._type == LuckyValecItemScript.SPACIAL_WILD) &&
                    (valec2Item._type == type || valec2Item._type == LuckyValecItemScript.SPACIAL_WILD))
                {
                    if (type == LuckyValecItemScript.SPACIAL_PAD)
                    {
                        newLine._lineNumber = i;
                        newLine._items.Add(valec1Item);
                        newLine._items.Add(valec2Item);

                        _vyherneKombinacie.Add(newLine);
                    }
                }
            }
        }

        /// <summary>
        /// The wild rewrite must run before pricing, because it changes both the symbol and the
        /// item count that the pay tables use.
        /// </summary>
        private void FixAndRecountMultipliers()
        {
            foreach (var line in _vyherneKombinacie)
            {
                FixWildsFromStart(line);
                CountBetMultiplierInWinline(line);
            }
        }

        /// <summary>
        /// A line whose items are all wild except the last (leading wilds = count - 1), and whose
        /// symbol is one of the seven listed, becomes a wild line one item shorter. For each listed
        /// symbol, the wild payout for n - 1 items is at least that symbol's payout for n: wild,
        /// wild, CAT pays 0.2 either way, while four wilds then FEET rise from 0.4 to 1.0.
        /// SPACIAL_PAD lines are left alone.
        /// </summary>
        private void FixWildsFromStart(LuckyWinLineVo winline)
        {
            var wild = LuckyValecItemScript.SPACIAL_WILD;
            if (winline._items.Count == 3)
            {
                if (winline._wildCountFromStart == 2)
                {
                    if (winline._symbolType == LuckyValecItemScript.SPACIAL_FEET ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_EYE ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_PEP ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_SCARAB ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_SCEATER ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_CROCODILE ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_CAT)
                    {
                        winline._symbolType = wild;
                        winline._items.RemoveAt(winline._items.Count - 1);
                    }
                }

            }
            else if (winline._items.Count == 4)
            {
                if (winline._wildCountFromStart == 3)
                {
                    if (winline._symbolType == LuckyValecItemScript.SPACIAL_FEET ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_EYE ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_PEP ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_SCARAB ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_SCEATER ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_CROCODILE ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_CAT)
                    {
                        winline._symbolType = wild;
                        winline._items.RemoveAt(winline._items.Count - 1);
                    }
                }

            }
            else if (winline._items.Count == 5)
            {
                if (winline._wildCountFromStart == 4)
                {
                    if (winline._symbolType == LuckyValecItemScript.SPACIAL_FEET ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_EYE ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_PEP ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_SCARAB ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_SCEATER ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_CROCODILE ||
                        winline._symbolType == LuckyValecItemScript.SPACIAL_CAT)
                    {
                        winline._symbolType = wild;
                        winline._items.RemoveAt(winline._items.Count - 1);
                    }
                }

            }
        }

        /// <summary>
        /// Pay table in multiples of the bet, chosen by symbol and item count; any other pair gives
        /// 0. Two symbol groups pay 0.1/0.2/0.4 and 0.2/0.4/0.8 for 3/4/5 items. SPACIAL_PAD pays
        /// 0.1 to 1.5 for 2 to 5 items, and wild pays 0.2 to 2 for 2 to 5. The result always
        /// overwrites _betWinMultiplier.
        /// </summary>
        private void CountBetMultiplierInWinline(LuckyWinLineVo winline)
        {
            var multiplier = 0f;

            switch (winline._symbolType)
            {
                case LuckyValecItemScript.SPACIAL_FEET:
                case LuckyValecItemScript.SPACIAL_EYE:
                case LuckyValecItemScript.SPACIAL_PEP:
                case LuckyValecItemScript.SPACIAL_SCARAB:
                    if (winline._items.Count == 3)
                    {
                        multiplier = 0.1f;
                    }
                    else if (winline._items.Count == 4)
                    {
                        multiplier = 0.2f;
                    }
                    else if (winline._items.Count == 5)
                    {
                        multiplier = 0.4f;
                    }
                    break;

                case LuckyValecItemScript.SPACIAL_SCEATER:
                case LuckyValecItemScript.SPACIAL_CROCODILE:
                case LuckyValecItemScript.SPACIAL_CAT:
                    if (winline._items.Count == 3)
                    {
                        multiplier = 0.2f;
                    }
                    else if (winline._items.Count == 4)
                    {
                        multiplier = 0.4f;
                    }
                    else if (winline._items.Count == 5)
                    {
                        multiplier = 0.8f;
                    }
                    break;

                case LuckyValecItemScript.SPACIAL_PAD:
                    if (winline._items.Count == 2)
                    {
                        multiplier = 0.1f;
                    }
                    else if (winline._items.Count == 3)
                    {
                        multiplier = 0.3f;
                    }
                    else if (winline._items.Count == 4)
                    {
                        multiplier = 0.6f;
                    }
                    else if (winline._items.Count == 5)
                    {
                        multiplier = 1.5f;
                    }
                    break;

                case LuckyValecItemScript.SPACIAL_WILD:
                    if (winline._items.Count == 2)
                    {
                        multiplier = 0.2f;
                    }
                    else if (winline._items.Count == 3)
                    {
                        multiplier = 0.5f;
                    }
                    else if (winline._items.Count == 4)
                    {
                        multiplier = 1f;
                    }
                    else if (winline._items.Count == 5)
                    {
                        multiplier = 2f;
                    }
                    break;

                // This case writes _featureSpins as a side effect for 3, 4 or 5 items and leaves
                // the multiplier at 0. From 6 items on it pays 5, rising to 50 at 20, and leaves
                // the spin count alone.
                case LuckyValecItemScript.SPACIAL_SCATTER:
                    if (winline._items.Count == 3)
                    {
                        _featureSpins = 10;
                    }
                    else if (winline._items.Count == 4)
                    {
                        _featureSpins = 15;
                    }
                    else if (winline._items.Count == 5)
                    {
                        _featureSpins = 20;
                    }
                    else if (winline._items.Count == 6)
                    {
                        multiplier = 5;
                    }
                    else if (winline._items.Count == 7)
                    {
                        multiplier = 6;
                    }
                    else if (winline._items.Count == 8)
                    {
                        multiplier = 7;
                    }
                    else if (winline._items.Count == 9)
                    {
                        multiplier = 8;
                    }
                    else if (winline._items.Count == 10)
                    {
                        multiplier = 9;
                    }
                    else if (winline._items.Count == 11)
                    {
                        multiplier = 10;
                    }
                    else if (winline._items.Count == 12)
                    {
                        multiplier = 12;
                    }
                    else if (winline._items.Count == 13)
                    {
                        multiplier = 14;
                    }
                    else if (winline._items.Count == 14)
                    {
                        multiplier = 16;
                    }
                    else if (winline._items.Count == 15)
                    {
                        multiplier = 18;
                    }
                    else if (winline._items.Count == 16)
                    {
                        multiplier = 20;
                    }
                    else if (winline._items.Count == 17)
                    {
                        multiplier = 25;
                    }
                    else if (winline._items.Count == 18)
                    {
                        multiplier = 30;
                    }
                    else if (winline._items.Count == 19)
                    {
                        multiplier = 40;
                    }
                    else if (winline._items.Count == 20)
                    {
                        multiplier = 50;
                    }
                    break;
            }

            winline._betWinMultiplier = multiplier;
        }

        /// <summary>
        /// Count-only table used for the running feature display. SPACIAL_SCATTER pays 2, 3 and 4
        /// for 3 to 5 items and matches the bet table from 6 on; other symbols and counts give 0.
        /// Unlike CountBetMultiplierInWinline, it never touches _featureSpins.
        /// </summary>
        private void CountScatterMultiplierInWinline(LuckyWinLineVo winline)
        {
            var multiplier = 0f;

            switch (winline._symbolType)
            {
                case LuckyValecItemScript.SPACIAL_SCATTER:
                    if (winline._items.Count == 3)
                    {
                        multiplier = 2;
                    }
                    else if (winline._items.Count == 4)
                    {
                        multiplier = 3;
                    }
                    else if (winline._items.Count == 5)
                    {
                        multiplier = 4;
                    }
                    else if (winline._items.Count == 6)
                    {
                        multiplier = 5;
                    }
                    else if (winline._items.Count == 7)
                    {
                        multiplier = 6;
                    }
                    else if (winline._items.Count == 8)
                    {
                        multiplier = 7;
                    }
                    else if (winline._items.Count == 9)
                    {
                        multiplier = 8;
                    }
                    else if (winline._items.Count == 10)
                    {
                        multiplier = 9;
                    }
                    else if (winline._items.Count == 11)
                    {
                        multiplier = 10;
                    }
                    else if (winline._items.Count == 12)
                    {
                        multiplier = 12;
                    }
                    else if (winline._items.Count == 13)
                    {
                        multiplier = 14;
                    }
                    else if (winline._items.Count == 14)
                    {
                        multiplier = 16;
                    }
                    else if (winline._items.Count == 15)
                    {
                        multiplier = 18;
                    }
                    else if (winline._items.Count == 16)
                    {
                        multiplier = 20;
                    }
                    else if (winline._items.Count == 17)
                    {
                        multiplier = 25;
                    }
                    else if (winline._items.Count == 18)
                    {
                        multiplier = 30;
                    }
                    else if (winline._items.Count == 19)
                    {
                        multiplier = 40;
                    }
                    else if (winline._items.Count == 20)
                    {
                        multiplier = 50;
                    }
                    break;
            }

            winline._betWinMultiplier = multiplier;
        }

        /// <summary>
        /// Schedules the win display on one sequence stored in _winAnimationSequence, which
        /// SpinButtonClick inspects. On a free spin, after 0.4 s the pins run, then either the
        /// final payout (last spin) or plain completion. On a paid spin, one line plays every 0.5 s
        /// from 0.2 s, then an end sound and pause chosen by line count, then completion 0.1 s
        /// later. Example: 4 lines play at 0.2, 0.7, 1.2 and 1.7 s, the short end sound at 2.2 s,
        /// and completion at 3.3 s.
        /// </summary>
        protected override void ZobrazVyherneKombinacie()
        {
            HighlightWinItems();

            _winAnimationSequence = DOTween.Sequence();
            _winAnimationSequence.SetId(TweensId);

            var delay = 0.2f;

            if (_isFeautureSpin)
            {
                delay += 0.2f;
                // PinScatters runs its own sequence started at the same moment and returns the
                // span it used. Adding that span keeps this sequence's next callback after the
                // last pin and the feature-win refresh.
                delay += PinScatters(delay);



                // Spin has already decremented the counter, so zero or less here means this was
                // the last free spin.
                if (_isFeautureSpin && _featureSpins <= 0)
                {
                    _winAnimationSequence.InsertCallback(delay, SpocitajFeatureWin);

                }
                else
                {
                    _winAnimationSequence.InsertCallback(delay, () => ZobrazVyherneKombinacieComplete());
                }
            }
            else
            {
                for (var i = 0; i < _vyherneKombinacie.Count; i++)
                {
                    var lineNumber = i;

                    _winAnimationSequence.InsertCallback(delay, () => AnimateWinLine(lineNumber));
                    delay += 0.5f;
                }

                // The end sound and the extra pause grow with the line count: 16 or more lines add
                // 3 s, 8 or more add 2 s, 3 or more add 1 s, and fewer lines add nothing.
                if (_vyherneKombinacie.Count >= 16)
                {
                    _winAnimationSequence.InsertCallback(delay, () => SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinEnd3, false, 0, float.MaxValue, float.MaxValue, new Vector3()));
                    delay += 3;
                }
                else if (_vyherneKombinacie.Count >= 8)
                {
                    _winAnimationSequence.InsertCallback(delay, () => SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinEnd2, false, 0, float.MaxValue, float.MaxValue, new Vector3()));
                    delay += 2;
                }
                else if (_vyherneKombinacie.Count >= 3)
                {
                    _winAnimationSequence.InsertCallback(delay, () => SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinEnd1, false, 0, float.MaxValue, float.MaxValue, new Vector3()));
                    delay += 1;
                }

                delay += 0.1f;
                _winAnimationSequence.InsertCallback(delay, () => ZobrazVyherneKombinacieComplete());
            }
        }

        /// <summary>
        /// When there is any win line, dims every item on every reel and then undims the items that
        /// belong to a line. With no lines it leaves the reels untouched.
        /// ZobrazVyherneKombinacieFinalClear undoes the dimming.
        /// </summary>
        private void HighlightWinItems()
        {
            if (_vyherneKombinacie.Count <= 0)
            {
                return;
            }

            foreach (ValecScript valec in _valce)
            {
                foreach (IValecItemScript valecItem in valec._valecItems)
                {
                    valecItem.Item.GetComponent<LuckyValecItemScript>().SetIsDisabled(true);
                }
            }

            for (var i = 0; i < _vyherneKombinacie.Count; i++)
            {
                foreach (LuckyValecItemScript valecItem in _vyherneKombinacie[i]._items)
                {
                    valecItem.SetIsDisabled(false);
                }
            }
        }

        /// <summary>
        /// Shows one entry of _vyherneKombinacie; lineNumber is the list index, not the payline
        /// number. Each item animates with its position and the line length, and lines without a
        /// payline (_lineNumber below 0) use yellow. For lines other than SPACIAL_SCATTER, a path
        /// is drawn from half a column left of reel 1, through one point per reel, to half a column
        /// right of reel 5.
        /// </summary>
        private void AnimateWinLine(int lineNumber)
        {
            ClearWinlines();

            var winLine = _vyherneKombinacie[lineNumber];

            for (int i = 0; i < winLine._items.Count; i++)
            {
                var color = Color.yellow;

                if (winLine._lineNumber >= 0)
                {
                    color = linesList[winLine._lineNumber].Color;
                }

                winLine._items[i].Animate(winLine._symbolType, i, winLine._items.Count, color, lineNumber);
            }

            if (winLine._symbolType != LuckyValecItemScript.SPACIAL_SCATTER)
            {
                // Origin of row 0 on reel 1 in the line drawer's space; x steps 153 per reel and y
                // steps 97 per row index. Example: payline {3,3,2,1,1} gives offsets (-76.5, 291),
                // (0, 291), (153, 291), (306, 194), (459, 97), (612, 97) and (688.5, 97).
                var linePosition = new Vector3(-307, -141, 0);
                var width = _itemWidth + 3;
                var height = _itemHeight;

                var path = new System.Collections.Generic.List<Vector3>();

                path.Add(linePosition + new Vector3((-width / 2f), (linesList[winLine._lineNumber].Path[0] * height), 0));

                for (int i = 0; i < linesList[winLine._lineNumber].Path.Count; i++)
                {
                    path.Add(linePosition + new Vector3((i * width),
                        (linesList[winLine._lineNumber].Path[i] * height), 0));
                }

                path.Add(linePosition + new Vector3(
                    ((linesList[winLine._lineNumber].Path.Count - 1) * width) + width / 2f,
                    (linesList[winLine._lineNumber].Path[linesList[winLine._lineNumber].Path.Count - 1] * height), 0));

                HighlightLine._path = path;
                HighlightLine.DrawLines(linesList[winLine._lineNumber].Color, LABEL_WIDHT_WINLINE);
            }

            // While counting, each shown line adds its payout to _currentWin, so the display
            // climbs line by line. SPACIAL_SCATTER lines add nothing, matching their exclusion
            // from _totalWin.
            if (_isCountingWin)
            {
                if (winLine._symbolType != LuckyValecItemScript.SPACIAL_SCATTER)
                {
                    _currentWin += (long)(_bet * (double)(decimal)winLine._betWinMultiplier);
                }

                ListaBot.RefreshWin(true, 0.4f);

                ListaBot.AnimationWinPlay(lineNumber, _vyherneKombinacie.Count, _totalWinMultiplier);
            }
        }

        /// <summary>
        /// No level-up popup while a type-10 trigger waits, so the feature opens on the next press
        /// without one.
        /// </summary>
        protected override bool TryShowLevelUp()
        {
            if (_padliScatters)
            {
                return false;
            }

            return base.TryShowLevelUp();
        }

        /// <summary>
        /// End of a win display, called from the sequence, from SpocitajFeatureWin, or with
        /// winAnimationSequenceWasKilled saying whether the sequence was cut short. After the
        /// shared AfterEverySpinActions step, it offers the gamble after a basic paid win, or
        /// closes the feature when the last free spin is done and nothing new triggered. Finally it
        /// clears counting state and, for auto-spin or a pending trigger, presses spin again unless
        /// the sequence was killed.
        /// </summary>
        protected override void ZobrazVyherneKombinacieComplete(bool winAnimationSequenceWasKilled = false)
        {
            _winAnimationSequence = null;

            ListaBot.AnimationWinStop();

            // The first flag marks a free spin or a pending trigger. The second marks the
            // feature's last spin with nothing pending, the same test as the block below.
            AfterEverySpinActions(_isFeautureSpin || _padliScatters, _isFeautureSpin && _featureSpins <= 0 && !_padliScatters, winAnimationSequenceWasKilled);

            if (_isWin && _winType == WIN_TYPE_BASIC && !_isFeautureSpin)
            {
                ListaBot.RiskButton.gameObject.SetActive(true);
                SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true, 0, float.MaxValue, float.MaxValue, null,
                SoundDuckingSetting.DoNotDuck, 0, 1f);
                ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
            }

            if (_isFeautureSpin && _featureSpins <= 0 && !_padliScatters)
            {
                this.LuckyFreeSpinScript.Hide();

                ListaBot.RiskButton.gameObject.SetActive(true);

                this.LuckyFeautureGamesWindowsScript.ShowFinalWinWindow(_currentWin);

                PlayFeatureSundtrack(false);

                if (!_isAutoSpin)
                {
                    ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(3);
                }

                // Both buttons stay locked until ShowFinalWinWindowComplete, so a chained
                // SpinButtonClick below returns at its interactable check.
                ListaBot.SpinButton.interactable = false;
                ListaBot.RiskButton.interactable = false;
            }

            _isCountingWin = false;

            RefreshTimeScale(false);

            ZobrazVyherneKombinacieFinalClear();

            // A pending trigger chains into SpinButtonClick even without auto-spin, and that call
            // routes it to PadliScatters.
            if (_isAutoSpin || _padliScatters)
            {
                if (!winAnimationSequenceWasKilled)
                {
                    SpinButtonClick();
                }
            }
        }

        /// <summary>
        /// Runs after _isCountingWin has been cleared, so it re-enables all six items on each reel,
        /// including items 0 and 5 outside the visible rows.
        /// </summary>
        private void ZobrazVyherneKombinacieFinalClear()
        {
            ClearWinlines();

            foreach (ValecScript valec in _valce)
            {
                for (int i = 0; i < 6; i++)
                {
                    valec._valecItems[i].Item.GetComponent<LuckyValecItemScript>().SetIsDisabled(_isCountingWin);
                }
            }
        }

        /// <summary>
        /// Stops every item animation of the current lines and hides the drawn payline.
        /// AnimateWinLine calls it before showing each line, so only one line is lit at a time.
        /// </summary>
        private void ClearWinlines()
        {
            foreach (LuckyWinLineVo winLine in _vyherneKombinacie)
            {
                foreach (var winItem in winLine._items)
                {
                    winItem.StopAnimation();
                }
            }

            HighlightLine.SetVisible(false);
        }

        /// <summary>
        /// Schedules PinScatter for each SPACIAL_SCATTER in visible rows 1 to 4 of every reel, 0.5
        /// s apart from delayTotal, on a new sequence that runs alongside the caller's. Each hit
        /// adds 0.5 s, so a span above 0.4 means at least one hit; then RefreshFeatureWin follows
        /// and another second is reserved. Example: three hits from 0.4 pin at 0.4, 0.9 and 1.4,
        /// refresh at 1.9 and return 2.5. No hits return 0.
        /// </summary>
        private float PinScatters(float delayTotal)
        {

            var delay = delayTotal;

            //pin scatters animation
            var sequence = DOTween.Sequence();
            sequence.SetId(TweensId);

            foreach (var valec in _valce)
            {
                for (int i = 1; i < 5; i++)
                {
                    if (valec._valecItems[i]._type == LuckyValecItemScript.SPACIAL_SCATTER)
                    {
                        // Copies for the closure, so each callback pins its own reel and item
                        // instead of reading the loop index when it fires.
                        var valecToPin = valec;
                        var itemToPin = valec._valecItems[i];

                        sequence.InsertCallback(delay, () => PinScatter(valecToPin, itemToPin));
                        delay += 0.5f;
                    }
                }
            }

            if (delay - delayTotal > 0.4f)
            {
                sequence.InsertCallback(delay, RefreshFeatureWin);
                delay += 1;
            }

            return delay - delayTotal;
        }

        /// <summary>
        /// Copies the item into the reel's static layer through PinItemToStatic and swaps the
        /// visuals. The copy starts at scale 0 while the moving item shrinks to 0 over 0.2 s. The
        /// copy grows to full size over 0.1 s from 0.2 s, and at 0.3 s a sound and small stars play
        /// at the item's position. At 0.4 s the moving item's scale is set back to one at once.
        /// </summary>
        private void PinScatter(ValecScript valec, IValecItemScript valecItemScript)
        {
            var pinnedValecItemScript = valec.PinItemToStatic(valecItemScript);
            pinnedValecItemScript.Item.transform.localScale = Vector3.zero;

            var sequence = DOTween.Sequence();
            sequence.SetId(TweensId);

            sequence.Insert(0, valecItemScript.Item.transform.DOScale(Vector3.zero, 0.2f));
            sequence.Insert(0.2f, pinnedValecItemScript.Item.transform.DOScale(Vector3.one, 0.1f));
            sequence.InsertCallback(0.3f, () => SoundManager.PlaySFX(SoundModel.Instance.BooksAnimFeatureDoplnSymbol, false, 0, float.MaxValue, float.MaxValue, new Vector3()));
            sequence.InsertCallback(0.3f, () => EffectHelper.Instance.ShowParticlesStarsSmall(valecItemScript.Item.transform.position));
            sequence.InsertCallback(0.4f, () => valecItemScript.Item.transform.localScale = Vector3.one);
        }
        #region feature

        /// <summary>
        /// Public continuation of PadliScatters, run when the feature-spins window is done. It
        /// shows the counter, switches to the feature soundtrack, and pins the symbols that started
        /// the feature with PinScatters(0). Only after that span does Complete2 unlock the spin
        /// button, which PadliScatters locked, so the first free spin cannot start while pinning is
        /// under way.
        /// </summary>
        public void ShowFeatureSpinsWindowComplete()
        {
            this.LuckyFreeSpinScript.Show();
            PlayFeatureSundtrack(true);

            this.LuckyFeautureGamesWindowsScript.HideAll();

            var delay = this.PinScatters(0);

            var sequence = DOTween.Sequence();
            sequence.SetId(TweensId);

            sequence.InsertCallback(delay, this.ShowFeatureSpinsWindowComplete2);
        }

        /// <summary>
        /// Unlocks the spin button and, under auto-spin, presses it; otherwise the player starts
        /// the first free spin.
        /// </summary>
        public void ShowFeatureSpinsWindowComplete2()
        {
            ListaBot.SpinButton.interactable = true;
            if (_isAutoSpin)
            {

                SpinButtonClick();
            }
        }

        /// <summary>
        /// true switches to the feature soundtrack; false hands music back to the level screen's
        /// own soundtrack.
        /// </summary>
        private void PlayFeatureSundtrack(bool canPlay)
        {
            if (canPlay)
            {
                SoundManager.Play(SoundModel.Instance.FeatureGameSoundtrack);
            }
            else
            {
                LevelScreenView.Instance.PlaySoundTrack();
            }
        }

        /// <summary>
        /// Public continuation after the final feature window. It leaves feature mode, unlocks both
        /// buttons and offers the gamble when _totalWin is positive. Each pinned SPACIAL_SCATTER in
        /// static rows 0 to 3 is written onto the matching moving item (row + 1) before the reel's
        /// static items are cleared, so the board keeps showing those symbols. SetIsStatic is
        /// turned on only around the SetType call.
        /// </summary>
        public void ShowFinalWinWindowComplete()
        {
            _isFeautureSpin = false;

            this.LuckyFreeSpinScript.Hide();
            this.LuckyFeautureGamesWindowsScript.HideAll();

            ListaBot.SpinButton.interactable = true;
            ListaBot.RiskButton.interactable = true;
            if (_totalWin > 0)
            {
                ListaBot.RiskButton.gameObject.SetActive(true);

                SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true, 0, float.MaxValue, float.MaxValue, null,
                SoundDuckingSetting.DoNotDuck, 0, 1f);
                ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
            }

            //redraw 4 feature signs
            foreach (var valec in _valce)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (valec._staticItems[i]._type == LuckyValecItemScript.SPACIAL_SCATTER)
                    {
                        valec._valecItems[i + 1].SetIsStatic(true);
                        valec._valecItems[i + 1].SetType(LuckyValecItemScript.SPACIAL_SCATTER);
                        valec._valecItems[i + 1].SetIsStatic(false);
                    }
                }

                valec.ClearStaticItems();
            }

            if (_isAutoSpin)
            {

                SpinButtonClick();
            }
        }

        #endregion


        #region generator

        /// <summary>
        /// Lists of line numbers filled by YoloCombinations.
        /// </summary>
        System.Collections.Generic.List<System.Collections.Generic.List<int>> _combinations;

        /// <summary>
        /// Fills _combinations with every set of one to four distinct line numbers from 1 to 5,
        /// each in ascending order: 5 singles, 10 pairs, 10 triples and 5 quadruples, 30 lists in
        /// all. The set of all five is not included.
        /// </summary>
        private void YoloCombinations()
        {
            _combinations = new System.Collections.Generic.List<System.Collections.Generic.List<int>>();
            
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_2 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_3 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_4 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_5 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1, LINE_NUMBER_2 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1, LINE_NUMBER_3 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1, LINE_NUMBER_4 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1, LINE_NUMBER_5 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_2, LINE_NUMBER_3 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_2, LINE_NUMBER_4 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_2, LINE_NUMBER_5 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_3, LINE_NUMBER_4 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_3, LINE_NUMBER_5 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_4, LINE_NUMBER_5 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1, LINE_NUMBER_2, LINE_NUMBER_3 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1, LINE_NUMBER_2, LINE_NUMBER_4 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1, LINE_NUMBER_2, LINE_NUMBER_5 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1, LINE_NUMBER_3, LINE_NUMBER_4 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1, LINE_NUMBER_3, LINE_NUMBER_5 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1, LINE_NUMBER_4, LINE_NUMBER_5 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_2, LINE_NUMBER_3, LINE_NUMBER_4 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_2, LINE_NUMBER_3, LINE_NUMBER_5 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_2, LINE_NUMBER_4, LINE_NUMBER_5 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_3, LINE_NUMBER_4, LINE_NUMBER_5 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1, LINE_NUMBER_2, LINE_NUMBER_3, LINE_NUMBER_4 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1, LINE_NUMBER_2, LINE_NUMBER_3, LINE_NUMBER_5 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1, LINE_NUMBER_2, LINE_NUMBER_4, LINE_NUMBER_5 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_1, LINE_NUMBER_3, LINE_NUMBER_4, LINE_NUMBER_5 });
            _combinations.Add(new System.Collections.Generic.List<int> { LINE_NUMBER_2, LINE_NUMBER_3, LINE_NUMBER_4, LINE_NUMBER_5 });
        }

        /// <summary>
        /// Builds prototype data for LEVEL_NAME_LUCKY_LAND. Each of 1000 rounds fills random
        /// strips, re-initialises the reels, scores them with the same steps as a paid spin, and
        /// hands the board to VygenerujPrototype, which may drop it. The collected prototypes are
        /// then written to binary files and logged under the level name. ShowAsButton comes from
        /// the project's editor attributes.
        /// </summary>
        [ShowAsButton]
        private void Generuj()
        {
            for (int i = 0; i < 1000; i++)
            {
                NaplnValceDebug();
                // Scoring reads _valecItems after InitValce, so the counted symbols are whatever
                // the reels hold after re-initialisation with the new strips.
                InitValce(false);
                _vyherneKombinacie = new System.Collections.Generic.List<LuckyWinLineVo>();
                Spocitaj5Lines();
                SpocitajScatter();
                FixAndRecountMultipliers();
                VygenerujPrototype();
            }

            WinPrototypes.Instance.GenerateBinaryFilesByLevelId(LEVEL_NAME_LUCKY_LAND);
            WinPrototypes.Instance.Logguj(LEVEL_NAME_LUCKY_LAND);
        }

        /// <summary>
        /// Turns the current board into a prototype. Its multiplier is the sum of all line
        /// multipliers, and IsWin means at least one line. A SPACIAL_SCATTER line on its own marks
        /// IsFeature; alongside any other line the board is dropped without being added. Symbols
        /// are taken reel by reel from items 1 to Count - 2; with six items that is rows 1 to 4,
        /// the 20-symbol layout OsefujVyhry slices.
        /// </summary>
        private void VygenerujPrototype()
        {
            var winPrototype = new LuckyWinPrototypeVo
            {
                BetWinMultiplier = 0,
                IsWin = _vyherneKombinacie.Count >= 1,
                IsFeature = false
            };

            var longestLenght = 0;
            foreach (var winline in _vyherneKombinacie)
            {
                winPrototype.BetWinMultiplier += winline._betWinMultiplier;
                if (winline._symbolType == LuckyValecItemScript.SPACIAL_SCATTER)
                {
                    if (_vyherneKombinacie.Count > 1)
                    {
                        return;
                    }
                    else
                    {
                        winPrototype.IsFeature = true;
                    }
                }

                if (winline._items.Count() > longestLenght)
                {
                    longestLenght = winline._items.Count();
                }
            }

            for (int i = 0; i < _valce.Count; i++)
            {
                for (int j = 1; j < _valce[i]._valecItems.Count - 1; j++)
                {
                    winPrototype.SymbolTypes.Add(_valce[i]._valecItems[j]._type);
                }
            }

            // Respin flags. A reel covered in wild on all four rows gives the next reel extra stop
            // time in Spin. Reels 2 and 3 need only that; reels 4 and 5 also need the longest win
            // line to have at least 2 or 3 items. The numbers count from 1, matching Spin and
            // SpinValecSequenceComplete.
            if (Valec1._valecItems[1]._type == LuckyValecItemScript.SPACIAL_WILD && Valec1._valecItems[2]._type == LuckyValecItemScript.SPACIAL_WILD && Valec1._valecItems[3]._type == LuckyValecItemScript.SPACIAL_WILD && Valec1._valecItems[4]._type == LuckyValecItemScript.SPACIAL_WILD)
            {
                winPrototype.ReelsToRespin.Add(2);
            }

            if (Valec2._valecItems[1]._type == LuckyValecItemScript.SPACIAL_WILD && Valec2._valecItems[2]._type == LuckyValecItemScript.SPACIAL_WILD && Valec2._valecItems[3]._type == LuckyValecItemScript.SPACIAL_WILD && Valec2._valecItems[4]._type == LuckyValecItemScript.SPACIAL_WILD)
            {
                winPrototype.ReelsToRespin.Add(3);
            }

            if (Valec3._valecItems[1]._type == LuckyValecItemScript.SPACIAL_WILD && Valec3._valecItems[2]._type == LuckyValecItemScript.SPACIAL_WILD && Valec3._valecItems[3]._type == LuckyValecItemScript.SPACIAL_WILD && Valec3._valecItems[4]._type == LuckyValecItemScript.SPACIAL_WILD && longestLenght >= 2)
            {
                winPrototype.ReelsToRespin.Add(4);
            }

            if (Valec4._valecItems[1]._type == LuckyValecItemScript.SPACIAL_WILD && Valec4._valecItems[2]._type == LuckyValecItemScript.SPACIAL_WILD && Valec4._valecItems[3]._type == LuckyValecItemScript.SPACIAL_WILD && Valec4._valecItems[4]._type == LuckyValecItemScript.SPACIAL_WILD && longestLenght >= 3)
            {
                winPrototype.ReelsToRespin.Add(5);
            }

            WinPrototypes.Instance.AddPrototype(winPrototype, LEVEL_NAME_LUCKY_LAND);
        }
        #endregion

        #region constaints
        /// <summary>
        /// Line numbers used only to build _combinations.
        /// </summary>
        private const int LINE_NUMBER_1 = 1;
        private const int LINE_NUMBER_2 = 2;
        private const int LINE_NUMBER_3 = 3;
        private const int LINE_NUMBER_4 = 4;
        private const int LINE_NUMBER_5 = 5;
        /// <summary>
        /// Stroke width passed to HighlightLine.DrawLines for the drawn payline.
        /// </summary>
        private const int LABEL_WIDHT_WINLINE = 6;
        /// <summary>
        /// Level name string. It is also the key passed when asking for prototypes, adding
        /// experience, adding generated prototypes and writing their files.
        /// </summary>
        public const string LEVEL_NAME_LUCKY_LAND = "Levels/Lucky";
        #endregion
    }
}
