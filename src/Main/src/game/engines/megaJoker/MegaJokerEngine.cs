/*
 * Runs a five-reel slot round with twenty paylines. Spin takes the bet, fills each reel with a
 * random strip, and usually places a prototype's symbols as the final visible ones. When the fifth
 * reel reports that it stopped, SpocitajVyhru collects line wins and a scatter win, corrects their
 * multipliers, totals the payout and then either plays the line-by-line win sequence or the
 * big-win popups. The spin, count and animation steps share _isSpinning, _isCountingWin, _isWin,
 * _vyherneKombinacie and LastPrototype, so the next spin must wait until
 * ZobrazVyherneKombinacieComplete clears the counting state. Generuj reuses the same counting code
 * offline to build win prototypes.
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

namespace Assets.Main.src.game.engines.megaJoker
{
	public class MegaJokerEngine : LevelEngine
	{
		/// <summary>
		/// The five reels in left-to-right order; Init copies them into _valce in this order, and
		/// prototype symbol slices 0-3, 4-7, 8-11, 12-15 and 16-19 map to Valec1 through Valec5.
		/// </summary>
		public ValecScript Valec1;
		public ValecScript Valec2;
		public ValecScript Valec3;
		public ValecScript Valec4;
		public ValecScript Valec5;

		/// <summary>
		/// Pixel height of one reel item, used both when the reels are built and as the vertical
		/// step between rows when drawing a payline.
		/// </summary>
		private const int _itemHeight = 98;
		/// <summary>
		/// Column width for drawing paylines; AnimateWinLine adds 3 to it, so reel columns sit 153
		/// units apart.
		/// </summary>
		private int _itemWidth = 150;

		public MegaJokerFGWindowScript FGWindowScript;
		/// <summary>
		/// Set while the win sequence is built whenever a scatter combination (line number -1) is
		/// present; it then routes the end of the sequence to the feature panel instead of the
		/// normal completion.
		/// </summary>
		private bool _isFeatureGame;

		/// <summary>
		/// Winning combinations of the last count, rebuilt from scratch by each count; paylines
		/// come first and the single scatter entry, if any, is always last because SpocitajScatter
		/// runs after Spocitaj5Lines.
		/// </summary>
		public List<MegaJokerWinLineVo> _vyherneKombinacie = new List<MegaJokerWinLineVo>();
		/// <summary>
		/// Last symbol returned by GetRandomSelectedType; the next draw repeats it unless the
		/// change roll succeeds, which is how runs of equal symbols appear on the strips.
		/// </summary>
		private int _prewRandomType = 1;

		public MegaJokerEngine()
		{
		}

		public override void Init()
		{
			// _valce must be built before base.Init runs; InitValce, HighlightWinItems,
			// VygenerujPrototype and the final clear iterate over this list, and its order defines
			// the reel index.
			_valce = new List<ValecScript> { Valec1, Valec2, Valec3, Valec4, Valec5 };
			// Moving the feature window to the last sibling makes Unity draw it over the reels and
			// the other siblings.
			FGWindowScript.transform.SetAsLastSibling();

			base.Init();
		}

		/// <summary>
		/// Each path lists one row index (0 to 3) per reel; Spocitaj5Lines adds 1 to reach the
		/// matching _valecItems entry, and the index of a definition in linesList becomes the win
		/// line's _lineNumber.
		/// </summary>
		protected override void DefineLines()
		{
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {3, 3, 3, 3, 3}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {3, 3, 2, 1, 1}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {3, 2, 2, 2, 3}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {3, 2, 1, 2, 3}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {2, 3, 3, 3, 2}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {2, 3, 2, 1, 0}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {2, 2, 2, 2, 2}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {2, 2, 1, 0, 0}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {2, 1, 1, 1, 2}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {2, 1, 0, 1, 2}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {1, 2, 3, 2, 1}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {1, 2, 2, 2, 1}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {1, 1, 2, 3, 3}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {1, 1, 1, 1, 1}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {1, 0, 1, 2, 3}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {1, 0, 0, 0, 1}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {0, 1, 2, 1, 0}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {0, 1, 1, 1, 0}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {0, 0, 1, 2, 2}));
			linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("56D70F"), new List<int> {0, 0, 0, 0, 0}));
		}

		public override void SpinButtonClick()
		{
			// The base handler runs first, and the checks below read the interactable state it may
			// leave behind.
			base.SpinButtonClick();

			if(!ListaBot.SpinButton.interactable)
			{
				return;
			}

			// While wins are being counted a press only speeds the animation up, and only once the
			// sequence has run at least 0.21 s, so a double tap does not skip the first line at
			// once.
			if(_isCountingWin)
			{
				if(_winAnimationSequence != null && _winAnimationSequence.Elapsed(true) >= 0.21f)
				{
					RefreshTimeScale(true);
				}

				return;
			}

			// During a spin a press speeds up the remaining reel stops; after the spin sequence
			// has fully elapsed, the press does nothing until OnSpinComplete clears _isSpinning.
			if(_isSpinning)
			{
				if(SpinSequence.Elapsed(true) < SpinSequence.Duration(true))
				{
					RefreshTimeScale(true);
				}

				return;
			}

			// A pending win is shown with the win animation instead of starting a new spin.
			if(_isWin)
			{
				ListaBot.ShowWinAnimation();
			}
			else
			{
				Spin();
			}
		}

		/// <summary>
		/// Checks credits, chooses the outcome, charges the bet, then starts all reels and
		/// schedules their stops; the result is counted later, when the fifth reel reports that it
		/// has finished.
		/// </summary>
		private void Spin()
		{
			// The balance check comes before any state change, so with too few credits nothing is
			// charged, autospin stops and the no-credits offer opens.
			if(ProfileHelper.GetSoftCurrency() < _bet)
			{
				StopAutoSpin();
				SpecialOfferManager.Instance.ActionNoCredits();
				return;
			}

			_isSpinning = true;

			// The outcome is fixed here, before the reels turn: OsefujVyhry sets the final symbols
			// and LastPrototype, which SpinValecSequenceComplete reads as each reel lands.
			OsefujVyhry();
			AnalyticsWrapper.ReportSpinStart(ProfileHelper.GetSoftCurrency(), _bet, _isAutoSpin);

			ProfileHelper.AddExperience(ProfileHelper.GetRewardExperienceByBet(_bet), "Levels/MegaJoker");
			ProfileHelper.AddSoftCurrency(-_bet, "SLOT_SPIN", false);
			ProfileHelper.ReportSpin("SlotDefMegaJoker");
			RefreshButtons();

			SoundManager.PlaySFX(SoundModel.Instance.ValecSpining, false, 0, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck);

			int speed = 14;
			Valec1.Rotate(speed);
			Valec2.Rotate(speed);
			Valec3.Rotate(speed);
			Valec4.Rotate(speed);
			Valec5.Rotate(speed);

			float timeDelay = 0.0f;
			// Reel stops are scheduled at 0.8, 1.0, 1.2, 1.4 and 1.6 s; the sequence carries
			// TweensId, and SpinButtonClick compares its elapsed time with its duration to decide
			// whether to speed it up.
			SpinSequence = DOTween.Sequence();
			SpinSequence.SetId(TweensId);

			timeDelay += 0.8f;
			SpinSequence.InsertCallback(timeDelay, () => Valec1.Stop());

			timeDelay += 0.2f;
			SpinSequence.InsertCallback(timeDelay, () => Valec2.Stop());
			timeDelay += 0.2f;
			SpinSequence.InsertCallback(timeDelay, () => Valec3.Stop());
			timeDelay += 0.2f;
			SpinSequence.InsertCallback(timeDelay, () => Valec4.Stop());
			timeDelay += 0.2f;
			SpinSequence.InsertCallback(timeDelay, () => Valec5.Stop());
		}

		/// <summary>
		/// Listener for each reel's rotation-finished signal; reels 2 to 4 play a landing sound
		/// when their slice of the prototype contains a scatter (12), and only Valec5 ends the
		/// spin.
		/// </summary>
		private void SpinValecSequenceComplete(ValecScript valec)
		{
			if (valec == Valec2)
			{
				// Symbols 4 to 7 of the prototype are Valec2's four visible rows; LastPrototype
				// must be a MegaJokerWinPrototypeVo, because the cast otherwise yields null.
				if ((LastPrototype as MegaJokerWinPrototypeVo).SymbolTypes[4] == 12 ||
				    (LastPrototype as MegaJokerWinPrototypeVo).SymbolTypes[5] == 12 ||
				    (LastPrototype as MegaJokerWinPrototypeVo).SymbolTypes[6] == 12 ||
				    (LastPrototype as MegaJokerWinPrototypeVo).SymbolTypes[7] == 12
				)
				{
					SoundManager.PlaySFX(SoundModel.Instance.BooksPadlaKnihaLine2, false, 0, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck);
				}
				
			}
			
			if (valec == Valec3)
			{
				if ((LastPrototype as MegaJokerWinPrototypeVo).SymbolTypes[8] == 12 ||
				    (LastPrototype as MegaJokerWinPrototypeVo).SymbolTypes[9] == 12 ||
				    (LastPrototype as MegaJokerWinPrototypeVo).SymbolTypes[10] == 12 ||
				    (LastPrototype as MegaJokerWinPrototypeVo).SymbolTypes[11] == 12
				)
				{
					SoundManager.PlaySFX(SoundModel.Instance.BooksPadlaKnihaLine3, false, 0, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck);
				}
				
			}
			
			if (valec == Valec4)
			{
				if ((LastPrototype as MegaJokerWinPrototypeVo).SymbolTypes[12] == 12 ||
				    (LastPrototype as MegaJokerWinPrototypeVo).SymbolTypes[13] == 12 ||
				    (LastPrototype as MegaJokerWinPrototypeVo).SymbolTypes[14] == 12 ||
				    (LastPrototype as MegaJokerWinPrototypeVo).SymbolTypes[15] == 12
				)
				{
					SoundManager.PlaySFX(SoundModel.Instance.BooksPadlaKnihaLine4, false, 0, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck);
				}
			}
			
			// Valec5 is scheduled to stop last, so its signal is the point at which every reel
			// shows its final symbols.
			if (valec == Valec5)
			{
				OnSpinComplete();
			}
		}

		/// <summary>
		/// Time scale is reset before counting, so a speed-up from the spin does not carry over
		/// into the win animation.
		/// </summary>
		private void OnSpinComplete()
		{
			RefreshTimeScale(false);
			SpocitajVyhru();
			_isSpinning = false;
			RefreshButtons();
		}

		/// <summary>
		/// Strip filler for Generuj: each strip has 6 symbols with only a 10% change chance, so a
		/// strip is mostly repeats of the seed symbol, and all five reels receive the same four
		/// final symbols, drawn without scatters.
		/// </summary>
		private void NaplnValceDebug()
		{
			int itemCount = 6;
			int pocetNasobkov = 10; // 10%
			List<int> itemsSymbolTypes = new List<int>();

			// Seeds _prewRandomType with a 90% change chance so the first strip does not simply
			// continue the previous run.
			_prewRandomType = GetRandomSelectedType(itemsSymbolTypes, 90, false);

			for(int i = 0; i < itemCount; i++)
			{
				itemsSymbolTypes.Add(GetRandomSelectedType(itemsSymbolTypes, pocetNasobkov, false));
			}

			Valec1._rotateItemsTypes = itemsSymbolTypes;

			itemsSymbolTypes = new List<int>();

			for(int i = 0; i < itemCount; i++)
			{
				itemsSymbolTypes.Add(GetRandomSelectedType(itemsSymbolTypes, pocetNasobkov, true));
			}

			Valec2._rotateItemsTypes = itemsSymbolTypes;

			itemsSymbolTypes = new List<int>();

			for(int i = 0; i < itemCount; i++)
			{
				itemsSymbolTypes.Add(GetRandomSelectedType(itemsSymbolTypes, pocetNasobkov, true));
			}

			Valec3._rotateItemsTypes = itemsSymbolTypes;

			itemsSymbolTypes = new List<int>();

			for(int i = 0; i < itemCount; i++)
			{
				itemsSymbolTypes.Add(GetRandomSelectedType(itemsSymbolTypes, pocetNasobkov, true));
			}

			Valec4._rotateItemsTypes = itemsSymbolTypes;

			itemsSymbolTypes = new List<int>();

			for(int i = 0; i < itemCount; i++)
			{
				itemsSymbolTypes.Add(GetRandomSelectedType(itemsSymbolTypes, pocetNasobkov, false));
			}

			Valec5._rotateItemsTypes = itemsSymbolTypes;

			List<int> lastSymbols = new List<int>();

			for(int z = 0; z < 4; z++)
			{
				lastSymbols.Add(GetRandomSelectedType(lastSymbols, 90, false));
			}

			// The same list instance is passed to every reel.
			Valec1.SetLastItems(lastSymbols);
			Valec2.SetLastItems(lastSymbols);
			Valec3.SetLastItems(lastSymbols);
			Valec4.SetLastItems(lastSymbols);
			Valec5.SetLastItems(lastSymbols);
		}

		/// <summary>
		/// Builds every reel from the item prefab with a height of 98 and 4 visible rows, then
		/// subscribes SpinValecSequenceComplete to each reel's finished signal.
		/// </summary>
		protected override void InitValce(bool isGeneratorMode = false)
		{
			Valec1.Init("ValecItems/MegaJokerValecItem", _itemHeight, 4, false, false);
			Valec2.Init("ValecItems/MegaJokerValecItem", _itemHeight, 4, false, false);
			Valec3.Init("ValecItems/MegaJokerValecItem", _itemHeight, 4, false, false);
			Valec4.Init("ValecItems/MegaJokerValecItem", _itemHeight, 4, false, false);
			Valec5.Init("ValecItems/MegaJokerValecItem", _itemHeight, 4, false, false);

			foreach (var valec in _valce)
			{
				// Listeners are added on every call; Generuj calls this once per iteration.
				valec.SignalRotationFinished.AddListener(SpinValecSequenceComplete);
			}
		}

		/// <summary>
		/// Fills the 40-symbol spin strips and random final symbols. Reels 1 and 5 never get
		/// scatters, while reels 2 to 4 get a forced scatter at every index divisible by 9 (0, 9,
		/// 18, 27, 36).
		/// </summary>
		protected override void NaplnValce()
		{
			int itemCount = 40; // + 4 furu last nekrutit
			int pocetNasobkov = 30;
			List<int> itemsSymbolTypes = new List<int>();

			for(int i = 0; i < itemCount; i++)
			{
				// Every fifth position re-rolls the seed with a 90% change chance; between
				// re-rolls the 30% change chance lets the previous symbol repeat, giving short
				// blocks of equal symbols.
				if(i % 5 == 0)
				{
					_prewRandomType = GetRandomSelectedType(itemsSymbolTypes, 90, false);
				}

				itemsSymbolTypes.Add(GetRandomSelectedType(itemsSymbolTypes, pocetNasobkov, false));
			}

			Valec1._rotateItemsTypes = itemsSymbolTypes;

			itemsSymbolTypes = new List<int>();

			for(int i = 0; i < itemCount; i++)
			{
				if(i % 5 == 0)
				{
					_prewRandomType = GetRandomSelectedType(itemsSymbolTypes, 90, true);
				}

				// Because index 0 already holds a scatter, GetRandomSelectedType turns any later
				// random scatter on this strip into a low symbol, so these forced positions are
				// the only scatters on the strip.
				if(i % 9 == 0)
				{
					itemsSymbolTypes.Add(12);
				}
				else
				{
					itemsSymbolTypes.Add(GetRandomSelectedType(itemsSymbolTypes, pocetNasobkov, true));
				}
			}

			Valec2._rotateItemsTypes = itemsSymbolTypes;

			itemsSymbolTypes = new List<int>();

			for(int i = 0; i < itemCount; i++)
			{
				if(i % 5 == 0)
				{
					_prewRandomType = GetRandomSelectedType(itemsSymbolTypes, 90, true);
				}

				if(i % 9 == 0)
				{
					itemsSymbolTypes.Add(12);
				}
				else
				{
					itemsSymbolTypes.Add(GetRandomSelectedType(itemsSymbolTypes, pocetNasobkov, true));
				}
			}

			Valec3._rotateItemsTypes = itemsSymbolTypes;

			itemsSymbolTypes = new List<int>();

			for(int i = 0; i < itemCount; i++)
			{
				if(i % 5 == 0)
				{
					_prewRandomType = GetRandomSelectedType(itemsSymbolTypes, 90, true);
				}

				if(i % 9 == 0)
				{
					itemsSymbolTypes.Add(12);
				}
				else
				{
					itemsSymbolTypes.Add(GetRandomSelectedType(itemsSymbolTypes, pocetNasobkov, true));
				}
			}

			Valec4._rotateItemsTypes = itemsSymbolTypes;

			itemsSymbolTypes = new List<int>();

			for(int i = 0; i < itemCount; i++)
			{
				if(i % 5 == 0)
				{
					_prewRandomType = GetRandomSelectedType(itemsSymbolTypes, 90, false);
				}
				else
				{
					itemsSymbolTypes.Add(GetRandomSelectedType(itemsSymbolTypes, pocetNasobkov, false));
				}
			}

			Valec5._rotateItemsTypes = itemsSymbolTypes;

			List<int> lastSymbols = new List<int>();

			// Each reel's final four symbols are drawn as a fresh list, so reels 2 to 4 may each
			// show at most one scatter here; a valid prototype in OsefujVyhry replaces these.
			_prewRandomType = GetRandomSelectedType(itemsSymbolTypes, 90, false);

			for(int z = 0; z < 4; z++)
			{
				lastSymbols.Add(GetRandomSelectedType(lastSymbols, pocetNasobkov, false));
			}

			Valec1.SetLastItems(lastSymbols);

			lastSymbols = new List<int>();

			_prewRandomType = GetRandomSelectedType(itemsSymbolTypes, 90, true);

			for(int z = 0; z < 4; z++)
			{
				lastSymbols.Add(GetRandomSelectedType(lastSymbols, pocetNasobkov, true));
			}

			Valec2.SetLastItems(lastSymbols);

			lastSymbols = new List<int>();

			_prewRandomType = GetRandomSelectedType(itemsSymbolTypes, 90, true);

			for(int z = 0; z < 4; z++)
			{
				lastSymbols.Add(GetRandomSelectedType(lastSymbols, pocetNasobkov, true));
			}

			Valec3.SetLastItems(lastSymbols);

			lastSymbols = new List<int>();

			_prewRandomType = GetRandomSelectedType(itemsSymbolTypes, 90, true);

			for(int z = 0; z < 4; z++)
			{
				lastSymbols.Add(GetRandomSelectedType(lastSymbols, pocetNasobkov, true));
			}

			Valec4.SetLastItems(lastSymbols);

			lastSymbols = new List<int>();

			_prewRandomType = GetRandomSelectedType(itemsSymbolTypes, 90, false);

			for(int z = 0; z < 4; z++)
			{
				lastSymbols.Add(GetRandomSelectedType(lastSymbols, pocetNasobkov, false));
			}

			Valec5.SetLastItems(lastSymbols);
		}

		/// <summary>
		/// Refills the strips and then overrides the final symbols with a prototype picked for the
		/// current bet, or with a forced one when the test flags on LevelEngineBoss are set.
		/// </summary>
		private void OsefujVyhry()
		{
			NaplnValce();
			MegaJokerWinPrototypeVo vo = BrainScript.Instance.GetWinPrototypeVoByBet(_bet, "Levels/MegaJoker") as MegaJokerWinPrototypeVo;

			// The feature-game test flag replaces the bet-based choice with the level's feature
			// prototype.
			if (LevelEngineBoss.Instance._testZadelFeatureGame)
			{
				vo = BrainScript.Instance.GetFeatureGamePrototypeByLevelId(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId) as MegaJokerWinPrototypeVo;
			}
			
			// The multiplier test flag takes precedence over both earlier choices; an unknown
			// multiplier is logged and falls back to the first entry of WantedMultiplierMegaJoker.
			if (LevelEngineBoss.Instance._testZadelNasobok)
			{
				var testNasobok = LevelEngineBoss.Instance._testNasobok;
				if (WinPrototypes.Instance.WantedMultiplierMegaJoker.IndexOf(testNasobok) == -1)
				{
					testNasobok = WinPrototypes.Instance.WantedMultiplierMegaJoker[0];
					string arrayCustom =string.Join(";",WinPrototypes.Instance.WantedMultiplierMegaJoker.Select(x=>x.ToString()).ToArray());
					Debug.LogError(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId +" nema taky nasoobok definovany! su definovane tieto:"+arrayCustom);
				}
				vo = WinPrototypes.Instance.GetRandomByWinMultiplier(testNasobok, "Levels/MegaJoker") as MegaJokerWinPrototypeVo;
			}

			// A null or short prototype leaves the random final symbols from NaplnValce in place
			// and keeps the previous LastPrototype.
			if(vo != null && vo.SymbolTypes.Count >= 20)
			{
				Valec1.SetLastItems(vo.SymbolTypes.GetRange(0, 4).ToList());
				Valec2.SetLastItems(vo.SymbolTypes.GetRange(4, 4).ToList());
				Valec3.SetLastItems(vo.SymbolTypes.GetRange(8, 4).ToList());
				Valec4.SetLastItems(vo.SymbolTypes.GetRange(12, 4).ToList());
				Valec5.SetLastItems(vo.SymbolTypes.GetRange(16, 4).ToList());
				LastPrototype = vo;
			}
		}

		/// <summary>
		/// Returns a symbol from 1 to 12 and stores it as the next "previous" symbol. With
		/// pravdepodobnostZmeny percent chance a fresh symbol is drawn; otherwise the previous one
		/// repeats. For example, a value of 30 repeats the previous symbol 70% of the time.
		/// </summary>
		private int GetRandomSelectedType(List<int> valecSymbols, int pravdepodobnostZmeny = 90, bool includeScatter = false)
		{
			int type = _prewRandomType;

			if(UnityEngine.Random.Range(0, 100) < pravdepodobnostZmeny)
			{
				if(!includeScatter)
				{
					type = GetRandomTypeNonScatter();
				}
				else
				{
					type = GetRandomType();
				}
			}
			else if(!includeScatter && type == 12)
			{
				// A repeated scatter is replaced when scatters are not allowed for this list.
				type = GetRandomTypeNonScatter();
			}

			bool isScatter = true;

			// A scatter is kept only if the list has none yet; otherwise it becomes a low symbol
			// (1 to 8), so each list holds at most one scatter drawn here. The loop runs at most
			// once, since the replacement is never 12.
			while(isScatter && type == 12)
			{
				isScatter = false;

				foreach(var valecSymbol in valecSymbols)
				{
					if(valecSymbol == 12)
					{
						isScatter= true;
						type = GetRandomLowType();
					}
				}
			}

			_prewRandomType = type;
			return type;
		}

		private int GetRandomType()
		{
			// Unity's int Range excludes the maximum, so this gives 1 to 12, scatter included.
			return UnityEngine.Random.Range(1, 13);
		}

		private int GetRandomTypeNonScatter()
		{
			// Gives 1 to 11: every symbol including the wild (11) but never the scatter (12).
			return UnityEngine.Random.Range(1, 12);
		}

		private int GetRandomLowType()
		{
			// Gives 1 to 8, the symbols that pay least in CountBetMultiplierInWinline.
			return UnityEngine.Random.Range(1, 9);
		}

		/// <summary>
		/// Builds the combinations, fixes their multipliers, then totals the payout and picks the
		/// normal or big-win presentation. Setting _isCountingWin first makes any button press
		/// during this phase only speed things up.
		/// </summary>
		private void SpocitajVyhru()
		{
			_isCountingWin = true;
			_vyherneKombinacie = new List<MegaJokerWinLineVo>();
			Spocitaj5Lines();
			SpocitajScatter();

			// Multipliers are computed only after all combinations exist, because
			// FixWildsFromStart may change a line's symbol and item count.
			FixAndRecountMultipliers();

			_totalWin = 0;
			_totalWinMultiplier = 0.0f;

			foreach(MegaJokerWinLineVo winLine in _vyherneKombinacie)
			{
				if(winLine._symbolType != 12)
				{
					// The decimal cast rounds the float multiplier to about seven significant
					// digits, so 0.1f counts as exactly 0.1; the long cast then truncates, for
					// example a bet of 25 times 0.1 gives 2.
					_totalWin += (long)(_bet * (double)(decimal)winLine._betWinMultiplier);
					_totalWinMultiplier += winLine._betWinMultiplier;
				}
			}

			// The scatter entry is excluded from the total, so a scatter-only result leaves _isWin
			// false even though _vyherneKombinacie is not empty.
			_isWin = _totalWin > 0;
			RefreshWinType();

			if(_winType == WIN_TYPE_BASIC)
			{
				ZobrazVyherneKombinacie();
				PrepareRiskButton();
			}
			else
			{
				// Big-win path: the shake and the item flares start at once, and the popup or
				// button change comes after 2.1 s; this path never calls ZobrazVyherneKombinacie.
				SoundManager.PlaySFX(SoundModel.Instance.MegaWinStart, false, 0, 0.5f, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck);
				
				float timeDelay = 0.0f;
				Sequence mySequence = DOTween.Sequence();
				mySequence.SetId(TweensId);

				mySequence.InsertCallback(timeDelay, () =>
				{
					AnimationHelper.PlayAnimation(gameObject, ShakeAnimationId);
				});
				mySequence.InsertCallback(timeDelay, ShowBigWinAnimationsOnItems);

				timeDelay += 2.1f;

				if(_winType == WIN_TYPE_BIG_WIN)
				{
					StopAutoSpin(_isAutoSpin);
					mySequence.InsertCallback(timeDelay, () => { ScreenHolder.Instance.ShowScreen("BigWinPopup"); });
				}
				else if(_winType == WIN_TYPE_MEGA_WIN)
				{
					StopAutoSpin(_isAutoSpin);
					mySequence.InsertCallback(timeDelay, () => { ScreenHolder.Instance.ShowScreen("MegaWinPopup"); });
				}
				else
				{
					StopAutoSpin();
					// Win types other than basic, big or mega stop autospin and put the spin
					// button into state 1 without scheduling anything further.
					ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(1);
				}
			}
		}

		/// <summary>
		/// Flares every item of every combination, including the scatter items.
		/// </summary>
		private void ShowBigWinAnimationsOnItems()
		{
			foreach(var winLine in _vyherneKombinacie)
			{
				foreach(var item in winLine._items)
				{
					item.AnimateBigFlare();
					item.AnimateCorner();
				}
			}
		}

		/// <summary>
		/// Builds one scatter combination from every visible cell holding symbol 12 on any reel;
		/// three or more anywhere on the 4 by 5 grid count, with no payline needed.
		/// </summary>
		private void SpocitajScatter()
		{
			MegaJokerWinLineVo line = new MegaJokerWinLineVo();
			// Line number -1 marks the scatter entry; ZobrazVyherneKombinacie and AnimateWinLine
			// use it to choose the feature path, the yellow colour and the skipped line drawing.
			line._lineNumber = -1;
			line._symbolType = 12;
			line._wildCountFromStart = 0;

			// Musis tu ist zprava do lava, inak se nahodou spoci iny vyherny symbol (10) namiesto scattera (12)
			for(int i = 4; i >= 1; i--)
			{
				if(Valec1._valecItems[i]._type == 12)
				{
					line._items.Add(Valec1._valecItems[i].Item.GetComponent<MegaJokerValecItemScript>());
				}

				if(Valec2._valecItems[i]._type == 12)
				{
					line._items.Add(Valec2._valecItems[i].Item.GetComponent<MegaJokerValecItemScript>());
				}

				if(Valec3._valecItems[i]._type == 12)
				{
					line._items.Add(Valec3._valecItems[i].Item.GetComponent<MegaJokerValecItemScript>());
				}

				if(Valec4._valecItems[i]._type == 12)
				{
					line._items.Add(Valec4._valecItems[i].Item.GetComponent<MegaJokerValecItemScript>());
				}

				if(Valec5._valecItems[i]._type == 12)
				{
					line._items.Add(Valec5._valecItems[i].Item.GetComponent<MegaJokerValecItemScript>());
				}
			}

			if(line._items.Count >= 3)
			{
				_vyherneKombinacie.Add(line);
			}
		}

		/// <summary>
		/// Evaluates each payline left to right. Leading wilds (11) are skipped to find the line's
		/// symbol, then the longest run from reel 1 of that symbol or wilds is taken (5, 4 or 3
		/// items). Each line gives at most one combination.
		/// </summary>
		private void Spocitaj5Lines()
		{
			for(int lineToSpocitat = 0; lineToSpocitat < linesList.Count; lineToSpocitat++)
			{
				// Path rows 0 to 3 map to item indices 1 to 4, the visible rows of each reel.
				var item1 = Valec1._valecItems[linesList[lineToSpocitat].Path[0] + 1].Item.GetComponent<MegaJokerValecItemScript>();
				var item2 = Valec2._valecItems[linesList[lineToSpocitat].Path[1] + 1].Item.GetComponent<MegaJokerValecItemScript>();
				var item3 = Valec3._valecItems[linesList[lineToSpocitat].Path[2] + 1].Item.GetComponent<MegaJokerValecItemScript>();
				var item4 = Valec4._valecItems[linesList[lineToSpocitat].Path[3] + 1].Item.GetComponent<MegaJokerValecItemScript>();
				var item5 = Valec5._valecItems[linesList[lineToSpocitat].Path[4] + 1].Item.GetComponent<MegaJokerValecItemScript>();

				int winSymbol = 0;
				int wildMultiplierLen = 0;

				MegaJokerWinLineVo line = new MegaJokerWinLineVo();

				// wildMultiplierLen counts the wilds before the first other symbol. For example,
				// 11, 11, 5, 5, 3 gives symbol 5 with a count of 2 and then matches four items;
				// five wilds give symbol 11 with a count of 5.
				if(item1._type != 11)
				{
					winSymbol = item1._type;
					wildMultiplierLen = 0;
				}
				else if(item2._type != 11)
				{
					winSymbol = item2._type;
					wildMultiplierLen = 1;
				}
				else if(item3._type != 11)
				{
					winSymbol = item3._type;
					wildMultiplierLen = 2;
				}
				else if(item4._type != 11)
				{
					winSymbol = item4._type;
					wildMultiplierLen = 3;
				}
				else if(item5._type != 11)
				{
					winSymbol = item5._type;
					wildMultiplierLen = 4;
				}
				else
				{
					winSymbol = 11;
					wildMultiplierLen = 5;
				}

				// scatter na line uz nefunguje
				if(winSymbol == 12)
				{
					continue;
				}

				line._wildCountFromStart = wildMultiplierLen;
				line._symbolType = winSymbol;

				// Items are added only at the innermost level, so a failed longer match adds
				// nothing to the shared line object before the shorter checks run.
				if((item1._type == winSymbol || item1._type == 11))
				{
					if((item2._type == winSymbol || item2._type == 11))
					{
						if((item3._type == winSymbol || item3._type == 11))
						{
							if((item4._type == winSymbol || item4._type == 11))
							{
								if((item5._type == winSymbol || item5._type == 11))
								{
									line._lineNumber = lineToSpocitat;
									line._items.Add(item1);
									line._items.Add(item2);
									line._items.Add(item3);
									line._items.Add(item4);
									line._items.Add(item5);
									_vyherneKombinacie.Add(line);
									continue;
								}
							}
						}
					}
				}

				// After a five-item miss the same line object is reused for the four-item check,
				// still empty.
				if((item1._type == winSymbol || item1._type == 11))
				{
					if((item2._type == winSymbol || item2._type == 11))
					{
						if((item3._type == winSymbol || item3._type == 11))
						{
							if((item4._type == winSymbol || item4._type == 11))
							{
								line._lineNumber = lineToSpocitat;
								line._items.Add(item1);
								line._items.Add(item2);
								line._items.Add(item3);
								line._items.Add(item4);
								_vyherneKombinacie.Add(line);
								continue;
							}
						}
					}
				}

				// Fewer than three matching items from reel 1 give no combination for this line.
				if((item1._type == winSymbol || item1._type == 11))
				{
					if((item2._type == winSymbol || item2._type == 11))
					{
						if((item3._type == winSymbol || item3._type == 11))
						{
							line._lineNumber = lineToSpocitat;
							line._items.Add(item1);
							line._items.Add(item2);
							line._items.Add(item3);
							_vyherneKombinacie.Add(line);
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies the wild-prefix correction and then the multiplier to every combination, in that
		/// order, since the multiplier depends on the corrected symbol and count.
		/// </summary>
		private void FixAndRecountMultipliers()
		{
			foreach(var winline in _vyherneKombinacie)
			{
				FixWildsFromStart(winline);
				CountBetMultiplierInWinline(winline);
			}
		}

		/// <summary>
		/// When a 4- or 5-item line has all but its last item wild, it is repaid as a shorter wild
		/// line if that pays at least as much. For example, 11, 11, 11, 5 pays 0.5 as symbol 5 but
		/// 2 as three wilds, so it becomes symbol 11 with 3 items. Symbols 9 and 10 are excluded:
		/// their 4-item payout of 2 equals three wilds, and their 5-item payout of 4 beats four
		/// wilds at 3.
		/// </summary>
		private void FixWildsFromStart(MegaJokerWinLineVo winline)
		{
			int wildType = 11;

			if(winline._items.Count == 4)
			{
				if(winline._wildCountFromStart == 3)
				{
					if(winline._symbolType != 11 && winline._symbolType != 12 && winline._symbolType != 9 && winline._symbolType != 10)
					{
						winline._symbolType = wildType;
						winline._items.RemoveAt(winline._items.Count - 1);
					}
				}
			}
			else if(winline._items.Count == 5)
			{
				if(winline._wildCountFromStart == 4)
				{
					if(winline._symbolType != 11 && winline._symbolType != 12 && winline._symbolType != 9 && winline._symbolType != 10)
					{
						winline._symbolType = wildType;
						winline._items.RemoveAt(winline._items.Count - 1);
					}
				}
			}
		}

		/// <summary>
		/// Looks up the bet multiplier from the symbol and the number of items (3, 4 or 5). Any
		/// other symbol, including the scatter (12), or any other count leaves the multiplier at 0.
		/// </summary>
		private void CountBetMultiplierInWinline(MegaJokerWinLineVo winline)
		{
			float multiplier = 0;

			// casi pismena mozne vyhry
			switch(winline._symbolType)
			{
				case 1:
				case 2:
				case 3:
				case 4:
					if(winline._items.Count == 3)
					{
						multiplier = 0.1f;
					}
					else if(winline._items.Count == 4)
					{
						multiplier = 0.2f;
					}
					else if(winline._items.Count == 5)
					{
						multiplier = 0.5f;
					}
					break;
				case 5:
				case 6:
					if(winline._items.Count == 3)
					{
						multiplier = 0.2f;
					}
					else if(winline._items.Count == 4)
					{
						multiplier = 0.5f;
					}
					else if(winline._items.Count == 5)
					{
						multiplier = 1f;
					}
					break;
				case 7:
				case 8:
					if(winline._items.Count == 3)
					{
						multiplier = 0.4f;
					}
					else if(winline._items.Count == 4)
					{
						multiplier = 1f;
					}
					else if(winline._items.Count == 5)
					{
						multiplier = 2f;
					}
					break;
				case 9:
				case 10:
					if(winline._items.Count == 3)
					{
						multiplier = 1f;
					}
					else if(winline._items.Count == 4)
					{
						multiplier = 2f;
					}
					else if(winline._items.Count == 5)
					{
						multiplier = 4f;
					}
					break;
				case 11:
					if(winline._items.Count == 3)
					{
						multiplier = 2f;
					}
					else if(winline._items.Count == 4)
					{
						multiplier = 3f;
					}
					else if(winline._items.Count == 5)
					{
						multiplier = 5f;
					}
					break;
			}

			winline._betWinMultiplier = multiplier;
		}

		/// <summary>
		/// Greys out the losing items, then schedules one animation per combination 0.5 s apart
		/// starting at 0.2 s; the scatter gets 2 s more. A closing sound follows, and then either
		/// the feature panel or the normal completion. For example, two lines plus a scatter
		/// animate at 0.2, 0.7 and 1.2 s, the end sound (3 combinations) plays at 3.7 s, and the
		/// panel opens at 4.8 s.
		/// </summary>
		protected override void ZobrazVyherneKombinacie()
		{
			HighlightWinItems();

			_winAnimationSequence = DOTween.Sequence();
			_winAnimationSequence.SetId(TweensId);

			float timeDelay = 0.2f;
			_isFeatureGame = false;

			for(int i = 0; i < _vyherneKombinacie.Count; i++)
			{
				// The for-loop variable is a single variable shared by all iterations, so each
				// callback needs its own copy of the index.
				int lineNumber = i;
				_winAnimationSequence.InsertCallback(timeDelay, () => AnimateWinLine(lineNumber));

				if(_vyherneKombinacie[i]._lineNumber == -1)
				{
					// animujeme scattera
					_isFeatureGame = true;
					timeDelay += 2.0f;
				}

				
				timeDelay += 0.5f;
			}

			// The closing sound and extra wait grow with the number of combinations: 16 or more, 8
			// or more, or 3 or more; fewer than 3 add no sound.
			if(_vyherneKombinacie.Count >= 16)
			{
				_winAnimationSequence.InsertCallback(timeDelay,
					() =>
					{
						SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinEnd3, false, 0, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck);

					});
				timeDelay += 3f;
			}
			else if(_vyherneKombinacie.Count >= 8)
			{
				_winAnimationSequence.InsertCallback(timeDelay,
					() =>
					{
						SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinEnd2, false, 0, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck);
					});
				timeDelay += 2f;
			}
			else if(_vyherneKombinacie.Count >= 3)
			{
				_winAnimationSequence.InsertCallback(timeDelay,
					() =>
					{
						SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinEnd1, false, 0, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck);
					});
				timeDelay += 1;
			}

			timeDelay += 0.1f;

			// On a feature result autospin is stopped and ZobrazVyherneKombinacieComplete is not
			// scheduled here; ShowFeatureGameComplete calls it once the feature game has finished.
			if(_isFeatureGame)
			{
				StopAutoSpin(_isAutoSpin);
				_winAnimationSequence.InsertCallback(timeDelay, FGWindowScript.ShowPanelStart);
			}
			else
			{
				_winAnimationSequence.InsertCallback(timeDelay, () => ZobrazVyherneKombinacieComplete());
			}
		}
		private void ZobrazFeatureGame()
		{
			// Opens the feature popup with the feature multiplier of the prototype chosen for this
			// spin.
			ScreenHolder.Instance.ShowScreen("MiniGames/MiniGameMegaJokerPopup", ((LastPrototype as MegaJokerWinPrototypeVo).FeatureBetWinMultiplier));
		}

		/// <summary>
		/// Greys out every item on every reel and re-enables only the items that belong to a
		/// combination; with no combinations nothing changes.
		/// </summary>
		private void HighlightWinItems()
		{
			if(_vyherneKombinacie.Count > 0)
			{
				foreach(var valec in _valce)
				{
					foreach(var item in valec._valecItems)
					{
						item.Item.GetComponent<MegaJokerValecItemScript>().SetIsDisabled(true);
					}
				}

				for(int k = 0; k < _vyherneKombinacie.Count; k++)
				{
					foreach(var item in _vyherneKombinacie[k]._items)
					{
						item.SetIsDisabled(false);
					}
				}
			}
		}
		/// <summary>
		/// Shows a single combination: it stops all previous item animations, animates its items,
		/// draws its payline (except for the scatter) and, while counting, adds its payout to the
		/// displayed win.
		/// </summary>
		private void AnimateWinLine(int lineNumber)
		{
			ClearWinlines();

			MegaJokerWinLineVo winLine = _vyherneKombinacie[lineNumber];

			for(int i = 0; i < winLine._items.Count; i++)
			{
				Color lineColor = Color.yellow;

				// The scatter has no payline, so its items use yellow.
				if(winLine._lineNumber >= 0)
				{
					lineColor = linesList[winLine._lineNumber].Color;
				}

				winLine._items[i].Animate(winLine._symbolType, i, winLine._items.Count, lineColor, lineNumber);
			}

			if(winLine._symbolType != 12)
			{
				Vector3 linesPosition = new Vector3(-306, -134, 0); // predpripravena pozicia
				int itemWidthToCount = _itemWidth + 3;
				int singleHeight = _itemHeight;

				List<Vector3> path = new List<Vector3>();
				// The drawn path starts half a column left of reel 1, passes through each reel's
				// centre and ends half a column right of reel 5. For example, row 3 on every reel
				// gives points from x = -382.5 to x = 382.5 at y = -134 + 294.
				path.Add(linesPosition + new Vector3(-itemWidthToCount / 2.0f, linesList[winLine._lineNumber].Path[0] * singleHeight, 0));

				for(int i = 0; i < linesList[winLine._lineNumber].Path.Count; i++)
				{
					path.Add(linesPosition + new Vector3(i * itemWidthToCount, linesList[winLine._lineNumber].Path[i] * singleHeight, 0));
				}

				path.Add(linesPosition + new Vector3((linesList[winLine._lineNumber].Path.Count - 1) * itemWidthToCount + itemWidthToCount / 2.0f, linesList[winLine._lineNumber].Path[linesList[winLine._lineNumber].Path.Count - 1] * singleHeight, 0));
				HighlightLine._path = path;

				HighlightLine.DrawLines(linesList[winLine._lineNumber].Color, 6);
			}

			// _currentWin grows line by line as each one is shown, so after the last line it
			// equals the payline total from SpocitajVyhru, with the same decimal rounding; the
			// scatter adds nothing.
			if(_isCountingWin)
			{
				if(winLine._symbolType != 12)
				{
					_currentWin += (long)(_bet * (double)(decimal)winLine._betWinMultiplier);
				}
				ListaBot.RefreshWin(true);
				ListaBot.AnimationWinPlay(lineNumber, _vyherneKombinacie.Count, _totalWinMultiplier);
			}
		}

		/// <summary>
		/// Ends the win presentation. It reports the spin with the feature flag, arms the gamble
		/// button after a basic win, resets counting and time scale, clears the highlights and, in
		/// autospin, presses spin again unless the sequence was killed.
		/// </summary>
		protected override void ZobrazVyherneKombinacieComplete(bool winAnimationSequenceWasKilled = false)
		{
			_winAnimationSequence = null;
			ListaBot.AnimationWinStop();

			AfterEverySpinActions(_isFeatureGame, _isFeatureGame, winAnimationSequenceWasKilled);

			if(_isWin && _winType == WIN_TYPE_BASIC)
			{
				SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true, 0, float.MaxValue, float.MaxValue, null, SoundDuckingSetting.DoNotDuck);
				ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
			}
			
			// This must be cleared before the final clear, which passes _isCountingWin to
			// SetIsDisabled, so every item is re-enabled here.
			_isCountingWin = false;
			RefreshTimeScale(false);
			ZobrazVyherneKombinacieFinalClear();

			// SpinButtonClick either starts the next spin or, while _isWin is set, shows the win
			// animation.
			if(_isAutoSpin && !winAnimationSequenceWasKilled)
			{
				SpinButtonClick();
			}
		}

		private void ZobrazVyherneKombinacieFinalClear()
		{
			ClearWinlines();

			foreach(var valec in _valce)
			{
				// Touches item indices 0 to 5 on every reel, so each reel must hold at least six
				// items.
				for(int j = 0; j < 6; j++)
				{
					valec._valecItems[j].Item.GetComponent<MegaJokerValecItemScript>().SetIsDisabled(_isCountingWin);
				}
			}
		}

		/// <summary>
		/// Stops the animations of every item in the current combinations and hides the drawn
		/// payline; the combination list itself stays as it is.
		/// </summary>
		private void ClearWinlines()
		{
			foreach(var winLine in _vyherneKombinacie)
			{
				foreach(var item in winLine._items)
				{
					item.StopAnimation();
				}
			}
			
			HighlightLine.SetVisible(false);
		}

		/// <summary>
		/// Public entry point that opens the feature popup.
		/// </summary>
		public void ShowPanelStartBonusGameComplete()
		{
			ZobrazFeatureGame();
		}

		/// <summary>
		/// Adds the feature game's credits to both the running and the total win, then finishes the
		/// spin that FGWindowScript had paused.
		/// </summary>
		public void ShowFeatureGameComplete(long winCredits)
		{
			_currentWin += winCredits;
			_totalWin += winCredits;

			ListaBot.RefreshWin(true);

			if(_totalWin > 0)
			{
				_isWin = true;

				// Outside autospin, a positive total puts the spin button into state 3 and shows
				// the gamble button.
				if(!_isAutoSpin)
				{
					ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(3);
				}

				ListaBot.RiskButton.gameObject.SetActive(true);
			}

			// An autospin requested during the feature starts only now, so the completion call
			// below can continue it.
			if(_isWaitingToStartAutoSpin)
			{
				_isWaitingToStartAutoSpin = false;
				_isAutoSpin = true;
			}

			// The argument is false, so autospin, if active, goes on to the next spin.
			ZobrazVyherneKombinacieComplete(false);
		}

		/// <summary>
		/// Editor button: runs 1000 offline rounds without turning the reels and stores every
		/// accepted result as a prototype, then writes the level's binary prototype files and a
		/// log.
		/// </summary>
		[ShowAsButton]
		private void Generuj()
		{
			for(int i = 0; i < 1000; i++)
			{
				NaplnValceDebug();
				// InitValce runs after the strips and final symbols are set and before counting,
				// which reads the reels' _valecItems.
				InitValce(false);
				_vyherneKombinacie = new List<MegaJokerWinLineVo>();
				Spocitaj5Lines();
				SpocitajScatter();
				FixAndRecountMultipliers();
				VygenerujPrototype();
			}

			WinPrototypes.Instance.GenerateBinaryFilesByLevelId("Levels/MegaJoker");
			WinPrototypes.Instance.Logguj("Levels/MegaJoker");
		}

		/// <summary>
		/// Turns the current reel state into a prototype whose BetWinMultiplier is the sum of all
		/// combination multipliers. A result that has a scatter together with any other combination
		/// is dropped without being saved.
		/// </summary>
		private void VygenerujPrototype()
		{
			var prototype = new MegaJokerWinPrototypeVo
			{
				BetWinMultiplier = 0f,
				IsWin = _vyherneKombinacie.Count >= 1,
				IsFeature = false
			};

			foreach(var winLine in _vyherneKombinacie)
			{
				prototype.BetWinMultiplier += winLine._betWinMultiplier;

				if(winLine._symbolType == 12)
				{
					// A scatter combination is kept only if it is the sole combination, and then
					// the prototype is marked as a feature.
					if(_vyherneKombinacie.Count > 1)
					{
						return;
					}

					prototype.IsFeature = true;
				}
			}

			for(int valecIndex = 0; valecIndex < _valce.Count; valecIndex++)
			{
				// The first and last item of each reel are skipped; with six items per reel this
				// stores four symbols per reel, reel by reel, which is the 20-symbol layout
				// OsefujVyhry reads back with GetRange.
				for(int valecItemIndex = 1; valecItemIndex < _valce[valecIndex]._valecItems.Count - 1; valecItemIndex++)
				{
					prototype.SymbolTypes.Add(_valce[valecIndex]._valecItems[valecItemIndex]._type);
				}
			}

			WinPrototypes.Instance.AddPrototype(prototype, "Levels/MegaJoker");
		}
	}
}
