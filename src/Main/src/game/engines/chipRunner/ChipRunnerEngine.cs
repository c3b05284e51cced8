using System;
using ChipRunnerSymbol = Assets.Main.src.game.engines.chipRunner.ChipRunnerSymbols;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.game.common;
using Assets.Main.src.app.screens.levelScreen;
using Assets.External_Assets.Utils;
using Assets.Main.src.game.components.simulator;
using Assets.Main.src.game.components;
using Assets.Main.src.app.specialOffer;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;

namespace Assets.Main.src.game.engines.chipRunner
{
	public class ChipRunnerEngine : LevelEngine
	{

		//referencie na valce
		public ValecScript Valec1;
		public ValecScript Valec2;
		public ValecScript Valec3;

		private int _itemWidth = 218;
		private int _itemHeight = 124;

		public List<ChipRunnerWinLineVo> _vyherneKombinacie = new List<ChipRunnerWinLineVo>();


		private bool _isChipChance = false;
		private int _prewRandomType = 1;
		public ChipRunnerLineSelector _ChipRunnerLineSelector;
		public ChipRunnerFeatureGame ChipRunnerFeatureGameScript;

		public override void Init()
		{
			_valce = new List<ValecScript> { Valec1, Valec2, Valec3 };
			ChipRunnerFeatureGameScript.gameObject.transform.SetAsLastSibling();
			base.Init();
		}

