/*
 * Drives a four-reel, three-row slot level that pays on 81 lines, one for every combination of a
 * row on each reel. A spin refills the reels with random strips, then overwrites the final visible
 * symbols with a prototype chosen by bet from BrainScript, charges the bet and stops the reels one
 * after another. When the fourth reel reports its rotation finished, the visible symbols are
 * scored into _vyherneKombinacie, joker doublings and paytable multipliers are applied, and the
 * total is shown line by line or through a big/mega win popup. The flags _isSpinning,
 * _isCountingWin and _isWin are shared with the base engine and decide what the spin button does
 * on each press. Generuj runs the same scoring on 100000 random reel sets to build the prototype
 * files that live spins later draw from.
 */
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.app.specialOffer;
using Assets.Main.src.game.engines;
using Assets.Main.src.game.common;
using Assets.Main.src.game.components;
using Assets.Main.src.game.components.simulator;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Purchasing;

namespace Assets.Main.src.game.engines.multiplay81
{
    /// <summary>
    /// Prototype symbols are stored reel by reel, three per reel, so indices 0-2 belong to Valec1,
    /// 3-5 to Valec2, 6-8 to Valec3 and 9-11 to Valec4; OsefujVyhry, SpinValecSequenceComplete and
    /// VygenerujPrototype all rely on this order.
    /// </summary>
    public class Multiplay81Engine : LevelEngine
    {
        /// <summary>
        /// The four reels, left to right; Init copies them into _valce in this order and the line
        /// paths index them by position.
        /// </summary>
        public ValecScript Valec1;
        public ValecScript Valec2;
        public ValecScript Valec3;
        public ValecScript Valec4;
        /// <summary>
        /// Passed to every reel's Init as the item height.
        /// </summary>
        private int _itemHeight = 126;
        /// <summary>
        /// Winning lines of the current evaluation, rebuilt by SpocitajVyhru and Generuj;
        /// ClearWinlines and the win animations read it, and it is sorted by payline index after
        /// SpocitajLines.
        /// </summary>
        public List<Multiplay81WinLineVo> _vyherneKombinacie = new List<Multiplay81WinLineVo>();
        /// <summary>
        /// Last symbol drawn by GetRandomSelectedType, shared across all reels and calls, so the
        /// next draw can repeat it and produce runs of the same symbol.
        /// </summary>
        int _prewRandomType = 1;

        /// <summary>
        /// Fills _valce before base.Init runs; InitValce and ClearWinlines iterate _valce.
        /// </summary>
        public override void Init()
        {
            _valce = new List<ValecScript>() { Valec1, Valec2, Valec3, Valec4 };
            base.Init();
        }

