/*
 * Runs a five-reel, three-row slot with 21 fixed paylines, where each spin's outcome is mostly
 * picked in advance as a stored prototype and then shown by the reels. Spin charges the bet or
 * uses up a free feature spin. OsefujVyhry then fills the reel strips at random and overwrites the
 * stopping symbols from a prototype, and a DOTween sequence stops the reels one by one until
 * Valec5's rotation-finished signal starts scoring. SpocitajVyhru builds _vyherneKombinacie from
 * the tiger-eye check, the paylines and the type-10 scatter count and prices them;
 * ZobrazVyherneKombinacie animates them, and ZobrazVyherneKombinacieComplete resets state and, in
 * auto mode, spins again. A feature game, entered through ShowBonusStartWindowComplete, grants
 * free spins, prepares one prototype per spin and turns some of the types 11–13 into type 9 before
 * scoring. Generuj runs the same scoring on random boards to build the prototype set, storing with
 * each board what it would pay in each feature game.
 */
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game.common;
using Assets.Main.src.game.components;
using Assets.Main.src.game.components.simulator;
using Assets.Main.src.game.engines;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.specialOffer;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;


namespace Assets.Main.src.game.engines.tigers
{
    public class TigersEngine : LevelEngine
    {
        /// <summary>
        /// Five reels, left to right. Init collects them into _valce in this order, and prototype
        /// symbol lists are split across them three entries at a time in the same order.
        /// </summary>
        public ValecScript Valec1;
        public ValecScript Valec2;
        public ValecScript Valec3;
        public ValecScript Valec4;
        public ValecScript Valec5;
        /// <summary>
        /// Pixel height passed to each reel's Init; it plays no part in any win logic.
        /// </summary>
        private const int _itemHeight = 130;
        /// <summary>
        /// True while the current spin is a free feature spin. Spin sets it before OsefujVyhry
        /// runs, because OsefujVyhry uses it to decide where the prototype comes from; scoring and
        /// completion code read it again later.
        /// </summary>
        private bool _isFeatureSpin = false;
        /// <summary>
        /// Feature game type 1, 2 or 3, stored by ShowBonusStartWindowComplete. It decides the
        /// number of free spins, which of types 11–13 become type 9, and which Fg multiplier the
        /// prepared prototypes are filtered by.
        /// </summary>
        private int _bonusGameType;
        /// <summary>
        /// Free feature spins left. Spin decrements it before the reels turn, so it is already 0
        /// during the last feature spin. ZobrazVyherneKombinacie and
        /// ZobrazVyherneKombinacieComplete test for that 0 to recognise the end of the feature.
        /// </summary>
        private int _bonusSpinsCount;
        /// <summary>
        /// Set by SpocitajVyhru when the scatter entry (line number -2) is present. It keeps the
        /// buttons disabled and stops _isWin from being set until the feature start window is
        /// handled.
        /// </summary>
        private bool _podliBonusy = false;
        public TigerEyeScript TigerEye;
        public TigersFgWindowsScript FeatureGameScript;
        public TigersFeatureSpinsScript FeatureSpinsScript;
        /// <summary>
        /// Win entries of the last scored board, rebuilt from empty by every SpocitajVyhru and
        /// Generuj pass. Special entries use line number -1 for tiger eye and -2 for the scatter;
        /// ClearWinlines walks this list to reset item animations.
        /// </summary>
        public List<TigersWinLineVo> _vyherneKombinacie = new List<TigersWinLineVo>();
        /// <summary>
        /// Prototype used for the last spin of any kind, feature spins included;
        /// SpinValecSequenceComplete reads its SymbolTypes to play the scatter sound as reels 1–3
        /// stop. LastPrototype, by contrast, is only updated by base-game spins.
        /// </summary>
        TigersWinPrototypeVo LastPrototypeEvery = new TigersWinPrototypeVo();

        /// <summary>
        /// Prototypes waiting to be used by free feature spins. VyGenerujBonusGamesList appends one
        /// entry per granted spin, and OsefujVyhry takes out a random entry for each feature spin,
        /// so the list drains as the spins are used.
        /// </summary>
        List<TigersWinPrototypeVo> _bonusGamesPrototypesList = new List<TigersWinPrototypeVo>();
        /// <summary>
        /// Last symbol type returned by GetRandomSelectedType. It is shared by all reels and by
        /// both strip and final-symbol generation, so a run of repeated symbols can carry over from
        /// one reel's list into the next.
        /// </summary>
        private int _prewRandomType = 1;

        public TigersEngine() { }

        /// <summary>
        /// _valce must hold all five reels before any code that walks it runs, such as InitValce's
        /// listener loop. The tiger-eye counter starts at a random value from 7 to 11, because
        /// Unity's integer Random.Range excludes its upper bound.
        /// </summary>
        public override void Init()
        {
            _valce = new List<ValecScript>() { Valec1, Valec2, Valec3, Valec4, Valec5 };
            UserModel.Instance.UserProfileVo.TigersEyeNextCounter = UnityEngine.Random.Range(7, 12);
            // Moving the two feature panels to the end of their parent's child list makes the UI
            // draw them above their siblings.
            this.FeatureSpinsScript.transform.SetAsLastSibling();
            this.FeatureGameScript.transform.SetAsLastSibling();
            base.Init();
          
        }

        /// <summary>
        /// Buttons stay disabled while reels spin, during auto-spin, while a win awaits collection,
        /// while feature spins remain and while a feature start is pending.
        /// </summary>
        protected override bool GetIsButtonsDisabled()
        {
            return _isSpinning || _isAutoSpin || _isWin || _bonusSpinsCount > 0 || _podliBonusy;
        }