		protected override void DefineLines()
		{
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("520169"), new List<int> { 1, 1, 1 })); 	// line 0
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("520169"), new List<int> { 2, 2, 2 })); 	// line 1
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("520169"), new List<int> { 0, 0, 0 }));  // line 2
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("520169"), new List<int> { 2, 1, 0 }));	// line 3
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("520169"), new List<int> { 0, 1, 2 }));  // line 4
		}		

		public override void SpinButtonClick()
		{
			base.SpinButtonClick();
			if (!ListaBot.SpinButton.interactable) return;

			if (_isCountingWin)
			{
				// During win counting a tap only speeds up the sequence once it has run at least
				// 0.21 s.
				if ((_winAnimationSequence != null) && (_winAnimationSequence.Elapsed(true) >= 0.21f))
					RefreshTimeScale(true);
			}
			else if (_isSpinning)
			{
				// While reels are still within the stop schedule a tap speeds them up instead of
				// starting a new spin.
				if (SpinSequence.Elapsed(true) < SpinSequence.Duration(true))
					RefreshTimeScale(true);
			}
			else if (_isWin)
				ListaBot.ShowWinAnimation();
			else
				Spin();
		}

		// povodny spin
		private void Spin()
		{
			// zadok na dobehnutie autospinu ak bude autospin - v opacnom pripade nic nespravi a vrati false
			if (ProfileHelper.GetSoftCurrency() < _bet)
			{
				StopAutoSpin();
				SpecialOfferManager.Instance.ActionNoCredits();
				return;
			}

			_isSpinning = true;
			OsefujVyhry();
			AnalyticsWrapper.ReportSpinStart(ProfileHelper.GetSoftCurrency(), _bet, _isAutoSpin);

			ProfileHelper.AddExperience(ProfileHelper.GetRewardExperienceByBet(_bet), "Levels/ChipRunner");
			// The bet is charged after the outcome is chosen in OsefujVyhry and the spin start is
			// reported, so the reported balance is the one before the charge.
			ProfileHelper.AddSoftCurrency(-_bet, "SLOT_SPIN");
			ProfileHelper.ReportSpin("SlotDefChipRunner");
			RefreshButtons();

			// pusti zvuk rolovania buba
			SoundManager.PlaySFX(SoundModel.Instance.ValecSpining); // buba valca

			int spinSpeed = 15;
			Valec1.Rotate(spinSpeed);
			Valec2.Rotate(spinSpeed);
			Valec3.Rotate(spinSpeed);

			float spinTime = 0.00f;

			// Reels stop in order at 0.8, 1.0 and 1.2 s; only reel 3's rotation finish triggers
			// win counting, so it must stop last.
			SpinSequence = DOTween.Sequence().SetId(TweensId);
			spinTime += 0.8f;
			SpinSequence.InsertCallback(spinTime, () => { Valec1.Stop(); });
			spinTime += 0.2f;
			SpinSequence.InsertCallback(spinTime, () => { Valec2.Stop(); });
			spinTime += 0.2f;
			SpinSequence.InsertCallback(spinTime, () => { Valec3.Stop(); });
		}

		// reaguje na callbacky z valcov ze ukonceny spin
		void SpinValecSequenceComplete(ValecScript valec)
		{
			// Reels 1 and 2 finishing are ignored; the spin is complete only when reel 3 reports.
			if (valec == Valec3)
			{
				OnSpinComplete();
			}
		}

		// po doroleovani valcov
		private void OnSpinComplete()
		{
			RefreshTimeScale(false);
			SpocitajVyhru();
			_isSpinning = false;
			RefreshButtons();
		}

		// incializuje valce = prida random generovane symboly na konci valca
		protected override void InitValce(bool isGeneratorMode = false)
		{
			Valec1.Init("ValecItems/ChipRunnerValecItem", _itemHeight, 3);
			Valec2.Init("ValecItems/ChipRunnerValecItem", _itemHeight, 3);
			Valec3.Init("ValecItems/ChipRunnerValecItem", _itemHeight, 3);

			// po kazdom dorolovani valca sa pusti listener, ktory odchytava dorolovanie valcov
			foreach (ValecScript valec in _valce)
				valec.SignalRotationFinished.AddListener(SpinValecSequenceComplete);
		}

		//do rotovacich slotov nasyce len nahodne symboly, koniec vygeneruje podla win prototypu
		protected override void NaplnValce()
		{
			// The filler strips are random and never decide the result; each symbol keeps the
			// previous one with 10% chance and otherwise draws anew.
			int count = 40;
			int changeChance = 90;
			List<int> tmpArray = new List<int>();

			for (int i = 0; i < count; i++)
				tmpArray.Add(GetRandomSelectedType(tmpArray, changeChance));

			Valec1._rotateItemsTypes = tmpArray;

			tmpArray = new List<int>();
			for (int i = 0; i < count; i++)
				tmpArray.Add(GetRandomSelectedType(tmpArray, changeChance));

			Valec2._rotateItemsTypes = tmpArray;

			tmpArray = new List<int>();
			for (int i = 0; i < count; i++)
				tmpArray.Add(GetRandomSelectedType(tmpArray, changeChance));

			Valec3._rotateItemsTypes = tmpArray;

			tmpArray = new List<int>(); // posledne symboli na konci rotovania valca
			for (int i = 0; i < 3; i++)
				tmpArray.Add(GetRandomSelectedType(tmpArray, changeChance));
			Valec1.SetLastItems(tmpArray);

			tmpArray = new List<int>();

			for (int i = 0; i < 3; i++)
				tmpArray.Add(GetRandomSelectedType(tmpArray, changeChance));
			Valec2.SetLastItems(tmpArray);

			tmpArray = new List<int>();
			for (int i = 0; i < 3; i++)
				tmpArray.Add(GetRandomSelectedType(tmpArray, changeChance));
			Valec3.SetLastItems(tmpArray);
		}

		// podla toho co sa padne v win prototype ich orolovega - vynuluju vyhru a vygeneruju novu
		private void OsefujVyhry()
		{
			// NaplnValce must run first so every reel has filler and random last items before a
			// prototype, if any, overwrites the stopping symbols.
			NaplnValce();
			var winPrototypeVo = BrainScript.Instance.GetWinPrototypeVoByBet(_bet, "Levels/ChipRunner") as ChipRunnerWinPrototypeVo;

			if (LevelEngineBoss.Instance._testZadelFeatureGame)
				winPrototypeVo = BrainScript.Instance.GetFeatureGamePrototypeByLevelId(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId) as ChipRunnerWinPrototypeVo;

			if (LevelEngineBoss.Instance._testZadelNasobok)
			{
				var testZadelNasobok = LevelEngineBoss.Instance._testNasobok;

				// A requested test multiplier not in the wanted list falls back to the first
				// listed value; -1 is let through unchanged.
				if (WinPrototypes.Instance.WantedMultiplierChipRunner.IndexOf(testZadelNasobok) == -1
					&& !MathHelper.IsEquel(testZadelNasobok, -1f))
				{
					testZadelNasobok = WinPrototypes.Instance.WantedMultiplierChipRunner[0];
					var wantedMultiplierString = string.Join(";", WinPrototypes.Instance.WantedMultiplierChipRunner.Select(x => x.ToString()).ToArray());
					Debug.LogError(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId + " nema taky nasoobok definovany! su definovane tieto:" + wantedMultiplierString);
				}

				winPrototypeVo = WinPrototypes.Instance.GetRandomByWinMultiplier(testZadelNasobok, "Levels/ChipRunner") as ChipRunnerWinPrototypeVo;
			}

			// A prototype needs at least nine symbols, three per reel in reel order; shorter or
			// null prototypes leave the random last items from NaplnValce in place and
			// LastPrototype unchanged.
			if (winPrototypeVo != null && winPrototypeVo.SymbolTypes.Count >= 9)
			{
				Valec1.SetLastItems(winPrototypeVo.SymbolTypes.GetRange(0, 3).ToList());
				Valec2.SetLastItems(winPrototypeVo.SymbolTypes.GetRange(3, 3).ToList());
				Valec3.SetLastItems(winPrototypeVo.SymbolTypes.GetRange(6, 3).ToList());
				LastPrototype = winPrototypeVo;
			}
		}

		// vygeneruje random cifru nezavisly na tom co tam je na valce
		private int GetRandomType()
		{
			// The int overload of Random.Range excludes the upper bound, so types are 1 to 9.
			int type = UnityEngine.Random.Range(1, 10);
			return type;
		}

		// podla percent vygeneruje bud novu nahodnu cifru alebo zopakuje predoslu cifru
		private int GetRandomSelectedType(List<int> valecSymbols, int pravdepodobnostZmeny = 50)
		{
			var symbol = _prewRandomType;
			if (UnityEngine.Random.Range(0, 100) < pravdepodobnostZmeny)
			{
				symbol = GetRandomType();
			}
			// The last symbol is kept in a field, so runs of repeats continue across reels and
			// across calls.
			_prewRandomType = symbol;
			return symbol;
		}

		private void SpocitajVyhru()
		{
			_isCountingWin = true;
			_vyherneKombinacie = new List<ChipRunnerWinLineVo>();

			// spocitam si vyherne symboly po jednotlivych lineach
			SpocitajLines();

			// pre kazdu linku pocitam nasobok jej vyhry
			RecountMultipliers();

			_totalWin = 0;
			_totalWinMultiplier = 0f;

			// spocitam si vyhru zo vsetkych lineiek na vale
			foreach (ChipRunnerWinLineVo line in _vyherneKombinacie)
			{
				// Each line is paid separately and truncated to whole coins. Example: bet 50 with
				// a BELL line (12) and a CHIP line (2) gives 600 + 100 = 700, multiplier 14.
				_totalWin += (long)(_bet * line._betWinMultiplier);
				_totalWinMultiplier += line._betWinMultiplier;
			}

			// Any line with a multiplier above zero makes this a win; a symbol type missing from
			// the multiplier switch matches three in a row but pays 0.
			_isWin = _totalWin > 0; // celková suma           

			RefreshWinType();

			// Basic wins show line animations here; big and mega wins stop autospin and open their
			// popup after 2.1 s of shake and flare.
			if (_winType == WIN_TYPE_BASIC)
			{
				// je ui vymydzene v tomto module, takze by mal byt ok
				ZobrazVyherneKombinacie();
				PrepareRiskButton();
			}
			else
			{
				// podla najvyssieho typu vyhry / original nazov = runCollectMultipleAnimation
				SoundManager.PlaySFX(SoundModel.Instance.MegaWinStart, false, 0f, 0.5f);
				float time = 0;

				Sequence megaBigWinSequence = DOTween.Sequence().SetId(TweensId);

				megaBigWinSequence.InsertCallback(time, () =>
				{
					AnimationHelper.PlayAnimation(gameObject, ShakeAnimationId);
				});

				megaBigWinSequence.InsertCallback(time, () => { ShowBigWinAnimationsOnItems(); });
				time += 2.1f;

				if (_winType == WIN_TYPE_BIG_WIN)
				{
					StopAutoSpin(_isAutoSpin);

					megaBigWinSequence.InsertCallback(time, () =>
					{
						ScreenHolder.Instance.ShowScreen("BigWinPopup");
					});
				}
				else if (_winType == WIN_TYPE_MEGA_WIN)
				{
					StopAutoSpin(_isAutoSpin);

					megaBigWinSequence.InsertCallback(time, () =>
					{
						ScreenHolder.Instance.ShowScreen("MegaWinPopup");
					});
				}
				else
				{
					StopAutoSpin();
					// oprava spin buttonu... aj tak je to tu len preto, lebo velke vyhry, lebo to tu je
					ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(1);
				}
			}
		}

		// nastavi risk button a jeho flashovanie akoby vybicoval
		protected override void PrepareRiskButton()
		{
			if (_isWin)
			{
				if (!_isAutoSpin)
				{
					ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(3);
				}
				ListaBot.RiskButton.gameObject.SetActive(true);

				// A chip chance hides the risk button and locks both buttons until
				// FeatureGameComplete restores them.
				if (_isChipChance)
				{
					ListaBot.RiskButton.gameObject.SetActive(false);
					ListaBot.RiskButton.interactable = false;
					ListaBot.SpinButton.interactable = false;
				}
			}
		}

		// zobrazi velku vyhru na celom valci
		private void ShowBigWinAnimationsOnItems()
		{
			foreach (ChipRunnerWinLineVo winLine in _vyherneKombinacie)
				foreach (ChipRunnerValecItemScript v in winLine._items)
				{
					v.AnimateBigFlare();
					v.AnimateCorner();
				}
		}

		// prejde linie a najde rovnake vyherne retazce a pomali im nastavit nasobok vyhry
		private void SpocitajLines()
		{
			// Reset before scanning so a chip chance from the previous spin never carries over;
			// VygenerujPrototype also reads this flag.
			_isChipChance = false;
			for (int i = 0; i < linesList.Count; i++)
			{
				// Reel rows are offset by one: line Path rows 0..2 map to _valecItems 1..3, so
				// index 0 and the last item sit outside the visible window. With Path {2,1,0} this
				// reads items 3, 2 and 1 on the three reels.
				ChipRunnerValecItemScript first = Valec1._valecItems[linesList[i].Path[0] + 1].Item.GetComponent<ChipRunnerValecItemScript>();
				ChipRunnerValecItemScript second = Valec2._valecItems[linesList[i].Path[1] + 1].Item.GetComponent<ChipRunnerValecItemScript>();
				ChipRunnerValecItemScript third = Valec3._valecItems[linesList[i].Path[2] + 1].Item.GetComponent<ChipRunnerValecItemScript>();

				int symbol = first._type;

				var win = new ChipRunnerWinLineVo(); // specificka preddefinecia, ktora sa neda uplne overridovat
				if ((second._type == symbol) && (third._type == symbol)) // klasicka tri rovnako symboli
				{
					win._lineNumber = i;
					win._items.Add(first);
					win._items.Add(second);
					win._items.Add(third);
					win._symbolType = symbol;
					_vyherneKombinacie.Add(win);
					// Only a chip or chip feature triple on line 0 (middle row, path 1,1,1) starts
					// the bonus round; the same triple on other lines pays as a normal line.
					if (i == 0)
					{
						if ((symbol == ChipRunnerSymbol.CHIP) || (symbol == ChipRunnerSymbol.CHIP_FEATURE))
						{
							_isChipChance = true;
						}
					}
				}
			}
		}

		private void RecountMultipliers()
		{
			foreach (ChipRunnerWinLineVo winline in _vyherneKombinacie)
			{
				CountBetMultiplierInWinline(winline);
			}
		}

		// hlavna rozcestnica a orchestratir vyherneho zoradu kedy a ake animacie sa pustia na portrete
		protected override void ZobrazVyherneKombinacie()
		{
			_winAnimationSequence = DOTween.Sequence().SetId(TweensId);
			float win_line_show_delay = 0.2f;  //predelay
			for (int i = 0; i < _vyherneKombinacie.Count; i++)
			{
				// Copy the loop index so each callback animates its own line rather than the final
				// value of i.
				int lineNumber = i;
				_winAnimationSequence.InsertCallback(win_line_show_delay, () =>
				{
					AnimateWinLine(lineNumber);
				});

				// The ++ adds a full second per line on top of the per-symbol extra time. Example:
				// a BELL line then a WILD line fire at 0.2 and 2.0, and the completion callback at
				// 9.0.
				win_line_show_delay++; // pockanie po zobrazeni vyhernej lini predlzenie kvoli bugu, keby pri rychlom spine vypalo vela vyhernych animacii, a vratilo sa true vyhra
				switch (_vyherneKombinacie[i]._symbolType)
				{
					case ChipRunnerSymbol.BAR1:
					case ChipRunnerSymbol.BAR2:
						win_line_show_delay += 0.2f;
						break;
					case ChipRunnerSymbol.BELL:
					case ChipRunnerSymbol.CHERY:
						win_line_show_delay += 0.8f;
						break;

					case ChipRunnerSymbol.BUD1:
					case ChipRunnerSymbol.BUD2:
						win_line_show_delay += 1.3f;
						break;

					case ChipRunnerSymbol.CHIP:
					case ChipRunnerSymbol.CHIP_FEATURE:
						if (_vyherneKombinacie[i]._lineNumber == 0)
						{
							// A bonus-triggering chip line on line 0 gets 5 extra seconds so the
							// line selector animation can play before completion starts the
							// feature game.
							win_line_show_delay += 5f;
						}
						else
						{
							win_line_show_delay += 0.4f;
						}
						break;

					case ChipRunnerSymbol.WILD:
						win_line_show_delay += 6f;
						break;
				}
			}

			_winAnimationSequence.InsertCallback(win_line_show_delay, () =>
			{
				ZobrazVyherneKombinacieComplete();
			});
		}

		private void AnimateWinLine(int lineNumber)
		{
			ClearWinlines(); // vymazem este pred zobrazenim itemov

			ChipRunnerWinLineVo line = _vyherneKombinacie[lineNumber];
			if (line._lineNumber == 0)
			{
				if ((line._symbolType == ChipRunnerSymbol.CHIP) || (line._symbolType == ChipRunnerSymbol.CHIP_FEATURE))
				{
					_ChipRunnerLineSelector.ShowAnimation();
				}
			}

			for (int i = 0; i < line._items.Count; i++)
			{
				line._items[i].Animate(line._symbolType, i, line._items.Count); // animujem jednotlive itemy v riadku
			}

			// Highlight path points: one half a column left of reel 1, one per reel, and one half
			// a column right of reel 3, each raised by row times item height. Columns are 233
			// apart.
			Vector3 numberSpawnPoint = new Vector3(-234f, -112f, 0);

			int diffX = _itemWidth + 15;
			int diffY = _itemHeight;

			List<Vector3> numberOfListItems = new List<Vector3>();

			numberOfListItems.Add(numberSpawnPoint + new Vector3(-diffX / 2f, linesList[line._lineNumber].Path[0] * diffY, 0));

			for (int i = 0; i < linesList[line._lineNumber].Path.Count; i++)
				numberOfListItems.Add(numberSpawnPoint + new Vector3(i * diffX, linesList[line._lineNumber].Path[i] * diffY, 0));

			numberOfListItems.Add(numberSpawnPoint + new Vector3((linesList[line._lineNumber].Path.Count - 1) * diffX + diffX / 2f, linesList[line._lineNumber].Path[linesList[line._lineNumber].Path.Count - 1] * diffY, 0));

			this.HighlightLine._path = numberOfListItems;
			this.HighlightLine.DrawLines(linesList[line._lineNumber].Color, 4);

			// The running win grows line by line as each animation fires, so the shown amount
			// counts up toward _totalWin.
			if (_isCountingWin)
			{
				//krupiersky pump to dostat na konci na taky some

				_currentWin += (long)(_bet * line._betWinMultiplier); // pripocitavam brutalne do suctu vseth vyher* nasobky
				ListaBot.RefreshWin(true, 0.4f);
				ListaBot.AnimationWinPlay(lineNumber, _vyherneKombinacie.Count, _totalWinMultiplier);
			}
		}

		private void CountBetMultiplierInWinline(ChipRunnerWinLineVo winline)
		{
			int winMultiplier = 0;
			switch (winline._symbolType) // nasobok vyhry = suma zo vsetkych vyhernych riadkov
			{
				case ChipRunnerSymbol.BAR1:
				case ChipRunnerSymbol.BAR2:
					winMultiplier = 8;
					break;
				case ChipRunnerSymbol.BELL:
					winMultiplier = 12;
					break;
				case ChipRunnerSymbol.CHERY:
					winMultiplier = 16;
					break;
				case ChipRunnerSymbol.BUD1:
					winMultiplier = 20;
					break;
				case ChipRunnerSymbol.BUD2:
					winMultiplier = 40;
					break;
				case ChipRunnerSymbol.WILD:
					winMultiplier = 60;
					break;
				case ChipRunnerSymbol.CHIP:
				case ChipRunnerSymbol.CHIP_FEATURE:
					winMultiplier = 2;
					break;
			}

			winline._betWinMultiplier = winMultiplier;
		}

		//finalna plocha po ukonceni animacii
		protected override void ZobrazVyherneKombinacieComplete(bool winAnimationSequenceWasKilled = false)
		{
			_winAnimationSequence = null;

			ListaBot.AnimationWinStop();

			AfterEverySpinActions(_isChipChance, false, winAnimationSequenceWasKilled);
			if (_isWin && _winType == WIN_TYPE_BASIC && !_isChipChance) 
            {
				SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
                ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
            }
			// The feature game starts only after the normal win display has finished; autospin is
			// stopped and does not resume here.
			if (_isChipChance)
			{
				StopAutoSpin(_isAutoSpin);
				ChipRunnerFeatureGameScript.StartFeatureGame();
			}

			// Must be cleared before the final clear so items are re-enabled.
			_isCountingWin = false;
			RefreshTimeScale(false);

			ZobrazVyherneKombinacieFinalClear();

			// Autospin continues only when the sequence ran to its end and no bonus round started.
			if (_isAutoSpin && !_isChipChance && !winAnimationSequenceWasKilled)        // pokiaľ bol zisk, ale bol zapnutý autospin a sa nestala bonus hra (chip chance)
				SpinButtonClick();                          // chcem pokračovať v autospine
		}

		private void ZobrazVyherneKombinacieFinalClear()
		{
			ClearWinlines();

			foreach (ValecScript valec in _valce)
				for (int i = 0; i < 5; i++)
					valec._valecItems[i].Item.GetComponent<ChipRunnerValecItemScript>().SetIsDisabled(_isCountingWin);
		}

		// vymaze prechadzajuce animacie symbolov
		private void ClearWinlines()
		{
			foreach (ChipRunnerWinLineVo chipRunnerWinLineVo in _vyherneKombinacie) // vymazem zobrazenie vsetkych symbolov
				foreach (ChipRunnerValecItemScript chipRunnerValecItemScript in chipRunnerWinLineVo._items)
					chipRunnerValecItemScript.StopAnimation();

			this.HighlightLine.SetVisible(false);
		}

		// po hraci chip chance sa to tu spusti
		public void FeatureGameComplete()
		{
			// Both flags are passed before _isChipChance is cleared; reversing the order would
			// pass false.
			AfterEverySpinActions(_isChipChance, _isChipChance, false);

			_isChipChance = false;

			// 20.12.2017 - zobrazujeme cely coins len pri dokonceni animacie a po dokonceni animacie
			ListaBot.RefreshWin(true, 0.4f);

			ListaBot.RiskButton.gameObject.SetActive(true);
			ListaBot.RiskButton.interactable = true;
			ListaBot.SpinButton.interactable = true;

			if (_totalWin > 0)
			{
				SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
				ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
			}

			// An autospin requested during the feature game starts only now.
			if (_isWaitingToStartAutoSpin)
			{
				StartAutoSpin();
			}
		}

		private void NaplnValceDebug()
		{
			List<int> tmpArray = new List<int>();
			_prewRandomType = GetRandomType();

			int changeChance = 90;

			for (int i = 0; i < 5; i++)
				tmpArray.Add(GetRandomSelectedType(tmpArray, changeChance));

			Valec1._rotateItemsTypes = tmpArray;

			tmpArray = new List<int>();
			for (int i = 0; i < 5; i++)
				tmpArray.Add(GetRandomSelectedType(tmpArray, changeChance));

			Valec2._rotateItemsTypes = tmpArray;

			tmpArray = new List<int>();
			for (int i = 0; i < 5; i++)
				tmpArray.Add(GetRandomSelectedType(tmpArray, changeChance));

			Valec3._rotateItemsTypes = tmpArray;

			tmpArray = new List<int>(); // posledne symboli na konci rotovania valca
			// Debug runs use the default 50% change chance here, and all three reels share one
			// list; Generuj scores the strip symbols above, which InitValce puts on the reel items.
			for (int i = 0; i < 3; i++)
				tmpArray.Add(GetRandomSelectedType(tmpArray));

			Valec1.SetLastItems(tmpArray);
			Valec2.SetLastItems(tmpArray);
			Valec3.SetLastItems(tmpArray);
		}

		[ShowAsButton]
		private void Generuj()
		{
			// Builds 10000 sample outcomes, scores them with the same line and multiplier logic as
			// play, and stores each as a prototype before writing the tables.
			for (int i = 0; i < 10000; i++)
			{
				NaplnValceDebug();
				InitValce();
				_vyherneKombinacie = new List<ChipRunnerWinLineVo>();

				// spocitam si vyherne symboly po jednotlivych lineach
				SpocitajLines();

				// pre kazdu linku pocitam nasobok jej vyhry
				RecountMultipliers();

				VygenerujPrototype();
			}

			WinPrototypes.Instance.GenerateBinaryFilesByLevelId(new string[] { "Levels/ChipRunner" });
			WinPrototypes.Instance.Logguj("Levels/ChipRunner");
		}

		private void VygenerujPrototype()
		{
			ChipRunnerWinPrototypeVo winPrototypeVo = new ChipRunnerWinPrototypeVo();
			// The stored multiplier is the sum of all line multipliers, the same total the live
			// spin pays against the bet.
			winPrototypeVo.BetWinMultiplier = 0;
			winPrototypeVo.IsWin = _vyherneKombinacie.Count >= 1;
			winPrototypeVo.IsChipChance = _isChipChance;

			foreach (ChipRunnerWinLineVo line in _vyherneKombinacie)
			{
				winPrototypeVo.BetWinMultiplier += line._betWinMultiplier;
			}

			for (int i = 0; i < _valce.Count; i++)
			{
				// Skips the first and last item so only the three visible rows are stored, reel by
				// reel, matching the 0/3/6 ranges read in OsefujVyhry.
				for (int j = 1; j < _valce[i]._valecItems.Count - 1; j++)
				{
					winPrototypeVo.SymbolTypes.Add(_valce[i]._valecItems[j]._type);
				}
			}

			WinPrototypes.Instance.AddPrototype(winPrototypeVo, "Levels/ChipRunner");
		}
	}
}