        /// <summary>
        /// Nests one loop per reel, each going from row 2 down to 0, which gives 3 x 3 x 3 x 3 = 81
        /// paths; the first is {2,2,2,2}, the second {2,2,2,1} and the last {0,0,0,0}, so the last
        /// reel varies fastest. Every line gets the same colour.
        /// </summary>
        protected override void DefineLines()
        {
            // 0 1 2
            for (int row0 = 2; row0 >= 0; row0--)
            {
                for (int row1 = 2; row1 >= 0; row1--)
                {
                    for (int row2 = 2; row2 >= 0; row2--)
                    {
                        for (int row3 = 2; row3 >= 0; row3--)
                        {
                            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("00aeef"), new List<int>() { row0, row1, row2, row3 }));
                        }
                    }
                }
            }
        }

        #region ButtonEvents
        /// <summary>
        /// The button press has four outcomes, checked in order: speed up a running win count,
        /// speed up a running spin, replay the win animation of a finished win, or start a new
        /// spin.
        /// </summary>
        public override void SpinButtonClick()
        {
            base.SpinButtonClick();
			// The interactable check comes after base.SpinButtonClick, so the base handler always
			// runs even when nothing else happens.
			if (!ListaBot.SpinButton.interactable)
            {
                return;
            }

            // While wins are being counted, a press only changes the time scale, and only once the
            // win sequence has run at least 0.21 s.
            if (_isCountingWin)
            {
                if (_winAnimationSequence != null
                    && _winAnimationSequence.Elapsed(true) >= 0.21f) // Ak bola aspon jedna vyherna animacia
                {
                    RefreshTimeScale(true);
                }
                return;
            }

            // While the reels turn, a press only changes the time scale, and only if the spin
            // sequence has not yet reached its full duration.
            if (_isSpinning) // spin sa rozbehol
            {
                if (SpinSequence.Elapsed(true) < SpinSequence.Duration(true))
                {
                    RefreshTimeScale(true);
                }
                return;
            }
            if (_isWin)
            {
                ListaBot.ShowWinAnimation();
                return;
            }

            Spin();

        }

        #endregion
        /// <summary>
        /// If credits are below the bet, it stops auto-spin, triggers the no-credits offer and
        /// returns without charging. Otherwise it picks the outcome first and then charges and
        /// animates.
        /// </summary>
        private void Spin()
        {
            if (ProfileHelper.GetSoftCurrency() < _bet)
			{
				StopAutoSpin(false);

				SpecialOfferManager.Instance.ActionNoCredits();
                return;
            }
            // _isSpinning is set before the outcome is chosen, so presses during the rest of this
            // method take the speed-up branch in SpinButtonClick.
            _isSpinning = true;
            // Refills the reel strips and sets the visible result (and LastPrototype) before any
            // reel starts rotating.
            OsefujVyhry();
            AnalyticsWrapper.ReportSpinStart(ProfileHelper.GetSoftCurrency(), _bet, _isAutoSpin);

			ProfileHelper.AddExperience(ProfileHelper.GetRewardExperienceByBet(_bet), "Levels/Multiplay81");

			
			// The bet is deducted as a negative soft-currency amount after the analytics report,
			// so that report sees the balance before the charge.
			ProfileHelper.AddSoftCurrency(-_bet, "SLOT_SPIN", false);
			ProfileHelper.ReportSpin("SlotDefMultiplay");

			RefreshButtons();

			// odtial efekty
            SoundManager.PlaySFX(SoundModel.Instance.ValecSpining);
			// All four reels start together; the sequence below stops them one by one.
			Valec1.Rotate(13);
			Valec2.Rotate(13);
			Valec3.Rotate(13);
			Valec4.Rotate(13);

			// Stop times accumulate: Valec1 at 0.8 s, Valec2 at 0.95 s, Valec3 at 1.1 s and Valec4
			// at 1.25 s. Valec4 stops last, and its finish signal ends the spin.
			float currTime = 0f;
			SpinSequence = DOTween.Sequence();
			SpinSequence.SetId(TweensId);
			currTime += 0.8f;
			SpinSequence.InsertCallback(currTime, new TweenCallback(delegate()
			{
				Valec1.Stop();
			}));
			currTime += 0.15f;
			SpinSequence.InsertCallback(currTime, new TweenCallback(delegate()
			{
				Valec2.Stop();
			}));
			currTime += 0.15f;
			SpinSequence.InsertCallback(currTime, new TweenCallback(delegate()
			{
				Valec3.Stop();
			}));
			currTime += 0.15f;
			SpinSequence.InsertCallback(currTime, new TweenCallback(delegate()
			{
				Valec4.Stop();
			}));

		}

        /// <summary>
        /// Listener attached to every reel's SignalRotationFinished. For the reel that finished, it
        /// checks that reel's three prototype symbols in LastPrototype and plays the matching joker
        /// sound if any of them is a Joker.
        /// </summary>
        private void SpinValecSequenceComplete(ValecScript valec)
        {
            if (valec == Valec1)
            {
                // The index triples follow the reel-major order: reel 1 reads 0-2, reel 2 reads
                // 3-5, reel 3 reads 6-8 and reel 4 reads 9-11.
                if (((LastPrototype as WinPrototypeVo).SymbolTypes[0] == Multiplay81Symbols.Joker
                    || (LastPrototype as WinPrototypeVo).SymbolTypes[1] == Multiplay81Symbols.Joker
                    || (LastPrototype as WinPrototypeVo).SymbolTypes[2] == Multiplay81Symbols.Joker))
                {
                    SoundManager.PlaySFX(SoundModel.Instance.MultiplayPadolJokerLine1);
                }
            }
            if (valec == Valec2)
            {
			    if (((LastPrototype as WinPrototypeVo).SymbolTypes[3] == Multiplay81Symbols.Joker
				    || (LastPrototype as WinPrototypeVo).SymbolTypes[4] == Multiplay81Symbols.Joker
				    || (LastPrototype as WinPrototypeVo).SymbolTypes[5] == Multiplay81Symbols.Joker))
				{
					SoundManager.PlaySFX(SoundModel.Instance.MultiplayPadolJokerLine2);
				}
			}
			if (valec == Valec3)
			{
                if (((LastPrototype as WinPrototypeVo).SymbolTypes[6] == Multiplay81Symbols.Joker
                    || (LastPrototype as WinPrototypeVo).SymbolTypes[7] == Multiplay81Symbols.Joker
                    || (LastPrototype as WinPrototypeVo).SymbolTypes[8] == Multiplay81Symbols.Joker))
                {
                    SoundManager.PlaySFX(SoundModel.Instance.MultiplayPadolJokerLine3);
                }
            }
            if (valec == Valec4)
            {
                if (((LastPrototype as WinPrototypeVo).SymbolTypes[9] == Multiplay81Symbols.Joker
                    || (LastPrototype as WinPrototypeVo).SymbolTypes[10] == Multiplay81Symbols.Joker
                    || (LastPrototype as WinPrototypeVo).SymbolTypes[11] == Multiplay81Symbols.Joker))
                {
                    SoundManager.PlaySFX(SoundModel.Instance.MultiplayPadolJokerLine4);
                }
                // Only the fourth reel's finish triggers scoring; it is scheduled last in Spin, so
                // the other reels have already stopped.
                OnSpinComplete();
			}
        }

        /// <summary>
        /// Scoring runs before _isSpinning is cleared, so _isCountingWin is already set when the
        /// button becomes usable again.
        /// </summary>
        private void OnSpinComplete()
        {

            RefreshTimeScale(false);
            SpocitajVyhru();
            _isSpinning = false;
			RefreshButtons();

        }

        /// <summary>
        /// Each reel gets the same item prefab path, the 126 item height and the value 3.
        /// </summary>
        protected override void InitValce(bool isGeneratorMode = false)
        {
            Valec1.Init("ValecItems/Multiplay81ValecItem", _itemHeight, 3);
            Valec2.Init("ValecItems/Multiplay81ValecItem", _itemHeight, 3);
            Valec3.Init("ValecItems/Multiplay81ValecItem", _itemHeight, 3);
            Valec4.Init("ValecItems/Multiplay81ValecItem", _itemHeight, 3);

            foreach (ValecScript valec in _valce)
            {
                // A listener is added on every call, so each call adds one more subscription per
                // reel.
                valec.SignalRotationFinished.AddListener(SpinValecSequenceComplete);
            }
        }

        /// <summary>
        /// Gives each reel a 40-symbol rotation strip and three random final symbols. Every draw
        /// uses a 90% chance of picking a new symbol, and at most one Joker appears per list.
        /// </summary>
        protected override void NaplnValce()
        {
            int itemsCount = 40;
            List<int> itemsTypes = new List<int>();

            for (int j = 0; j < itemsCount; j++)
            {
                itemsTypes.Add(GetRandomSelectedType(itemsTypes, 90));
            }
            Valec1._rotateItemsTypes = itemsTypes;

            itemsTypes = new List<int>();
            for (int j = 0; j < itemsCount; j++)
            {
                itemsTypes.Add(GetRandomSelectedType(itemsTypes, 90));
            }
            Valec2._rotateItemsTypes = itemsTypes;

            itemsTypes = new List<int>();
            for (int j = 0; j < itemsCount; j++)
            {
                itemsTypes.Add(GetRandomSelectedType(itemsTypes, 90));
            }
            Valec3._rotateItemsTypes = itemsTypes;

            itemsTypes = new List<int>();
            for (int j = 0; j < itemsCount; j++)
            {
                itemsTypes.Add(GetRandomSelectedType(itemsTypes, 90));
            }
            Valec4._rotateItemsTypes = itemsTypes;
            // These random final symbols stay visible only if OsefujVyhry gets no usable
            // prototype; otherwise they are replaced.
            List<int> lastItems = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                lastItems.Add(GetRandomSelectedType(lastItems, 90));
            }
            Valec1.SetLastItems(lastItems);
            lastItems = new List<int>();

            for (int i = 0; i < 3; i++)
            {
                lastItems.Add(GetRandomSelectedType(lastItems, 90));
            }
            Valec2.SetLastItems(lastItems);
            lastItems = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                lastItems.Add(GetRandomSelectedType(lastItems, 90));
            }
            Valec3.SetLastItems(lastItems);
            lastItems = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                lastItems.Add(GetRandomSelectedType(lastItems, 90));
            }
            Valec4.SetLastItems(lastItems);
        }

        /// <summary>
        /// Chooses the spin's result. It refills the reels, asks BrainScript for a prototype for
        /// the current bet, lets test flags replace it, and then pushes the prototype's 12 symbols
        /// onto the reels as their final items.
        /// </summary>
        private void OsefujVyhry()
        {
            NaplnValce();

            WinPrototypeVo vo = BrainScript.Instance.GetWinPrototypeVoByBet(_bet, "Levels/Multiplay81") as WinPrototypeVo;
			// Test override that asks for a feature-game prototype for the level; the log notes
			// that this level has no feature game.
			if (LevelEngineBoss.Instance._testZadelFeatureGame)
			{
				// Multiplay je Wild! nema featurovku, default je WILD! WILD! WILD!
				vo = BrainScript.Instance.GetFeatureGamePrototypeByLevelId(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId) as WinPrototypeVo;
				Debug.LogError("Multiplay nema Fíčurovku - davam megawin");
			}

			// Test override that forces a win multiplier. If the requested value is not in
			// WantedMultiplierMultiplay81, it falls back to the first listed value and logs the
			// allowed ones separated by ";".
			if (LevelEngineBoss.Instance._testZadelNasobok)
			{
				float nasobok = LevelEngineBoss.Instance._testNasobok;
				if (WinPrototypes.Instance.WantedMultiplierMultiplay81.IndexOf(nasobok) == -1)
				{
					nasobok = WinPrototypes.Instance.WantedMultiplierMultiplay81[0];
					string ps = string.Join(";", WinPrototypes.Instance.WantedMultiplierMultiplay81.Select(x => x.ToString()).ToArray());
					Debug.LogError(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId + " nema taky nasoobok definovany! su definovane tieto:" + ps);
				}
				vo = WinPrototypes.Instance.GetRandomByWinMultiplier(nasobok, "Levels/Multiplay81") as WinPrototypeVo;
			}

            // With a null prototype or one with fewer than 12 symbols, the reels keep the random
            // final items from NaplnValce and LastPrototype keeps its previous value.
            if (vo != null && vo.SymbolTypes.Count >= 12)
            {
                Valec1.SetLastItems(vo.SymbolTypes.GetRange(0, 3).ToList());
                Valec2.SetLastItems(vo.SymbolTypes.GetRange(3, 3).ToList());
                Valec3.SetLastItems(vo.SymbolTypes.GetRange(6, 3).ToList());
                Valec4.SetLastItems(vo.SymbolTypes.GetRange(9, 3).ToList());
                LastPrototype = vo;
            }

        }

        /// <summary>
        /// Unity's integer Random.Range excludes the upper bound, so this returns 1 to 8, which
        /// covers every symbol including Joker (8).
        /// </summary>
        private int GetRandomType()
        {
            int n = UnityEngine.Random.Range(1, 9);
            return n;
        }

        /// <summary>
        /// Returns 1 to 6, Ceresna through Melon; it never gives Sedma or Joker, so it is used to
        /// replace a second Joker.
        /// </summary>
        private int GetRandomFruitType()
        {
            int n = UnityEngine.Random.Range(1, 7);
            return n;
        }

        /// <summary>
        /// Draws the next symbol for a list. It keeps the previous symbol unless a roll of 0-99
        /// falls below pravdepodobnostZmeny, and swaps a Joker for a fruit when valecSymbols
        /// already holds a Joker.
        /// </summary>
        private int GetRandomSelectedType(List<int> valecSymbols, int pravdepodobnostZmeny = 50)
        {
            int type = _prewRandomType;
            // With the value 90, 90 of the 100 possible rolls pick a fresh symbol and the other 10
            // repeat _prewRandomType.
            if (UnityEngine.Random.Range(0, 100) < pravdepodobnostZmeny)
            {
                type = GetRandomType();

            }

            bool check = true;
            // The replacement from GetRandomFruitType is never a Joker, so the loop runs at most
            // twice. Example: valecSymbols = [3, 8] and the draw is 8, so it is replaced by a
            // value from 1 to 6. With an empty list, a drawn 8 is kept.
            while (check && type == Multiplay81Symbols.Joker)
            {
                check = false;
                foreach (int symbol in valecSymbols)
                {
                    if (symbol == 8)
                    {
                        check = true;
                        type = GetRandomFruitType();
                    }
                }
            }

            // The result, including any Joker replacement, becomes the base for the next draw on
            // any reel.
            _prewRandomType = type;
            return type;
        }

        /// <summary>
        /// Scores the stopped reels. It finds the winning lines, applies the multipliers, sums the
        /// payout, and then picks the basic line-by-line display or the big-win path from the win
        /// type the base class sets.
        /// </summary>
        private void SpocitajVyhru()
        {
            _isCountingWin = true;
            _vyherneKombinacie = new List<Multiplay81WinLineVo>();

            SpocitajLines();
            RecountMultipliers();

            _totalWin = 0;
            _totalWinMultiplier = 0;
            foreach (Multiplay81WinLineVo vyhra in _vyherneKombinacie)
            {
                // Each line pays the bet times its multiplier, truncated to a whole number by the
                // long cast; the float goes through decimal, which keeps about seven significant
                // digits, before the double product. Example: bet 100 on a 4-item Hrozno line with
                // one joker gives 100 x 8 = 800.
                _totalWin += (long)(_bet * (double)(decimal)vyhra._betWinMultiplier);
                _totalWinMultiplier += vyhra._betWinMultiplier;
            }

            // RefreshWinType runs after _totalWin and _totalWinMultiplier are final, since it is
            // the step that sets _winType.
            _isWin = _totalWin > 0;
            RefreshWinType();

            if (_winType == LevelEngine.WIN_TYPE_BASIC)
            {
                ZobrazVyherneKombinacie();
                PrepareRiskButton();
            }
            else
            {
                // The shake and the item flares start at 0 s; for big and mega wins the popup is
                // scheduled 2.1 s later.
                SoundManager.PlaySFX(SoundModel.Instance.MegaWinStart, false, 0f, 0.5f);
                float currTime = 0;
                Sequence showWinCombinationsSequence = DOTween.Sequence();
                showWinCombinationsSequence.SetId(TweensId);

                showWinCombinationsSequence.InsertCallback(currTime, new TweenCallback(delegate ()
                {
                    AnimationHelper.PlayAnimation(this.gameObject, ShakeAnimationId);

                }));

                showWinCombinationsSequence.InsertCallback(currTime, new TweenCallback(ShowBigWinAnimationsOnItems));
                currTime += 2.1f;
                // Auto-spin is stopped right away, before the popup appears.
                if (_winType == LevelEngine.WIN_TYPE_BIG_WIN)
                {
                    StopAutoSpin(_isAutoSpin);

                    showWinCombinationsSequence.InsertCallback(currTime, new TweenCallback(delegate ()
                    {
                        ScreenHolder.Instance.ShowScreen("BigWinPopup");
                    }));
                }
                else if (_winType == LevelEngine.WIN_TYPE_MEGA_WIN)
                {

                    StopAutoSpin(_isAutoSpin);

                    showWinCombinationsSequence.InsertCallback(currTime, new TweenCallback(delegate ()
                    {
                        ScreenHolder.Instance.ShowScreen("MegaWinPopup");
                    }));
                }
                else
                {

                    // Win types other than basic, big and mega stop auto-spin and set the spin
                    // button's state to 1.
                    StopAutoSpin(false);
                    ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(1);

                }
            }
        }

        /// <summary>
        /// Plays the flare and corner animations on every item of every winning line; an item
        /// shared by several lines is animated once per line.
        /// </summary>
        private void ShowBigWinAnimationsOnItems()
        {
            foreach (Multiplay81WinLineVo line in _vyherneKombinacie)
            {
                foreach (Multiplay81ValecItemScript item in line._items)
                {
                    item.AnimateBigFlare();
                    item.AnimateCorner();
                }
            }

        }

        /// <summary>
        /// Runs two passes over all 81 lines. The first records every four-symbol win; the second
        /// records three-symbol wins on reels 1-3 for lines that were not four-symbol wins, and
        /// drops repeats through AddWinLineToList.
        /// </summary>
        private void SpocitajLines()
        {

            for (int linka = 0; linka < linesList.Count; linka++)
            {
                // A path row r reads item r + 1, because the visible rows sit at indices 1-3 of
                // each reel's _valecItems, the same range VygenerujPrototype reads.
                Multiplay81ValecItemScript itemZoZacKoncom1 = Valec1._valecItems[linesList[linka].Path[0] + 1].Item.GetComponent<Multiplay81ValecItemScript>();
                Multiplay81ValecItemScript itemZoZacKoncom1a = Valec2._valecItems[linesList[linka].Path[1] + 1].Item.GetComponent<Multiplay81ValecItemScript>();
                Multiplay81ValecItemScript itemZoZacKoncom1b = Valec3._valecItems[linesList[linka].Path[2] + 1].Item.GetComponent<Multiplay81ValecItemScript>();
                Multiplay81ValecItemScript itemZoZacKoncom1c = Valec4._valecItems[linesList[linka].Path[3] + 1].Item.GetComponent<Multiplay81ValecItemScript>();

                int cislo = 0;
                Multiplay81WinLineVo lineVyhra = new Multiplay81WinLineVo();

                // The line's symbol is the first non-Joker from the left, and it is Joker only
                // when all four are jokers. Example: J, J, 5, x gives 5.
                if (itemZoZacKoncom1._type != Multiplay81Symbols.Joker)
                {
                    cislo = itemZoZacKoncom1._type;
                }
                else if (itemZoZacKoncom1a._type != Multiplay81Symbols.Joker)
                {
                    cislo = itemZoZacKoncom1a._type;
                }
                else if (itemZoZacKoncom1b._type != Multiplay81Symbols.Joker)
                {
                    cislo = itemZoZacKoncom1b._type;
                }
                else
                {
                    cislo = itemZoZacKoncom1c._type;
                }

                // Each reel must show the line symbol or a Joker; all four passing makes a
                // four-item line.
                if (itemZoZacKoncom1._type == cislo || itemZoZacKoncom1._type == Multiplay81Symbols.Joker)
                {
                    if (itemZoZacKoncom1a._type == cislo || itemZoZacKoncom1a._type == Multiplay81Symbols.Joker)
                    {
                        if (itemZoZacKoncom1b._type == cislo || itemZoZacKoncom1b._type == Multiplay81Symbols.Joker)
                        {
                            if (itemZoZacKoncom1c._type == cislo || itemZoZacKoncom1c._type == Multiplay81Symbols.Joker)
                            {

                                lineVyhra._lineNumber = linka;
                                lineVyhra._items.Add(itemZoZacKoncom1);
                                lineVyhra._items.Add(itemZoZacKoncom1a);
                                lineVyhra._items.Add(itemZoZacKoncom1b);
                                lineVyhra._items.Add(itemZoZacKoncom1c);
                                lineVyhra._symbolType = cislo;
                                _vyherneKombinacie.Add(lineVyhra);
                            }
                        }
                    }
                }
            }

            // Second pass for three-symbol wins. Here the line symbol still comes from the first
            // non-Joker of all four reels, so J, J, J, x always becomes a four-item win in the
            // first pass.
            for (int linka = 0; linka < linesList.Count; linka++)
            {
                Multiplay81ValecItemScript itemZoZacKoncom1 = Valec1._valecItems[linesList[linka].Path[0] + 1].Item.GetComponent<Multiplay81ValecItemScript>();
                Multiplay81ValecItemScript itemZoZacKoncom1a = Valec2._valecItems[linesList[linka].Path[1] + 1].Item.GetComponent<Multiplay81ValecItemScript>();
                Multiplay81ValecItemScript itemZoZacKoncom1b = Valec3._valecItems[linesList[linka].Path[2] + 1].Item.GetComponent<Multiplay81ValecItemScript>();
                Multiplay81ValecItemScript itemZoZacKoncom1c = Valec4._valecItems[linesList[linka].Path[3] + 1].Item.GetComponent<Multiplay81ValecItemScript>();

                int cislo = 0;
                Multiplay81WinLineVo lineVyhra = new Multiplay81WinLineVo();

                if (itemZoZacKoncom1._type != Multiplay81Symbols.Joker)
                {
                    cislo = itemZoZacKoncom1._type;
                }
                else if (itemZoZacKoncom1a._type != Multiplay81Symbols.Joker)
                {
                    cislo = itemZoZacKoncom1a._type;
                }
                else if (itemZoZacKoncom1b._type != Multiplay81Symbols.Joker)
                {
                    cislo = itemZoZacKoncom1b._type;
                }
                else
                {
                    cislo = itemZoZacKoncom1c._type;
                }

                // Lines already paid as four-symbol wins are skipped so they are not counted again
                // as three-symbol wins.
                if ((itemZoZacKoncom1._type == cislo || itemZoZacKoncom1._type == Multiplay81Symbols.Joker)
                    && (itemZoZacKoncom1a._type == cislo || itemZoZacKoncom1a._type == Multiplay81Symbols.Joker)
                    && (itemZoZacKoncom1b._type == cislo || itemZoZacKoncom1b._type == Multiplay81Symbols.Joker)
                    && (itemZoZacKoncom1c._type == cislo || itemZoZacKoncom1c._type == Multiplay81Symbols.Joker))
                {
                    continue;
                }

                if (itemZoZacKoncom1._type == cislo || itemZoZacKoncom1._type == Multiplay81Symbols.Joker)
                {
                    if (itemZoZacKoncom1a._type == cislo || itemZoZacKoncom1a._type == Multiplay81Symbols.Joker)
                    {
                        if (itemZoZacKoncom1b._type == cislo || itemZoZacKoncom1b._type == Multiplay81Symbols.Joker)
                        {
                            lineVyhra._lineNumber = linka;
                            lineVyhra._items.Add(itemZoZacKoncom1);
                            lineVyhra._items.Add(itemZoZacKoncom1a);
                            lineVyhra._items.Add(itemZoZacKoncom1b);
                            lineVyhra._symbolType = cislo;
                            // Up to three paths share the same three cells on reels 1-3 and differ
                            // only on reel 4, so this call keeps one line per cell triple.
                            AddWinLineToList(lineVyhra);
                        }
                    }
                }
            }

            // Three-symbol lines were appended after all four-symbol lines; sorting by payline
            // index interleaves them. Each payline index appears at most once.
            _vyherneKombinacie.Sort((Multiplay81WinLineVo x, Multiplay81WinLineVo y) => x._lineNumber.CompareTo(y._lineNumber));
        }

        /// <summary>
        /// A three-item line is rejected if any line already in the list has the same first three
        /// item objects. That includes a four-item line, so paths that share a four-item win's
        /// first three cells add no three-item win. When only three-item lines share a triple, the
        /// lowest payline index is kept.
        /// </summary>
        private void AddWinLineToList(Multiplay81WinLineVo winline)
        {
            if (winline._items.Count == 3)
            {
                foreach (Multiplay81WinLineVo vyhra in _vyherneKombinacie)
                {
                    if (vyhra._items[0] == winline._items[0] && vyhra._items[1] == winline._items[1] && vyhra._items[2] == winline._items[2])
                    {
                        return;
                    }
                }
            }
            _vyherneKombinacie.Add(winline);
        }

        /// <summary>
        /// Sets each line's joker multiplier to 2 raised to the number of jokers among its items
        /// and then computes its bet multiplier. Example: two jokers give 4.
        /// </summary>
        private void RecountMultipliers()
        {
            foreach (Multiplay81WinLineVo vyhra in _vyherneKombinacie)
            {
                // Reset to 1 on each call, because the same line objects may be counted again.
                vyhra._jokerMultiplier = 1;
                foreach (Multiplay81ValecItemScript item in vyhra._items)
                {
                    if (item._type == Multiplay81Symbols.Joker)
                    {
                        vyhra._jokerMultiplier *= 2;
                    }
                }
                CountBetMultiplierInWinline(vyhra);
            }
        }

        /// <summary>
        /// Schedules one AnimateWinLine call per winning line, starting at 0.2 s, followed by a
        /// final call that finishes the count.
        /// </summary>
        protected override void ZobrazVyherneKombinacie()
        {
            _winAnimationSequence = DOTween.Sequence();
            _winAnimationSequence.SetId(TweensId);

            float currTime = 0.2f;
            for (int vyherneX = 0; vyherneX < _vyherneKombinacie.Count; vyherneX++)
            {
                // The loop index is copied into a local because the lambdas share a single
                // for-loop variable; without the copy, every callback would see the final count.
                int lineNumber = vyherneX;
                _winAnimationSequence.InsertCallback(currTime, new TweenCallback(delegate ()
                {
                    AnimateWinLine(lineNumber);

                }));

                // Each line takes 1 s, plus 1.8 s if it has a joker, plus extra time by symbol and
                // length. Example: a four-item Melon line with one joker moves the next line back
                // by 1 + 1.8 + 1.6 = 4.4 s.
                currTime += 1f;

                if (_vyherneKombinacie[vyherneX]._jokerMultiplier > 1f)
                {
                    currTime += 1.8f;
                }
                // Lines whose symbol is Joker get no symbol-based extra time.
                if (_vyherneKombinacie[vyherneX]._items.Count == 3)
                {
                    if (_vyherneKombinacie[vyherneX]._symbolType == Multiplay81Symbols.Ceresna
                        || _vyherneKombinacie[vyherneX]._symbolType == Multiplay81Symbols.Citron
                        || _vyherneKombinacie[vyherneX]._symbolType == Multiplay81Symbols.Pomaranc
                        || _vyherneKombinacie[vyherneX]._symbolType == Multiplay81Symbols.Slivka)
                    {
                        currTime += 0.6f;
                    }
                    else if (_vyherneKombinacie[vyherneX]._symbolType == Multiplay81Symbols.Hrozno || _vyherneKombinacie[vyherneX]._symbolType == Multiplay81Symbols.Melon)
                    {
                        currTime += 0.6f;
                    }
                    else if (_vyherneKombinacie[vyherneX]._symbolType == Multiplay81Symbols.Sedma)
                    {
                        currTime += 2.1f;
                    }
                }
                else if (_vyherneKombinacie[vyherneX]._items.Count == 4)
                {
                    if (_vyherneKombinacie[vyherneX]._symbolType == Multiplay81Symbols.Ceresna
                        || _vyherneKombinacie[vyherneX]._symbolType == Multiplay81Symbols.Citron
                        || _vyherneKombinacie[vyherneX]._symbolType == Multiplay81Symbols.Pomaranc
                        || _vyherneKombinacie[vyherneX]._symbolType == Multiplay81Symbols.Slivka)
                    {
                        currTime += 1.2f;
                    }
                    else if (_vyherneKombinacie[vyherneX]._symbolType == Multiplay81Symbols.Hrozno || _vyherneKombinacie[vyherneX]._symbolType == Multiplay81Symbols.Melon)
                    {
                        currTime += 1.6f;
                    }
                    else if (_vyherneKombinacie[vyherneX]._symbolType == Multiplay81Symbols.Sedma)
                    {
                        currTime += 2.1f;
                    }
                }

            }

            _winAnimationSequence.InsertCallback(currTime, new TweenCallback(delegate ()
			{
				ZobrazVyherneKombinacieComplete();
			}));

        }

        /// <summary>
        /// lineNumber is a position in _vyherneKombinacie, not the line's payline index. It clears
        /// the previous highlight, animates each item with its position and the line length, and
        /// adds the line's payout to the running win shown in the bottom bar.
        /// </summary>
        private void AnimateWinLine(int lineNumber)
        {
            // ClearWinlines without true calls SetIsDisabled(true) on every item before the
            // current line's items are animated.
            ClearWinlines();
            Multiplay81WinLineVo line = _vyherneKombinacie[lineNumber];
            for (int i = 0; i < line._items.Count; i++)
            {
                line._items[i].Animate(line._symbolType, (int)line._jokerMultiplier, i, line._items.Count);
            }
            // After ZobrazVyherneKombinacieComplete clears _isCountingWin, a late callback still
            // animates the line but does not add to _currentWin.
            if (_isCountingWin)
            { // ak sa stihol co cakol tak zavolaj koniec
                // Uses the same truncation as _totalWin in SpocitajVyhru, so the running count
                // matches the total once all lines have played.
                _currentWin += (long)(_bet * (double)(decimal)line._betWinMultiplier);
                ListaBot.RefreshWin(true, 0.4f);
                ListaBot.AnimationWinPlay(lineNumber, _vyherneKombinacie.Count, _totalWinMultiplier);
            }
        }

        /// <summary>
        /// Paytable: Ceresna, Citron, Pomaranc and Slivka pay 1 for three and 2 for four; Hrozno
        /// and Melon pay 2 and 4; Sedma pays 5 and 10. Each value is multiplied by the joker
        /// multiplier. Example: a three-item Sedma line with one joker pays 5 x 2 = 10.
        /// </summary>
        private void CountBetMultiplierInWinline(Multiplay81WinLineVo winline)
        {
            float multiplier = 1;
            switch (winline._symbolType)
            {
                case Multiplay81Symbols.Ceresna:
                case Multiplay81Symbols.Citron:
                case Multiplay81Symbols.Pomaranc:
                case Multiplay81Symbols.Slivka:
                    if (winline._items.Count == 3)
                    {
                        multiplier = 1 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 4)
                    {
                        multiplier = 2 * winline._jokerMultiplier;
                    }

                    break;
                case Multiplay81Symbols.Hrozno:
                case Multiplay81Symbols.Melon:
                    if (winline._items.Count == 3)
                    {
                        multiplier = 2 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 4)
                    {
                        multiplier = 4 * winline._jokerMultiplier;
                    }
                    break;
                case Multiplay81Symbols.Sedma:
                    if (winline._items.Count == 3)
                    {
                        multiplier = 5 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 4)
                    {
                        multiplier = 10 * winline._jokerMultiplier;
                    }
                    break;
            }
            // Joker-symbol lines and any other unlisted case keep a flat 1, with no joker
            // doubling.
            winline._betWinMultiplier = multiplier;
        }

        /// <summary>
        /// Ends the line-by-line count. It stops the bar animation, runs the shared post-spin
        /// actions, offers the gamble button after a basic win, clears the counting state, and
        /// re-enables all items.
        /// </summary>
        protected override void ZobrazVyherneKombinacieComplete(bool winAnimationSequenceWasKilled = false)
        {
            _winAnimationSequence = null;

            ListaBot.AnimationWinStop();
            AfterEverySpinActions(false, false, winAnimationSequenceWasKilled);
            if (_isWin && _winType == LevelEngine.WIN_TYPE_BASIC)
            {
				SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
				ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
			}
			_isCountingWin = false;
            RefreshTimeScale(false);

            ClearWinlines(true);
            // Auto-spin continues by pressing the spin button again, but not when the win sequence
            // was killed.
            if (_isAutoSpin && !winAnimationSequenceWasKilled)
            {
                SpinButtonClick();
            }

        }

        /// <summary>
        /// Stops the animations of all current win items and sets the disabled flag on items 0-4 of
        /// each reel: on when the argument is false, off when it is true.
        /// </summary>
        private void ClearWinlines(bool isTotalClear = false)
        {
            foreach (Multiplay81WinLineVo line in _vyherneKombinacie)
            {
                foreach (Multiplay81ValecItemScript item in line._items)
                {
                    item.StopAnimation();
                }
            }
            foreach (ValecScript valec in _valce)
            {
                for (int i = 0; i < 5; i++)
                {
                    valec._valecItems[i].Item.GetComponent<Multiplay81ValecItemScript>().SetIsDisabled(!isTotalClear);
                }
            }
            HighlightLine.SetVisible(false);
        }

        /// <summary>
        /// Generator variant of NaplnValce. It reseeds _prewRandomType, gives each reel a 5-symbol
        /// strip, and hands the same three-symbol list, drawn with the default 50 change, to all
        /// four reels as final items.
        /// </summary>
        private void NaplnValceDebug()
        {
            List<int> itemsTypes = new List<int>();
            _prewRandomType = GetRandomType();
            int pravdepodobnostZmeny = 90;

            for (int j = 0; j < 5; j++)
            {
                itemsTypes.Add(GetRandomSelectedType(itemsTypes, pravdepodobnostZmeny));
            }
            Valec1._rotateItemsTypes = itemsTypes;

            itemsTypes = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                itemsTypes.Add(GetRandomSelectedType(itemsTypes, pravdepodobnostZmeny));
            }
            Valec2._rotateItemsTypes = itemsTypes;

            itemsTypes = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                itemsTypes.Add(GetRandomSelectedType(itemsTypes, pravdepodobnostZmeny));
            }
            Valec3._rotateItemsTypes = itemsTypes;

            itemsTypes = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                itemsTypes.Add(GetRandomSelectedType(itemsTypes, pravdepodobnostZmeny));
            }
            Valec4._rotateItemsTypes = itemsTypes;
            List<int> lastItems = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                lastItems.Add(GetRandomSelectedType(lastItems));
            }
            Valec1.SetLastItems(lastItems);
            Valec2.SetLastItems(lastItems);
            Valec3.SetLastItems(lastItems);
            Valec4.SetLastItems(lastItems);
        }


        /// <summary>
        /// Batch generator. For each of the 100000 rounds it refills and reinitializes the reels,
        /// scores the visible symbols exactly as a live spin does, and records the result as a
        /// prototype; it then writes and logs the binary prototype files for this level.
        /// </summary>
        [ShowAsButton]
        private void Generuj()
        {
            for (int i = 0; i < 100000; i++)
            {
                NaplnValceDebug();
                InitValce();

                _vyherneKombinacie = new List<Multiplay81WinLineVo>();

                SpocitajLines();
                RecountMultipliers();

                VygenerujPrototype();
            }

            WinPrototypes.Instance.GenerateBinaryFilesByLevelId(new string[] { "Levels/Multiplay81" });
			WinPrototypes.Instance.Logguj("Levels/Multiplay81");
		}

        /// <summary>
        /// Turns the scored reels into a WinPrototypeVo. BetWinMultiplier is the sum of the line
        /// multipliers and IsWin is true when there is at least one line.
        /// </summary>
        private void VygenerujPrototype()
        {
            WinPrototypeVo prototyp = new WinPrototypeVo();
            prototyp.BetWinMultiplier = 0;
            prototyp.IsWin = _vyherneKombinacie.Count >= 1;
            foreach (Multiplay81WinLineVo vyhra in _vyherneKombinacie)
            {
                prototyp.BetWinMultiplier += vyhra._betWinMultiplier;
                // Any line whose symbol is Joker, meaning four jokers, makes the method return
                // before AddPrototype, so such results are never stored.
                if (vyhra._symbolType == Multiplay81Symbols.Joker)
                {
                    return;
                }
            }
            // Items 1 to Count-2 of each reel, three per reel when a reel holds five items, are
            // stored in reel order; this gives the 12-entry layout that OsefujVyhry slices into
            // groups of three.
            for (int v = 0; v < _valce.Count; v++) // 4 valce
            {
                for (int i = 1; i < _valce[v]._valecItems.Count - 1; i++) // 3 symboly na valci
                {
                    prototyp.SymbolTypes.Add(_valce[v]._valecItems[i]._type);
                }
            }
            WinPrototypes.Instance.AddPrototype(prototyp, "Levels/Multiplay81");
        }

    }
	
	/// <summary>
	/// Symbol ids 1-8. Joker is 8, the value GetRandomSelectedType compares against directly.
	/// GetRandomFruitType covers only ids 1-6.
	/// </summary>
	public static class Multiplay81Symbols
	{

		/// <summary>
		/// Returns the constant's name for ids 1-8 and "invalid symbol" for any other value.
		/// </summary>
		public static string GetSymbolString(int symbol)
		{


			switch (symbol)
			{
				case Multiplay81Symbols.Ceresna:
					return "Ceresna";
				case Multiplay81Symbols.Citron:
					return "Citron";
				case Multiplay81Symbols.Pomaranc:
					return "Pomaranc";
				case Multiplay81Symbols.Slivka:
					return "Slivka";
				case Multiplay81Symbols.Hrozno:
					return "Hrozno";
				case Multiplay81Symbols.Melon:
					return "Melon";
				case Multiplay81Symbols.Sedma:
					return "Sedma";
				case Multiplay81Symbols.Joker:
					return "Joker";
				default:
					return "invalid symbol";
			}


		}
		public const int Ceresna =1;
		public const int Citron =2;
		public const int Pomaranc =3;
		public const int Slivka =4;
		public const int Hrozno =5;
		public const int Melon =6;
		public const int Sedma = 7;
		public const int Joker = 8;
		

	}
}