        /// <summary>
        /// Each path gives, for reels 1 to 5, a row from 0 to 2. SpocitajLines adds 1 to get the
        /// reel item index, because the scored rows are items 1–3. For example, path {2, 1, 0, 1,
        /// 2} reads items 3, 2, 1, 2, 3. Line numbers in win entries are positions in this list, 0
        /// to 20.
        /// </summary>
        protected override void DefineLines()
        {
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 1, 1, 1, 1, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 2, 2, 2, 2, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 0, 0, 0, 0, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 2, 1, 0, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 0, 1, 2, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 1, 0, 0, 0, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 1, 2, 2, 2, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 0, 0, 1, 2, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 2, 2, 1, 0, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 0, 1, 1, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 2, 1, 1, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 2, 1, 1, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 0, 1, 1, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 0, 0, 1, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 2, 2, 1, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 1, 1, 1, 2, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 1, 1, 1, 0, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 2, 2, 2, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 0, 0, 0, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 0, 1, 0, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() { 2, 1, 2, 1, 2 }));
        }

        /// <summary>
        /// The one spin button does different jobs by state, checked in this order. It does nothing
        /// if the base call leaves it non-interactable. During the win count it calls
        /// RefreshTimeScale(true) once the animation has run at least 0.21 s, and it does the same
        /// for reels still inside their stop sequence. With a pending win it plays the win
        /// animation. Otherwise it starts a new spin.
        /// </summary>
        public override void SpinButtonClick()
        {
            base.SpinButtonClick();
            if (!ListaBot.SpinButton.interactable) return;

            if (_isCountingWin)
            {
                if (_winAnimationSequence != null && _winAnimationSequence.Elapsed(true) >= 0.21f)
                    this.RefreshTimeScale(true);
                return;
            }

            if (_isSpinning)
            {
                if (SpinSequence.Elapsed(true) < SpinSequence.Duration(true))
                {
                    this.RefreshTimeScale(true);
                }
                return;
            }

            if (_isWin)
            {
                this.ListaBot.ShowWinAnimation();
                return;
            }

            Spin();
        }

        /// <summary>
        /// Adds a tenth of the bet to the stored tigers jackpot on each paid spin, then redraws the
        /// jackpot display. For example, a bet of 500 adds 50.
        /// </summary>
        private void AddToJackpot()
        {
            UserModel.Instance.UserProfileVo.TigersJackpot += _bet / 10;
            TigerEye.RefreshJackpot();

         
        }

        /// <summary>
        /// Feature spins cost nothing: they mark the spin, pick the board from the feature list and
        /// count down the remaining spins. Paid spins first check the balance; if it is below the
        /// bet, they stop auto-spin and open the no-credits offer without spinning.
        /// </summary>
        private void Spin()
        {
            if (_bonusSpinsCount > 0)
            {
                // Must be set before OsefujVyhry, which draws the feature prototype only when this
                // flag is true.
                _isFeatureSpin = true;
                _isSpinning = true;
                OsefujVyhry();
                _bonusSpinsCount--;
                FeatureSpinsScript.gameObject.SetActive(true);
                FeatureSpinsScript.RefreshSpin(_bonusSpinsCount);
            }
            else
            {
                _isFeatureSpin = false;
                if (ProfileHelper.GetSoftCurrency() < _bet)
                {
                    StopAutoSpin(false);
               
                    SpecialOfferManager.Instance.ActionNoCredits();
                    return;
                }

                _isSpinning = true;
                AddToJackpot();
                // Counts paid spins down toward the next tiger-eye event; reaching 0 reloads it
                // with a value from 7 to 11. Feature spins leave it alone.
                UserModel.Instance.UserProfileVo.TigersEyeNextCounter--;
                OsefujVyhry();
                if (UserModel.Instance.UserProfileVo.TigersEyeNextCounter == 0)
                {
                    UserModel.Instance.UserProfileVo.TigersEyeNextCounter = UnityEngine.Random.Range(7, 12);
                }
                // The spin-start report receives the balance before the bet is taken off two lines
                // below.
                AnalyticsWrapper.ReportSpinStart(ProfileHelper.GetSoftCurrency(), _bet, _isAutoSpin);
                ProfileHelper.AddExperience(ProfileHelper.GetRewardExperienceByBet(_bet), "Levels/Tigers");
                ProfileHelper.AddSoftCurrency(-_bet, "SLOT_SPIN");
                ProfileHelper.ReportSpin("SlotDefTigers");
            }

            RefreshButtons();
            SoundManager.PlaySFX(SoundModel.Instance.ValecSpining, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
            int spinTime = 12;

            Valec1.Rotate(spinTime);
            Valec2.Rotate(spinTime);
            Valec3.Rotate(spinTime);
            Valec4.Rotate(spinTime);
            Valec5.Rotate(spinTime);

            // The reels stop from left to right at 0.8, 1.0, 1.2, 1.4 and 1.6 s.
            // SpinValecSequenceComplete listens to every reel's rotation-finished signal but
            // starts scoring only for Valec5, the last reel scheduled here.
            float delay = 0;
            this.SpinSequence = DOTween.Sequence();
            SpinSequence.SetId(TweensId);
            delay += 0.8f;


            SpinSequence.InsertCallback(delay, delegate
            {
                Valec1.Stop();
            });
            delay += 0.2f;
            SpinSequence.InsertCallback(delay, delegate
            {
                Valec2.Stop();
            });
            delay += 0.2f;
            SpinSequence.InsertCallback(delay, delegate
            {
                Valec3.Stop();
            });
            delay += 0.2f;
            SpinSequence.InsertCallback(delay, delegate
            {
                Valec4.Stop();
            });
            delay += 0.2f;
            SpinSequence.InsertCallback(delay, delegate
            {
                Valec5.Stop();
            });
        }

        /// <summary>
        /// Handles the rotation-finished signal of every reel. For reels 1 to 3, it looks at that
        /// reel's three entries in LastPrototypeEvery.SymbolTypes (indices 0–2, 3–5 and 6–8) and
        /// plays the scatter sound if any of them is type 10. Reels 4 and 5 are not checked, and
        /// NaplnValce keeps type 10 off their random symbols.
        /// </summary>
        private void SpinValecSequenceComplete(ValecScript valec)
        {
            if (valec == Valec1)
            {
                if (LastPrototypeEvery.SymbolTypes[0] == 10 || LastPrototypeEvery.SymbolTypes[1] == 10 || LastPrototypeEvery.SymbolTypes[2] == 10)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.TigersPadolBonus, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                }
            }
            if (valec == Valec2)
            {
                if (LastPrototypeEvery.SymbolTypes[3] == 10 || LastPrototypeEvery.SymbolTypes[4] == 10 || LastPrototypeEvery.SymbolTypes[5] == 10)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.TigersPadolBonus, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);

                }
            }
            if (valec == Valec3)
            {
                if (LastPrototypeEvery.SymbolTypes[6] == 10 || LastPrototypeEvery.SymbolTypes[7] == 10 || LastPrototypeEvery.SymbolTypes[8] == 10)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.TigersPadolBonus, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);

                }
            }

            // Only the last reel's signal moves on to scoring.
            if (valec == Valec5)
            {
                OnSpinComplete();
            }
        }

        /// <summary>
        /// Feature spins first convert tiger symbols to type 9 with an animation and score
        /// afterwards; base spins score immediately.
        /// </summary>
        private void OnSpinComplete()
        {
            this.RefreshTimeScale(false);
            if (_isFeatureSpin)
            {
                ReplaceFeatureTigers();
            }
            else
            {
                OnSpinComplete2();
            }
        }

        /// <summary>
        /// Scores the board, then clears the spinning flag and refreshes the buttons. SpocitajVyhru
        /// starts the win display while _isSpinning is still true.
        /// </summary>
        private void OnSpinComplete2()
        {
            this.RefreshTimeScale(false);
            SpocitajVyhru();

            _isSpinning = false;

            RefreshButtons();
        }

        /// <summary>
        /// Builds a timed sequence of conversions. On reels 2 to 5 only (index 0 is skipped), each
        /// visible item whose type belongs to the current feature game becomes type 9: type 1
        /// converts 11, type 2 converts 11 and 12, and type 3 converts 11, 12 and 13.
        /// RecountBonusGameMultipliers applies the same rule when it computes the Fg values, so
        /// prepared prototypes pay what the converted board pays.
        /// </summary>
        private void ReplaceFeatureTigers()
        {
            Sequence replaceSeq = DOTween.Sequence();
            replaceSeq.SetId(TweensId);

            float impulseDelay = 0.1f;
            for (int i = 1; i < _valce.Count; i++)
            {
                for (int j = 1; j < 4; j++)
                {
                    if (_bonusGameType == 1 &&
                        _valce[i]._valecItems[j]._type == 11)
                    {
                        // Copies of the loop counters are captured because a C# for-loop variable
                        // is a single shared variable. The callbacks run after the loops have
                        // finished, when i and j would hold their final values.
                        int i1 = i;
                        int j1 = j;
                        replaceSeq.InsertCallback(impulseDelay, delegate
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.TigersWildSwitch, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                        });
                        replaceSeq.InsertCallback(impulseDelay, delegate
                        {
                            _valce[i1]._valecItems[j1].SetType(9, true);
                        });
                        // Each conversion plays 0.2 s after the previous one.
                        impulseDelay += 0.2f;
                    }

                    if (_bonusGameType == 2)
                    {
                        if ((_valce[i]._valecItems[j]._type == 11 ||
                            _valce[i]._valecItems[j]._type == 12))
                        {
                            int i1 = i;
                            int j1 = j;
                            replaceSeq.InsertCallback(impulseDelay, delegate
                            {
                                SoundManager.PlaySFX(SoundModel.Instance.TigersWildSwitch, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                            });
                            replaceSeq.InsertCallback(impulseDelay, delegate
                            {

                                _valce[i1]._valecItems[j1].SetType(9, true);
                            });
                            impulseDelay += 0.2f;
                        }

                    }

                    if (_bonusGameType == 3)
                    {
                        if ((_valce[i]._valecItems[j]._type == 11 ||
                            _valce[i]._valecItems[j]._type == 12 ||
                            _valce[i]._valecItems[j]._type == 13))
                        {
                            int i1 = i;
                            int j1 = j;
                            replaceSeq.InsertCallback(impulseDelay, delegate
                            {
                                SoundManager.PlaySFX(SoundModel.Instance.TigersWildSwitch, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                            });
                            replaceSeq.InsertCallback(impulseDelay, delegate
                            {
                                _valce[i1]._valecItems[j1].SetType(9, true);
                            });
                            impulseDelay += 0.2f;
                        }
                    }
                }
            }

            // If impulseDelay is still 0.1, nothing was converted and scoring follows at 0.1 s;
            // otherwise scoring waits 0.5 s after the last conversion. With two conversions, at
            // 0.1 and 0.3 s, impulseDelay reaches 0.5 and scoring runs at 1.0 s.
            if (impulseDelay > 0.1f)
            {
                impulseDelay += 0.5f;
            }
            replaceSeq.InsertCallback(impulseDelay, OnSpinComplete2);
        }

        /// <summary>
        /// Prepares each reel with the item prefab path, the item height and the count 3, then
        /// subscribes SpinValecSequenceComplete to each reel's rotation-finished signal.
        /// </summary>
        protected override void InitValce(bool isGeneratorMode = false)
        {
            Valec1.Init("ValecItems/TigersValecItem", _itemHeight, 3);
            Valec2.Init("ValecItems/TigersValecItem", _itemHeight, 3);
            Valec3.Init("ValecItems/TigersValecItem", _itemHeight, 3);
            Valec4.Init("ValecItems/TigersValecItem", _itemHeight, 3);
            Valec5.Init("ValecItems/TigersValecItem", _itemHeight, 3);
            foreach (ValecScript valec in _valce)
            {
                valec.SignalRotationFinished.AddListener(this.SpinValecSequenceComplete);
            }
        }

        /// <summary>
        /// Fills each reel with a random 40-symbol strip for the spin animation and three random
        /// final symbols, using a 70 in 100 chance of changing symbol at each step. Reel 1 gets no
        /// type 9, and reels 4 and 5 get no type 10; reels 2 and 3 allow both. OsefujVyhry calls
        /// this first and then overwrites the final symbols from a prototype, so these random final
        /// symbols stay only when no usable prototype is found.
        /// </summary>
        protected override void NaplnValce()
        {
            int valecPocetItemov = 40;
            int setLastItems = 70;
            List<int> sym = new List<int>();
            for (int i = 0; i < valecPocetItemov; i++)
            {
                sym.Add(GetRandomSelectedType(sym, setLastItems, false, true));
            }
            Valec1._rotateItemsTypes = sym;
            sym = new List<int>();

            for (int i = 0; i < valecPocetItemov; i++)
            {
                sym.Add(GetRandomSelectedType(sym, setLastItems, true, true));
            }
            Valec2._rotateItemsTypes = sym;

            sym = new List<int>();
            for (int i = 0; i < valecPocetItemov; i++)
            {
                sym.Add(GetRandomSelectedType(sym, setLastItems, true, true));
            }
            Valec3._rotateItemsTypes = sym;

            sym = new List<int>();
            for (int i = 0; i < valecPocetItemov; i++)
            {
                sym.Add(GetRandomSelectedType(sym, setLastItems, true, false));
            }
            Valec4._rotateItemsTypes = sym;

            sym = new List<int>();
            for (int i = 0; i < valecPocetItemov; i++)
            {
                sym.Add(GetRandomSelectedType(sym, setLastItems, true, false));
            }
            Valec5._rotateItemsTypes = sym;

            var temp = new List<int>();

            for (int i = 0; i < 3; i++)
            {
                temp.Add(GetRandomSelectedType(temp, setLastItems, false, true));
            }
            Valec1.SetLastItems(temp);

            temp = new List<int>();

            for (int i = 0; i < 3; i++)
            {
                temp.Add(GetRandomSelectedType(temp, setLastItems, true, true));
            }
            Valec2.SetLastItems(temp);

            temp = new List<int>();

            for (int i = 0; i < 3; i++)
            {
                temp.Add(GetRandomSelectedType(temp, setLastItems, true, true));
            }
            Valec3.SetLastItems(temp);

            temp = new List<int>();

            for (int i = 0; i < 3; i++)
            {
                temp.Add(GetRandomSelectedType(temp, setLastItems, true, false));
            }
            Valec4.SetLastItems(temp);

            temp = new List<int>();

            for (int i = 0; i < 3; i++)
            {
                temp.Add(GetRandomSelectedType(temp, setLastItems, true, false));
            }
            Valec5.SetLastItems(temp);
        }

        /// <summary>
        /// Decides the board of the coming spin. Feature spins draw a random prototype from
        /// _bonusGamesPrototypesList and remove it so it is not reused. Base spins ask BrainScript
        /// for a prototype by bet, and two test flags on LevelEngineBoss can replace it with a
        /// feature-game prototype or with one of a chosen multiplier.
        /// </summary>
        void OsefujVyhry()
        {
            // zistim si target prototyp
            NaplnValce();
            TigersWinPrototypeVo targetPrototype;
            if (_isFeatureSpin)
            {
                // Random.Range with an integer upper bound picks any index from 0 to Count−1.
                targetPrototype = _bonusGamesPrototypesList[UnityEngine.Random.Range(0, _bonusGamesPrototypesList.Count)];
                _bonusGamesPrototypesList.Remove(targetPrototype);
            }
            else
            {
                // The as-cast yields null if the returned prototype is not a TigersWinPrototypeVo;
                // the check below then keeps the random board.
                targetPrototype = BrainScript.Instance.GetWinPrototypeVoByBet(_bet, "Levels/Tigers") as TigersWinPrototypeVo;
                if(LevelEngineBoss.Instance._testZadelFeatureGame)
                {
                    targetPrototype = (BrainScript.Instance.GetFeatureGamePrototypeByLevelId(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId) as TigersWinPrototypeVo);
                }
                if(LevelEngineBoss.Instance._testZadelNasobok)
                {
                    // The requested test multiplier must be one of WantedMultiplierTigers;
                    // otherwise the first entry is used and the defined values are logged, joined
                    // with semicolons.
                    float wantedNasobok = LevelEngineBoss.Instance._testNasobok;
                    if (WinPrototypes.Instance.WantedMultiplierTigers.IndexOf(wantedNasobok) == -1)
                    {
                        wantedNasobok = WinPrototypes.Instance.WantedMultiplierTigers[0];
                        string str = string.Join(";", WinPrototypes.Instance.WantedMultiplierTigers.Select(x => x.ToString()).ToArray());
                        Debug.LogError(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId + " nema taky nasoobok definovany! su definovane tieto:" + str);
                    }
                    targetPrototype = (WinPrototypes.Instance.GetRandomByWinMultiplier(wantedNasobok, "Levels/Tigers") as TigersWinPrototypeVo);
                }
            }

            // A prototype holds 15 symbol types, three per reel in reel order, so entries 0–2 go
            // to Valec1, 3–5 to Valec2 and so on. A null prototype or a shorter list leaves the
            // random final symbols from NaplnValce in place.
            if (targetPrototype != null && targetPrototype.SymbolTypes.Count >= 15)
            {
                Valec1.SetLastItems(targetPrototype.SymbolTypes.GetRange(0, 3).ToList());
                Valec2.SetLastItems(targetPrototype.SymbolTypes.GetRange(3, 3).ToList());
                Valec3.SetLastItems(targetPrototype.SymbolTypes.GetRange(6, 3).ToList());
                Valec4.SetLastItems(targetPrototype.SymbolTypes.GetRange(9, 3).ToList());
                Valec5.SetLastItems(targetPrototype.SymbolTypes.GetRange(12, 3).ToList());

                // LastPrototype keeps the base-game prototype through the whole feature, because
                // VyGenerujBonusGamesList reads its IsLow to decide the size of feature wins,
                // retriggers included.
                if (!_isFeatureSpin)
                {
                    LastPrototype = targetPrototype;
                }
                LastPrototypeEvery = targetPrototype;
            }
        }

        /// <summary>
        /// Appends one prototype per granted free spin: the paying ones from
        /// GetBonusGameWinPrototypes plus losing ones. With IsLow, type 1 gives 5 + 15 = 20, type 2
        /// gives 4 + 6 = 10 and type 3 gives 2 + 3 = 5; otherwise the totals are 6 + 14 = 20, 4 + 6
        /// = 10 and 3 + 2 = 5. These totals equal the spins added for each type, so a full run of
        /// free spins uses up exactly one batch. Any type other than 1 or 2 takes the type-3
        /// counts.
        /// </summary>
        private void VyGenerujBonusGamesList()
        {
            _bonusGamesPrototypesList.AddRange(GetBonusGameWinPrototypes(_bonusGameType, (LastPrototype as TigersWinPrototypeVo).IsLow));
            if ((LastPrototype as TigersWinPrototypeVo).IsLow)
            { 
                if(_bonusGameType == 1)
                {
                    for (int i = 0; i < 15; i++)
                    {
                        _bonusGamesPrototypesList.Add(GetBonuseGameLoosePrototype(_bonusGameType));
                    }
                } else if(_bonusGameType == 2)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        _bonusGamesPrototypesList.Add(GetBonuseGameLoosePrototype(_bonusGameType));
                    }
                } else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        _bonusGamesPrototypesList.Add(GetBonuseGameLoosePrototype(_bonusGameType));
                    }
                }
            } else
            {
                if (_bonusGameType == 1)
                {
                    for (int i = 0; i < 14; i++)
                    {
                        _bonusGamesPrototypesList.Add(GetBonuseGameLoosePrototype(_bonusGameType));
                    }
                }
                else if (_bonusGameType == 2)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        _bonusGamesPrototypesList.Add(GetBonuseGameLoosePrototype(_bonusGameType));
                    }
                }
                else
                {
                    for (int i = 0; i < 2; i++)
                    {
                        _bonusGamesPrototypesList.Add(GetBonuseGameLoosePrototype(_bonusGameType));
                    }
                }
            }

           

        }

        /// <summary>
        /// Picks the paying prototypes of a feature run with replacement, so the same one can
        /// appear twice. Candidates come from both lists and are filtered, bounds inclusive, by the
        /// Fg multiplier of the given type. With isLow: Fg1X 1–3 (5 picks), Fg2X 2–4 (4 picks),
        /// Fg3X 3–7.5 (2 picks). Otherwise: Fg1X 7–10 (6 picks), Fg2X 10–15 (4 picks), Fg3X 12–20
        /// (3 picks). The filtered list must hold at least one prototype.
        /// </summary>
        private List<TigersWinPrototypeVo> GetBonusGameWinPrototypes(int bonusGameType, bool isLow)
        {
            List<TigersWinPrototypeVo> resultProto = new List<TigersWinPrototypeVo>();
            if (isLow)
            {
                if (bonusGameType == 1)
                {
                    // Prototypes from the lose list qualify too, since Fg1X is computed on the
                    // converted board and can be positive even when the base-game multiplier is 0.
                    var fittingPrototypes = WinPrototypes.Instance.TigersWinPrototypesList.Where(x => x.Fg1X >= 1 && x.Fg1X <= 3).Concat(
                        WinPrototypes.Instance.TigersLosePrototypesList.Where(x => x.Fg1X >= 1 && x.Fg1X <= 3)).ToList();
                    resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                    resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                    resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                    resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                    resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);

                }
                else if (bonusGameType == 2)
                {
                    var fittingPrototypes = WinPrototypes.Instance.TigersWinPrototypesList.Where(x => x.Fg2X >= 2 && x.Fg2X <= 4).Concat(
                        WinPrototypes.Instance.TigersLosePrototypesList.Where(x => x.Fg2X >= 2 && x.Fg2X <= 4)).ToList();
                    resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                    resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                    resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                    resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                }
                else
                {
                    var fittingPrototypes = WinPrototypes.Instance.TigersWinPrototypesList.Where(x => x.Fg3X >= 3 && x.Fg3X <= 7.5f).Concat(
                        WinPrototypes.Instance.TigersLosePrototypesList.Where(x => x.Fg3X >= 3 && x.Fg3X <= 7.5f)).ToList();
                    resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                    resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                }
                return resultProto;
            }

            if (bonusGameType == 1)
            {
                var fittingPrototypes = WinPrototypes.Instance.TigersWinPrototypesList.Where(x => x.Fg1X >= 7 && x.Fg1X <= 10).Concat(
                    WinPrototypes.Instance.TigersLosePrototypesList.Where(x => x.Fg1X >= 7 && x.Fg1X <= 10)).ToList();
                resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);

            }
            else if (bonusGameType == 2)
            {
                var fittingPrototypes = WinPrototypes.Instance.TigersWinPrototypesList.Where(x => x.Fg2X >= 10 && x.Fg2X <= 15).Concat(
                    WinPrototypes.Instance.TigersLosePrototypesList.Where(x => x.Fg2X >= 10 && x.Fg2X <= 15)).ToList();
                resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
            }
            else
            {
                var fittingPrototypes = WinPrototypes.Instance.TigersWinPrototypesList.Where(x => x.Fg3X >= 12 && x.Fg3X <= 20).Concat(
                    WinPrototypes.Instance.TigersLosePrototypesList.Where(x => x.Fg3X >= 12 && x.Fg3X <= 20)).ToList();
                resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
                resultProto.Add(fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)]);
            }
            return resultProto;
        }

        /// <summary>
        /// Picks a feature spin that pays nothing: a random lose-list prototype whose Fg value for
        /// the given type is approximately 0. If none exists, it falls back to any losing prototype
        /// from WinPrototypes, whose Fg value is not checked.
        /// </summary>
        private TigersWinPrototypeVo GetBonuseGameLoosePrototype(int bonusGameType)
        {
            TigersWinPrototypeVo resultProto;
            if (bonusGameType == 1)
            {
                // Mathf.Approximately is used because Fg values are floats summed from multipliers
                // such as 0.5 and 2.5.
                var fittingPrototypes = WinPrototypes.Instance.TigersLosePrototypesList.Where(x => Mathf.Approximately(x.Fg1X, 0)).ToList();
                if (fittingPrototypes.Count > 0)
                {
                    resultProto = fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)];
                }
                else
                {
                    resultProto = WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Tigers") as TigersWinPrototypeVo;
                }
            }
            else if (bonusGameType == 2)
            {
                var fittingPrototypes = WinPrototypes.Instance.TigersLosePrototypesList.Where(x => Mathf.Approximately(x.Fg2X, 0)).ToList();
                if (fittingPrototypes.Count > 0)
                {
                    resultProto = fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)];
                }
                else
                {
                    resultProto = WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Tigers") as TigersWinPrototypeVo;
                }
            }
            else
            {
                var fittingPrototypes = WinPrototypes.Instance.TigersLosePrototypesList.Where(x => Mathf.Approximately(x.Fg3X, 0)).ToList();
                if (fittingPrototypes.Count > 0)
                {
                    resultProto = fittingPrototypes[UnityEngine.Random.Range(0, fittingPrototypes.Count)];
                }
                else
                {
                    resultProto = WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Tigers") as TigersWinPrototypeVo;
                }
            }
            return resultProto;
        }

        /// <param name="valecSymbols">existujuce symboly vo valci</param>
        /// <param name="pravdepodobnostZmeny">pravdepodobnost zmeny symbolu</param>
        private int GetRandomSelectedType(List<int> valecSymbols, int pravdepodobnostZmeny = 90, bool includeWild = true, bool includeBonus = true)
        {
            int result = _prewRandomType;
            if (UnityEngine.Random.Range(0, 100) < pravdepodobnostZmeny)
            {
                result = GetRandomType();
            }

            // A type-10 result is swapped for a 1–8 type as soon as a type 10 is found in the
            // list, and that result ends the loop. With no type 10 in the list the flag turns
            // false and the 10 stands.
            bool hasBonusAxe = true;
            while (hasBonusAxe && result == 10)
            {
                hasBonusAxe = false;
                foreach (int currentSym in valecSymbols)
                {
                    if(currentSym == 10)
                    {
                        hasBonusAxe = true;
                        result = GetRandomLowType();
                    }
                }
            }

            if (!includeWild && result == 9)
            {
                result = GetRandomLowType();
            }
            if (!includeBonus && result == 10)
            {
                result = GetRandomLowType();
            }

            // The final, possibly swapped value is remembered, so a swap also changes what the
            // next repeat copies.
            _prewRandomType = result;
            return result;
        }

        /// <summary>
        /// Unity's integer Random.Range excludes its upper bound, so this yields 1 to 13 and
        /// GetRandomLowType yields 1 to 8.
        /// </summary>
        private int GetRandomType()
        {
            return UnityEngine.Random.Range(1, 14);
        }

        private int GetRandomLowType()
        {
            return UnityEngine.Random.Range(1, 9);
        }

        /// <summary>
        /// Scores the stopped board. The three collectors must append to a fresh _vyherneKombinacie
        /// before FixAndRecountMultipliers prices every entry. Tiger-eye and scatter entries price
        /// at 0. The win is the bet times each entry's multiplier, truncated per entry: a bet of
        /// 100 with lines of 0.5 and 2.5 gives 50 + 250 = 300 and a multiplier sum of 3.
        /// </summary>
        private void SpocitajVyhru()
        {

            _isCountingWin = true;
            _vyherneKombinacie = new List<TigersWinLineVo>();
            SpocitajTigerEye();
            SpocitajLines();
            SpocitajBonuses();
            FixAndRecountMultipliers();

            // Totals and _podliBonusy are rebuilt from zero on every scoring pass.
            _totalWin = 0;
            _totalWinMultiplier = 0;
            _podliBonusy = false;

            foreach (var vyKo in _vyherneKombinacie)
            {
                _totalWin += (long)(_bet * (double)vyKo._betWinMultiplier);
                _totalWinMultiplier += vyKo._betWinMultiplier;
                if (vyKo._lineNumber == -2)
                {
                    _podliBonusy = true;
                }
            }

            // A feature spin or a pending scatter never sets _isWin, so SpinButtonClick does not
            // treat the next press as a request for the win animation.
            _isWin = (_totalWin > 0 && !_isFeatureSpin && !_podliBonusy);

            RefreshWinType();
            // Basic wins and every feature spin go through the line display. Other win types run
            // the shake and the item flares at once and open the big or mega win popup 2.1 s
            // later.
            if (_winType == WIN_TYPE_BASIC || _isFeatureSpin)
            {
                this.ZobrazVyherneKombinacie();
                this.PrepareRiskButton();
            }
            else
            {
                SoundManager.PlaySFX(SoundModel.Instance.MegaWinStart, false, 0, 0.5f, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                float delay = 0;
                Sequence winSeq = DOTween.Sequence();
                winSeq.SetId(TweensId);
                winSeq.InsertCallback(delay, delegate
                {
                    AnimationHelper.PlayAnimation(this.gameObject, ShakeAnimationId);
                });
                winSeq.InsertCallback(delay, ShowBigWinAnimationsOnItems);
                delay += 2.1f;
                if (_winType == WIN_TYPE_BIG_WIN)
                {
                    StopAutoSpin(_isAutoSpin);
                    winSeq.InsertCallback(delay, delegate
                    {
                        ScreenHolder.Instance.ShowScreen("BigWinPopup");
                    });
                }
                else if (_winType == WIN_TYPE_MEGA_WIN)
                {
                    StopAutoSpin(_isAutoSpin);

                    winSeq.InsertCallback(delay, delegate
                    {
                        ScreenHolder.Instance.ShowScreen("MegaWinPopup");
                    });
                }
                else
                {
                    // Any other win type stops auto-spin and sets the spin button to state 1
                    // without a popup.
                    StopAutoSpin(false);
                    ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(1);
                }
            }
        }

        /// <summary>
        /// Plays the flare and corner animations on every item of every collected entry; entries
        /// without items, such as the tiger-eye one, add nothing.
        /// </summary>
        private void ShowBigWinAnimationsOnItems()
        {
            foreach (TigersWinLineVo vyKo in _vyherneKombinacie)
            {
                foreach (TigersValecItemScript item in vyKo._items)
                {
                    item.AnimateBigFlare();
                    item.AnimateCorner();
                }
            }
        }
        /// <summary>
        /// Adds a tiger-eye entry (line number -1, no items, multiplier 0) when types 11, 12 and 13
        /// all appear somewhere among the visible rows 1–3, on any reels and in any positions.
        /// Feature spins skip the check, so ShowTigerEye is only reached from base spins.
        /// </summary>
        void SpocitajTigerEye()
        {
            if (_isFeatureSpin)
                return;

            bool ctrl1 = false, ctrl2 = false, ctrl3 = false;
            foreach (ValecScript valec in _valce)
            {
                for (int i = 1; i < 4; i++)
                {
                    if (valec._valecItems[i]._type == 11) ctrl1 = true;
                    if (valec._valecItems[i]._type == 12) ctrl2 = true;
                    if (valec._valecItems[i]._type == 13) ctrl3 = true;
                }
            }

            if (ctrl1 && ctrl2 && ctrl3)
            {
                TigersWinLineVo line = new TigersWinLineVo();
                line._betWinMultiplier = 0;
                line._lineNumber = -1;
                line._symbolType = 11;
                _vyherneKombinacie.Add(line);
            }
        }

        /// <summary>
        /// Checks every payline from reel 1 rightwards. The first symbol that is not type 9 sets
        /// the line's symbol, and a type 9 matches anything. The longest run of 5, 4 or 3 from the
        /// left is recorded once; each continue keeps a shorter run of the same line from being
        /// added. Example: 9, 5, 5, 3, x gives symbol 5, fails at reel 4 for five and four, and
        /// matches three items, paying 0.5.
        /// </summary>
        void SpocitajLines()
        {
            for (int i = 0; i < linesList.Count; i++)
            {
                TigersValecItemScript s1 = Valec1._valecItems[linesList[i].Path[0] + 1].Item.GetComponent<TigersValecItemScript>();
                TigersValecItemScript s2 = Valec2._valecItems[linesList[i].Path[1] + 1].Item.GetComponent<TigersValecItemScript>();
                TigersValecItemScript s3 = Valec3._valecItems[linesList[i].Path[2] + 1].Item.GetComponent<TigersValecItemScript>();
                TigersValecItemScript s4 = Valec4._valecItems[linesList[i].Path[3] + 1].Item.GetComponent<TigersValecItemScript>();
                TigersValecItemScript s5 = Valec5._valecItems[linesList[i].Path[4] + 1].Item.GetComponent<TigersValecItemScript>();
                // If all five symbols are type 9, the line keeps symbol 9, and the pay table has
                // no payout for that symbol.
                int firstNonWildSymbol = 0;

                TigersWinLineVo line = new TigersWinLineVo();
                if (s1._type != 9)
                {
                    firstNonWildSymbol = s1._type;
                }
                else if (s2._type != 9)
                {
                    firstNonWildSymbol = s2._type;
                }
                else if (s3._type != 9)
                {
                    firstNonWildSymbol = s3._type;
                }
                else if (s4._type != 9)
                {
                    firstNonWildSymbol = s4._type;
                }
                else if (s5._type != 9)
                {
                    firstNonWildSymbol = s5._type;
                }
                else
                {
                    firstNonWildSymbol = 9;
                }

                // A line whose first symbol other than type 9 is type 10 is not checked further;
                // type 10 only counts through SpocitajBonuses.
                if (firstNonWildSymbol == 10)
                    continue;

                line._symbolType = firstNonWildSymbol;

                if (s1._type == firstNonWildSymbol || s1._type == 9)
                {
                    if (s2._type == firstNonWildSymbol || s2._type == 9)
                    {
                        if (s3._type == firstNonWildSymbol || s3._type == 9)
                        {
                            if (s4._type == firstNonWildSymbol || s4._type == 9)
                            {
                                if (s5._type == firstNonWildSymbol || s5._type == 9)
                                {
                                    line._lineNumber = i;
                                    line._items.Add(s1);
                                    line._items.Add(s2);
                                    line._items.Add(s3);
                                    line._items.Add(s4);
                                    line._items.Add(s5);
                                    _vyherneKombinacie.Add(line);
                                    continue;
                                }
                            }
                        }
                    }
                }

                // Reached only when the five-symbol run failed; the line still has no items, so
                // the same TigersWinLineVo can be filled here.
                if (s1._type == firstNonWildSymbol || s1._type == 9)
                {
                    if (s2._type == firstNonWildSymbol || s2._type == 9)
                    {
                        if (s3._type == firstNonWildSymbol || s3._type == 9)
                        {
                            if (s4._type == firstNonWildSymbol || s4._type == 9)
                            {
                                line._lineNumber = i;
                                line._items.Add(s1);
                                line._items.Add(s2);
                                line._items.Add(s3);
                                line._items.Add(s4);
                                _vyherneKombinacie.Add(line);
                                continue;
                            }
                        }
                    }
                }

                if (s1._type == firstNonWildSymbol || s1._type == 9)
                {
                    if (s2._type == firstNonWildSymbol || s2._type == 9)
                    {
                        if (s3._type == firstNonWildSymbol || s3._type == 9)
                        {
                            line._lineNumber = i;
                            line._items.Add(s1);
                            line._items.Add(s2);
                            line._items.Add(s3);
                            _vyherneKombinacie.Add(line);
                            continue;
                        }
                    }
                }

                // Two-symbol runs count only for types 11, 12 and 13, and only when reel 1 itself
                // shows that type. A type 9 on reel 1 followed by a tiger does not pay a
                // two-symbol run.
                if (s1._type == firstNonWildSymbol || s1._type == 9)
                {
                    if (s2._type == firstNonWildSymbol || s2._type == 9)
                    {
                        if (s1._type == 11 || s1._type == 12 || s1._type == 13)
                        {
                            line._lineNumber = i;
                            line._items.Add(s1);
                            line._items.Add(s2);
                            _vyherneKombinacie.Add(line);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects every visible type 10 on all reels into one scatter entry with line number -2;
        /// three or more, in any positions, make it count. Its multiplier stays 0 because the pay
        /// table has no case for type 10, so it starts the feature without paying directly.
        /// </summary>
        void SpocitajBonuses()
        {
            TigersWinLineVo bonusLine = new TigersWinLineVo();
            bonusLine._lineNumber = -2;
            bonusLine._symbolType = 10;

            foreach (ValecScript valec in _valce)
            {
                for (int i = 1; i < 4; i++)
                {
                    if (valec._valecItems[i]._type == 10)
                    {
                        bonusLine._items.Add(valec._valecItems[i] as TigersValecItemScript);
                    }
                }
            }

            if (bonusLine._items.Count >= 3)
            {
                _vyherneKombinacie.Add(bonusLine);
            }
        }
        
        /// <summary>
        /// Prices every collected entry in place. The tiger-eye entry's preset 0 is rewritten as 0,
        /// since it has no items.
        /// </summary>
        void FixAndRecountMultipliers()
        {
            foreach (TigersWinLineVo winLine in _vyherneKombinacie)
            {
                CountBetMultiplierInWinline(winLine);
            }
        }

        /// <summary>
        /// Pay table by line symbol and run length. Types 1–6 pay 0.5, 1 and 2 for 3, 4 and 5
        /// items, and types 7–8 pay 1, 2 and 3. Types 11, 12 and 13 also pay 1 for 2 items and rise
        /// to 4, 6 and 8 for five. Any other symbol or count, including type 9, type 10 and an
        /// empty item list, gives 0.
        /// </summary>
        private void CountBetMultiplierInWinline(TigersWinLineVo winline)
        {
            float multiplier = 0;
            switch (winline._symbolType)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    if (winline._items.Count == 3)
                    {
                        multiplier = 0.5f;
                    }

                    if (winline._items.Count == 4)
                    {
                        multiplier = 1f;
                    }

                    if (winline._items.Count == 5)
                    {
                        multiplier = 2f;
                    }
                    break;
                case 7:
                case 8:
                    if (winline._items.Count == 3)
                    {
                        multiplier = 1f;
                    }

                    if (winline._items.Count == 4)
                    {
                        multiplier = 2f;
                    }

                    if (winline._items.Count == 5)
                    {
                        multiplier = 3f;
                    }
                    break;
                case 11:
                    if (winline._items.Count == 2)
                    {
                        multiplier = 1;
                    }

                    if (winline._items.Count == 3)
                    {
                        multiplier = 2;
                    }

                    if (winline._items.Count == 4)
                    {
                        multiplier = 3;
                    }

                    if (winline._items.Count == 5)
                    {
                        multiplier = 4;
                    }
                    break;
                case 12:
                    if (winline._items.Count == 2)
                    {
                        multiplier = 1;
                    }

                    if (winline._items.Count == 3)
                    {
                        multiplier = 2.5f;
                    }

                    if (winline._items.Count == 4)
                    {
                        multiplier = 4;
                    }

                    if (winline._items.Count == 5)
                    {
                        multiplier = 6;
                    }
                    break;
                case 13:
                    if (winline._items.Count == 2)
                    {
                        multiplier = 1;
                    }

                    if (winline._items.Count == 3)
                    {
                        multiplier = 3;
                    }

                    if (winline._items.Count == 4)
                    {
                        multiplier = 6;
                    }

                    if (winline._items.Count == 5)
                    {
                        multiplier = 8;
                    }
                    break;
            }
            winline._betWinMultiplier = multiplier;
        }

        /// <summary>
        /// Schedules the win display on _winAnimationSequence. The tiger eye shows at 0.2 s and
        /// pushes later steps back by 1.5 s, and all paying lines are merged into one entry shown
        /// for 2 s. After 0.1 s more, exactly one closing step runs, in this priority order: the
        /// scatter animation and ShowBonus, the feature end window, the jackpot window, or direct
        /// completion. With a tiger eye and a paying line, the lines start at 1.7 s and a scatter
        /// follows at 3.8 s.
        /// </summary>
        protected override void ZobrazVyherneKombinacie()
        {
            _winAnimationSequence = DOTween.Sequence();
            _winAnimationSequence.SetId(TweensId);

            float delay = 0.2f;

            bool showJackpotWindow = false;
            bool _showFeatureGameWindow = false;

            TigersWinLineVo bonusLine = new TigersWinLineVo();
            TigersWinLineVo allLines = new TigersWinLineVo();

            // Entries are walked in the order they were added: tiger eye, then lines, then
            // scatter.
            for (int i = 0; i < _vyherneKombinacie.Count; i++)
            {
                if (_vyherneKombinacie[i]._lineNumber == -1)
                {
                    _winAnimationSequence.InsertCallback(delay, ShowTigerEye);
                    delay += 1.5f;
                }
                // The jackpot window needs a tiger-eye entry and a TigersJackpotCounter of at
                // least 19, and it is skipped when a scatter or the feature end takes precedence.
                if (_vyherneKombinacie[i]._lineNumber == -1 && UserModel.Instance.UserProfileVo.TigersJackpotCounter >= 19)
                {
                    showJackpotWindow = true;
                }

                if (_vyherneKombinacie[i]._lineNumber == -2)
                {
                    _showFeatureGameWindow = true;
                    bonusLine = _vyherneKombinacie[i];
                }

                // Items shared by several paying lines appear once in the merged entry (line and
                // symbol number -3), while its multiplier is the plain sum, so AnimateWinLine adds
                // the whole win in one step.
                if (_vyherneKombinacie[i]._betWinMultiplier > 0)
                {
                    foreach (TigersValecItemScript item in _vyherneKombinacie[i]._items)
                    {
                        if (allLines._items.IndexOf(item) == -1)     // ak v all linii este nie je item zahrny ho tam
                        {
                            allLines._items.Add(item);
                        }
                    }

                    allLines._lineNumber = -3;
                    allLines._symbolType = -3;
                    allLines._betWinMultiplier += _vyherneKombinacie[i]._betWinMultiplier;
                }
            }

            if (allLines._betWinMultiplier > 0)
            {
                _winAnimationSequence.InsertCallback(delay, delegate
                {
                    this.AnimateWinLine(allLines, 2f);
                });
                delay += 2f;
            }

            delay += 0.1f;

            // The window branches hand over to FeatureGameScript; ShowBonusStartWindowComplete,
            // ShowBonusEndWindowComplete and ShowTigerEyeJackpotWindowComplete each end in
            // ZobrazVyherneKombinacieComplete.
            if (_showFeatureGameWindow)
            {
                _winAnimationSequence.InsertCallback(delay, delegate
                {
                    this.AnimateWinLine(bonusLine, 1f);
                });
                delay += 1.5f;
                _winAnimationSequence.InsertCallback(delay, ShowBonus);
            }
            else if(_isFeatureSpin && _bonusSpinsCount == 0)
            {
                // On the last feature spin without a retrigger, the end window opens 0.2 s after
                // the merged line display.
                delay += 0.2f;
                _winAnimationSequence.InsertCallback(delay, FeatureGameScript.ShowBonusEndWindow);
            }
            else if (showJackpotWindow)
            {
                delay += 1;
                _winAnimationSequence.InsertCallback(delay, FeatureGameScript.ShowTigerEyeJackpotWindow);
            }
            else
            {
                _winAnimationSequence.InsertCallback(delay, delegate
                {
                    this.ZobrazVyherneKombinacieComplete();
                });
            }
        }

        /// <summary>
        /// Runs after the scatter animation. During a feature spin it is a retrigger: the same game
        /// type adds its spins again (20, 10 or 5) plus another batch of prototypes, and the spin
        /// finishes at once. In the base game it opens the feature start window instead.
        /// </summary>
        void ShowBonus()
        {
            if (_isFeatureSpin)
            {
                if (_bonusGameType == 1)
                {
                    _bonusSpinsCount += 20;
                }
                if (_bonusGameType == 2)
                {
                    _bonusSpinsCount += 10;
                }
                if (_bonusGameType == 3)
                {
                    _bonusSpinsCount += 5;
                }

                VyGenerujBonusGamesList();
                FeatureSpinsScript.RefreshSpin(_bonusSpinsCount);
                this.ZobrazVyherneKombinacieComplete();
            }
            else
            {
                FeatureGameScript.ShowBonusStartWindow();
            }
        }

        void ShowTigerEye()
        {
            TigerEye.AddTigerEye();
        }

        /// <summary>
        /// Dims every item, then animates the entry's items if there are at least two. The scatter
        /// entry plays its sound, and the merged -3 entry plays the low sound for a multiplier up
        /// to 9 and the high one above. While counting, the entry's value is added to _currentWin:
        /// a bet of 100 with multiplier 1.5 adds 150.
        /// </summary>
        private void AnimateWinLine(TigersWinLineVo winline, float animTime)
        {
            FadeAllItems();
            if (winline._items.Count > 1)
            {
                for (int i = 0; i < winline._items.Count; i++)
                {
                    winline._items[i].Animate(winline._symbolType, i, winline._items.Count, ColorDef.COLOR_WHITE, winline._lineNumber);
                }

                if(winline._lineNumber == -2)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.TigersBonusWin, false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                }
                if (winline._lineNumber == -3)
                {
                    SoundManager.PlaySFX(winline._betWinMultiplier <= 9 ? SoundModel.Instance.TigersWinLow : SoundModel.Instance.TigersWinHigh,
                        false, 0, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck);
                }
            }

            if (_isCountingWin)
            {
                _currentWin += (long)(_bet * (double)winline._betWinMultiplier);
                ListaBot.RefreshWin(true, animTime);
                if (_totalWinMultiplier > 0)
                {
                    ListaBot.AnimationWinPlay(0, 1, _totalWinMultiplier);
                }
            }
        }

        /// <summary>
        /// Disables items 0–4 of every reel, so each reel must hold at least five items.
        /// </summary>
        private void FadeAllItems()
        {
            foreach (ValecScript va in _valce)
            {
                for (int j = 0; j < 5; j++)
                {
                    va._valecItems[j].Item.GetComponent<TigersValecItemScript>().SetIsDisabled(true);
                }
            }
        }

        /// <summary>
        /// A level-up is held back while free spins remain.
        /// </summary>
        protected override bool TryShowLevelUp()
        {
            if (_bonusSpinsCount > 0)
                return false;

            return base.TryShowLevelUp();
        }

        /// <summary>
        /// Ends a spin's display. The risk button opens for a basic win in the base game, or at the
        /// end of the feature when anything was won. Auto-spin continues through SpinButtonClick
        /// unless the display was cut short.
        /// </summary>
        protected override void ZobrazVyherneKombinacieComplete(bool winAnimationSequenceWasKilled = false)
        {
            _winAnimationSequence = null;
            ListaBot.AnimationWinStop();
            // The first flag is true on feature spins and when a scatter is pending; the second is
            // true only on the final feature spin that was not retriggered.
            AfterEverySpinActions(_isFeatureSpin || _podliBonusy, _isFeatureSpin && _bonusSpinsCount <= 0 && !_podliBonusy, winAnimationSequenceWasKilled);

            if ((_totalWin > 0 && !_isFeatureSpin && _bonusSpinsCount <= 0 && _winType == WIN_TYPE_BASIC) || (_currentWin > 0 && _isFeatureSpin && _bonusSpinsCount <= 0) )
            {
                ListaBot.RiskButton.gameObject.SetActive(true);
                SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true, 0, float.MaxValue, float.MaxValue, null, SoundDuckingSetting.DoNotDuck);
                ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
            }

            // _isCountingWin must be cleared before ZobrazVyherneKombinacieFinalClear, which
            // passes its value to every item, so all items end enabled.
            _isCountingWin = false;
            this.RefreshTimeScale(false);
            RefreshButtons();

            ZobrazVyherneKombinacieFinalClear();
            if (_isAutoSpin && !winAnimationSequenceWasKilled)
            {
                SpinButtonClick();
            }
        }

        /// <summary>
        /// ClearWinlines stops and disables the items of the collected entries; the loop afterwards
        /// sets items 0–4 of every reel to the _isCountingWin state, which is false when called
        /// from completion.
        /// </summary>
        private void ZobrazVyherneKombinacieFinalClear()
        {
            ClearWinlines();
            foreach (ValecScript va in _valce)
            {
                for (int j = 0; j < 5; j++)
                {
                    va._valecItems[j].Item.GetComponent<TigersValecItemScript>().SetIsDisabled(_isCountingWin);
                }
            }
        }

        private void ClearWinlines()
        {
            foreach (TigersWinLineVo winLine in _vyherneKombinacie)
            {
                foreach (TigersValecItemScript item in winLine._items)
                {
                    item.StopAnimation();
                    item.SetIsDisabled(true);
                }
            }
            this.HighlightLine.SetVisible(false);
        }

        /// <summary>
        /// Starts the feature chosen in the start window. It stores the type, grants 20, 10 or 5
        /// spins for types 1, 2 and 3 on top of any already left, prepares the matching prototypes
        /// and shows the spin counter before finishing the spin.
        /// </summary>
        public void ShowBonusStartWindowComplete(int bonusGameType)
        {
            _bonusGameType = bonusGameType;
            if (bonusGameType == 1)
            {
                _bonusSpinsCount += 20;
            }
            if (bonusGameType == 2)
            {
                _bonusSpinsCount += 10;
            }
            if (bonusGameType == 3)
            {
                _bonusSpinsCount += 5;
            }

            VyGenerujBonusGamesList();
            FeatureSpinsScript.SetBonusGameType(bonusGameType);
            FeatureSpinsScript.RefreshSpin(_bonusSpinsCount);
            FeatureSpinsScript.gameObject.SetActive(true);
            this.ZobrazVyherneKombinacieComplete();
        }

        /// <summary>
        /// Closes the jackpot window. While counting it refreshes the win display, then zeroes the
        /// stored jackpot and its counter and saves the profile before clearing the eye.
        /// </summary>
        public void ShowTigerEyeJackpotWindowComplete()
        {
            if (_isCountingWin)
            {
                this.ListaBot.RefreshWin(true, 0.4f);
            }
            UserModel.Instance.UserProfileVo.TigersJackpot = 0;
            UserModel.Instance.UserProfileVo.TigersJackpotCounter = 0;
            UserModel.Instance.UserProfileVo.Save();
            TigerEye.RefreshClear();
            this.ZobrazVyherneKombinacieComplete();
        }

        /// <summary>
        /// Closes the feature. If anything was won, the engine enters the won state, sets the spin
        /// button to state 3 unless auto-spinning, and shows the risk button. The spin counter
        /// panel is hidden either way.
        /// </summary>
        public void ShowBonusEndWindowComplete()
        {
            if (_currentWin > 0)
            {
                _isWin = true;
                if (!_isAutoSpin)
                {
                    ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(3);
                }
                ListaBot.RiskButton.gameObject.SetActive(true);
            }
            this.FeatureSpinsScript.gameObject.SetActive(false);
            this.ZobrazVyherneKombinacieComplete();
        }

        /// <summary>
        /// Variant fill used by Generuj, with 5-symbol strips and a 10 in 100 change chance, so
        /// picks tend to repeat the previous type. Each reel is given the same three-entry final
        /// list, drawn with the default chance of 90 and with types 9 and 10 allowed.
        /// </summary>
        private void NaplnValceDebug()
        {
            List<int> sym = new List<int>();
            int setLastTiger = 10;
            for (int i = 0; i < 5; i++)
            {
                sym.Add(GetRandomSelectedType(sym, setLastTiger, false, true));
            }
            Valec1._rotateItemsTypes = sym;

            sym = new List<int>();

            for (int i = 0; i < 5; i++)
            {
                sym.Add(GetRandomSelectedType(sym, setLastTiger, true, true));
            }
            Valec2._rotateItemsTypes = sym;

            sym = new List<int>();
            for (int i = 0; i < 5; i++)
            {
                sym.Add(GetRandomSelectedType(sym, setLastTiger, true, true));
            }
            Valec3._rotateItemsTypes = sym;

            sym = new List<int>();
            for (int i = 0; i < 5; i++)
            {
                sym.Add(GetRandomSelectedType(sym, setLastTiger, true, false));
            }
            Valec4._rotateItemsTypes = sym;

            sym = new List<int>();
            for (int i = 0; i < 5; i++)
            {
                sym.Add(GetRandomSelectedType(sym, setLastTiger, true, false));
            }
            Valec5._rotateItemsTypes = sym;

            var temp = new List<int>();

            for (int i = 0; i < 3; i++)
            {
                temp.Add(GetRandomSelectedType(temp, 90));
            }
            Valec1.SetLastItems(temp);
            Valec2.SetLastItems(temp);
            Valec3.SetLastItems(temp);
            Valec4.SetLastItems(temp);
            Valec5.SetLastItems(temp);
        }
        /// <summary>
        /// Marked ShowAsButton. Runs 10,000 passes, each filling the reels with NaplnValceDebug,
        /// running InitValce and the same four scoring steps as SpocitajVyhru, then handing the
        /// board to VygenerujPrototype. Afterwards GenerateBinaryFilesByLevelId and Logguj are
        /// called for Levels/Tigers.
        /// </summary>
        [ShowAsButton]
        private void Generuj()
        {
            for (int i = 0; i < 10000; i++)
            {
                NaplnValceDebug();
                InitValce();
                _vyherneKombinacie = new List<TigersWinLineVo>();
                SpocitajTigerEye();
                SpocitajLines();
                SpocitajBonuses();
                FixAndRecountMultipliers();
                VygenerujPrototype();
            }
            WinPrototypes.Instance.GenerateBinaryFilesByLevelId(new string[] { "Levels/Tigers" });
            WinPrototypes.Instance.Logguj("Levels/Tigers");
        }

        /// <summary>
        /// Computes what the current board would pay in feature game bonusGameType and adds it to
        /// the matching Fg field. It repeats the SpocitajLines rules on copied types in which reels
        /// 2–5 have that feature's tiger types turned into 9, as ReplaceFeatureTigers does during
        /// play; reel 1 keeps its type. No scatter or tiger-eye entries are built, and lines go to
        /// a local list, leaving _vyherneKombinacie untouched.
        /// </summary>
        private void RecountBonusGameMultipliers(TigersWinPrototypeVo prototype, int bonusGameType)
        {
            List<TigersWinLineVo> vyherneKombinacie = new List<TigersWinLineVo>();
            for (int i = 0; i < linesList.Count; i++)
            {
                TigersValecItemScript s1 = Valec1._valecItems[linesList[i].Path[0] + 1].Item.GetComponent<TigersValecItemScript>();
                TigersValecItemScript s2 = Valec2._valecItems[linesList[i].Path[1] + 1].Item.GetComponent<TigersValecItemScript>();
                TigersValecItemScript s3 = Valec3._valecItems[linesList[i].Path[2] + 1].Item.GetComponent<TigersValecItemScript>();
                TigersValecItemScript s4 = Valec4._valecItems[linesList[i].Path[3] + 1].Item.GetComponent<TigersValecItemScript>();
                TigersValecItemScript s5 = Valec5._valecItems[linesList[i].Path[4] + 1].Item.GetComponent<TigersValecItemScript>();

                int type1 = s1._type;
                int type2 = s2._type;
                int type3 = s3._type;
                int type4 = s4._type;
                int type5 = s5._type;

                // Example for type 2: types 12, 12, 11, 4, 5 become 12, 9, 9, 4, 5, which matches
                // three items of type 12 and pays 2.5.
                if (bonusGameType == 1)
                {
                    if(type2 == 11)
                    {
                        type2 = 9;
                    }
                    if (type3 == 11)
                    {
                        type3 = 9;
                    }
                    if (type4 == 11)
                    {
                        type4 = 9;
                    }
                    if (type5 == 11)
                    {
                        type5 = 9;
                    }
                }
                if (bonusGameType == 2)
                {
                    if (type2 == 11 || type2 == 12)
                    {
                        type2 = 9;
                    }
                    if (type3 == 11 || type3 == 12)
                    {
                        type3 = 9;
                    }
                    if (type4 == 11 || type4 == 12)
                    {
                        type4 = 9;
                    }
                    if (type5 == 11 || type5 == 12)
                    {
                        type5 = 9;
                    }
                }
                if (bonusGameType == 3)
                {
                    if (type2 == 11 || type2 == 12 || type2 == 13)
                    {
                        type2 = 9;
                    }
                    if (type3 == 11 || type3 == 12 || type3 == 13)
                    {
                        type3 = 9;
                    }
                    if (type4 == 11 || type4 == 12 || type4 == 13)
                    {
                        type4 = 9;
                    }
                    if (type5 == 11 || type5 == 12 || type5 == 13)
                    {
                        type5 = 9;
                    }
                }

                int firstNonWildSymbol = 0;

                TigersWinLineVo line = new TigersWinLineVo();
                if (type1 != 9)
                {
                    firstNonWildSymbol = type1;
                }
                else if (type2 != 9)
                {
                    firstNonWildSymbol = type2;
                }
                else if (type3 != 9)
                {
                    firstNonWildSymbol = type3;
                }
                else if (type4 != 9)
                {
                    firstNonWildSymbol = type4;
                }
                else if (type5 != 9)
                {
                    firstNonWildSymbol = type5;
                }
                else
                {
                    firstNonWildSymbol = 9;
                }

                if (firstNonWildSymbol == 10)
                    continue;

                line._symbolType = firstNonWildSymbol;

                if (type1 == firstNonWildSymbol || type1 == 9)
                {
                    if (type2 == firstNonWildSymbol || type2 == 9)
                    {
                        if (type3 == firstNonWildSymbol || type3 == 9)
                        {
                            if (type4 == firstNonWildSymbol || type4 == 9)
                            {
                                if (type5 == firstNonWildSymbol || type5 == 9)
                                {
                                    line._lineNumber = i;
                                    line._items.Add(s1);
                                    line._items.Add(s2);
                                    line._items.Add(s3);
                                    line._items.Add(s4);
                                    line._items.Add(s5);
                                    vyherneKombinacie.Add(line);
                                    continue;
                                }
                            }
                        }
                    }
                }

                if (type1 == firstNonWildSymbol || type1 == 9)
                {
                    if (type2 == firstNonWildSymbol || type2 == 9)
                    {
                        if (type3 == firstNonWildSymbol || type3 == 9)
                        {
                            if (type4 == firstNonWildSymbol || type4 == 9)
                            {
                                line._lineNumber = i;
                                line._items.Add(s1);
                                line._items.Add(s2);
                                line._items.Add(s3);
                                line._items.Add(s4);
                              
                                vyherneKombinacie.Add(line);
                                continue;
                            }
                        }
                    }
                }

                if (type1 == firstNonWildSymbol || type1 == 9)
                {
                    if (type2 == firstNonWildSymbol || type2 == 9)
                    {
                        if (type3 == firstNonWildSymbol || type3 == 9)
                        {
                            line._lineNumber = i;
                            line._items.Add(s1);
                            line._items.Add(s2);
                            line._items.Add(s3);
                            vyherneKombinacie.Add(line);
                            continue;
                        }
                    }
                }

                if (type1 == firstNonWildSymbol || type1 == 9)
                {
                    if (type2 == firstNonWildSymbol || type2 == 9)
                    {
                        // The two-symbol check reads type1, which the conversion above never
                        // changes.
                        if (type1 == 11 || type1 == 12 || type1 == 13)
                        {
                            line._lineNumber = i;
                            line._items.Add(s1);
                            line._items.Add(s2);
                            vyherneKombinacie.Add(line);
                        }
                    }
                }
            }

            // Fg values accumulate with +=, so they rely on VygenerujPrototype starting them at 0.
            foreach (TigersWinLineVo winLine in vyherneKombinacie)
            {
                CountBetMultiplierInWinline(winLine);
                if (bonusGameType == 1)
                {
                    prototype.Fg1X += winLine._betWinMultiplier;
                }
                if (bonusGameType == 2)
                {
                    prototype.Fg2X += winLine._betWinMultiplier;
                }
                if (bonusGameType == 3)
                {
                    prototype.Fg3X += winLine._betWinMultiplier;
                }
            }
        }

        /// <summary>
        /// Turns the current scored board into a stored prototype. Its multiplier is the sum over
        /// _vyherneKombinacie, to which tiger-eye and scatter entries add 0, and its Fg fields come
        /// from RecountBonusGameMultipliers for all three feature types.
        /// </summary>
        private void VygenerujPrototype()
        {
            TigersWinPrototypeVo outPrototype = new TigersWinPrototypeVo() { BetWinMultiplier = 0, IsWin = false, Fg1X = 0, Fg2X = 0, Fg3X = 0, IsBonusGame = false, IsLow = false, IsTigerEye = false };
            RecountBonusGameMultipliers(outPrototype, 1);
            RecountBonusGameMultipliers(outPrototype, 2);
            RecountBonusGameMultipliers(outPrototype, 3);

            foreach (TigersWinLineVo vyKo in _vyherneKombinacie)
            {
                outPrototype.BetWinMultiplier += vyKo._betWinMultiplier;

                if (vyKo._lineNumber == -2)
                {
                    outPrototype.IsBonusGame = true;
                }
                if (vyKo._lineNumber == -1)
                {
                    outPrototype.IsTigerEye = true;
                }
            }

            // Boards with both a tiger eye and a scatter, or with a scatter and a multiplier above
            // 5, are dropped without being stored.
            if (outPrototype.IsTigerEye && outPrototype.IsBonusGame)
            {
                return;
            }
            if (outPrototype.IsBonusGame)
            {
                if (outPrototype.BetWinMultiplier > 5)
                {
                    return;
                }
            }
            // A scatter alone counts as a win even with multiplier 0.
            if (outPrototype.BetWinMultiplier > 0 || outPrototype.IsBonusGame)
            {
                outPrototype.IsWin = true;
            }
            else
            {
                outPrototype.IsWin = false;
            }

            // Items 1 to Count−2 of each reel are stored reel by reel. With five items per reel
            // that is rows 1–3 and 15 entries, the layout that OsefujVyhry splits back with
            // GetRange.
            for (int valecNum = 0; valecNum < _valce.Count; valecNum++)
            {
                for (int itemNum = 1; itemNum < _valce[valecNum]._valecItems.Count - 1; itemNum++)
                {
                    outPrototype.SymbolTypes.Add(_valce[valecNum]._valecItems[itemNum]._type);
                }
            }

            WinPrototypes.Instance.AddPrototype(outPrototype, "Levels/Tigers");
        }
    }
}
