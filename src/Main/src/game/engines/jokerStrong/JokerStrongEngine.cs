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

namespace Assets.Main.src.game.engines.jokerStrong
{
    /// <summary>
    /// Five reels of three rows and 5 lines, paid as PayTableJokerStrong shows; the Joker is wild
    /// on the lines. Three or more Jokers in view start the feature: a joker token walks over all 15
    /// items of the board, and every line through the item it stands on pays with it as a Joker.
    /// </summary>
    public class JokerStrongEngine : LevelEngine
    {
        public ValecScript Valec1;
        public ValecScript Valec2;
        public ValecScript Valec3;
        public ValecScript Valec4;
        public ValecScript Valec5;

        public JokerStrongFGWindowScript FGWindowScript;
        public JokerStrongFGAnimScript FGAnimScript;

        private const int _itemWidth = 156;
        private const int _itemHeight = 136;

        /// <summary>
        /// A feature whose walk pays at least FEATURE_HIGH_MULTIPLIER bets is a high feature, below
        /// it a low one; the generator keeps no walk paying more than FEATURE_MAX_MULTIPLIER.
        /// </summary>
        public const float FEATURE_HIGH_MULTIPLIER = 20f;
        public const float FEATURE_MAX_MULTIPLIER = 100f;

        public List<JokerStrongWinLineVo> _vyherneKombinacie = new List<JokerStrongWinLineVo>();

        /// <summary>
        /// Set from the spin whose Jokers start the feature until the feature's final window closes;
        /// the buttons and the level-up popup wait for it.
        /// </summary>
        private bool _padolFeature;

        private int _prewRandomType = 7;

        public override void Init()
        {
            _valce = new List<ValecScript> { Valec1, Valec2, Valec3, Valec4, Valec5 };
            FGWindowScript.transform.SetAsLastSibling();

            base.Init();
        }

        protected override bool GetIsButtonsDisabled()
        {
            return base.GetIsButtonsDisabled() || _padolFeature;
        }

        protected override bool TryShowLevelUp()
        {
            if (_padolFeature)
            {
                return false;
            }

            return base.TryShowLevelUp();
        }

        protected override void DefineLines()
        {
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("00aeef"), new List<int> { 1, 1, 1, 1, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("a186be"), new List<int> { 2, 2, 2, 2, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("69f04c"), new List<int> { 0, 0, 0, 0, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ffdf00"), new List<int> { 2, 1, 0, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ed1c24"), new List<int> { 0, 1, 2, 1, 0 }));
        }

        public override void SpinButtonClick()
        {
            base.SpinButtonClick();

            if (!ListaBot.SpinButton.interactable)
            {
                return;
            }

            // While wins count (the feature included) a press only speeds the display up.
            if (_isCountingWin)
            {
                if (_winAnimationSequence != null && _winAnimationSequence.Elapsed() >= 0.21f)
                {
                    RefreshTimeScale(true);
                }

                return;
            }

            if (_isSpinning)
            {
                if (SpinSequence.Elapsed() < SpinSequence.Duration())
                {
                    RefreshTimeScale(true);
                }

                return;
            }

            if (_isWin)
            {
                ListaBot.ShowWinAnimation();
            }
            else
            {
                Spin();
            }
        }

        private void Spin()
        {
            if (ProfileHelper.GetSoftCurrency() < _bet)
            {
                StopAutoSpin(false);
                SpecialOfferManager.Instance.ActionNoCredits();
                return;
            }

            _isSpinning = true;
            OsefujVyhry();

            AnalyticsWrapper.ReportSpinStart(ProfileHelper.GetSoftCurrency(), _bet, _isAutoSpin);
            ProfileHelper.AddExperience(ProfileHelper.GetRewardExperienceByBet(_bet), "Levels/JokerStrong");
            ProfileHelper.AddSoftCurrency(-_bet, "SLOT_SPIN");
            ProfileHelper.ReportSpin("SlotDefJokerStrong");

            RefreshButtons();
            SoundManager.PlaySFX(SoundModel.Instance.ValecSpining);

            var drop = 13;
            foreach (var valec in _valce)
            {
                valec.Rotate(drop);
            }

            // Reels stop left to right at 0.8 to 1.6 s; Valec5 stops last and its stop scores the
            // spin.
            var time = 0.6f;
            SpinSequence = DOTween.Sequence();
            SpinSequence.SetId(TweensId);
            foreach (var valec in _valce)
            {
                var valecToStop = valec;
                time += 0.2f;
                SpinSequence.InsertCallback(time, () => { valecToStop.Stop(); });
            }
        }

        private void SpinValecSequenceComplete(ValecScript valec)
        {
            if (valec == Valec5)
            {
                OnSpinComplete();
            }
        }

        private void OnSpinComplete()
        {
            RefreshTimeScale();
            SpocitajVyhru();
            _isSpinning = false;
            RefreshButtons();
        }

        protected override void InitValce(bool isGeneratorMode = false)
        {
            foreach (var valec in _valce)
            {
                valec.Init("ValecItems/JokerStrongValecItem", _itemHeight, 3, false, false);
                valec.SignalRotationFinished.AddListener(SpinValecSequenceComplete);
            }
        }

        /// <summary>
        /// 40 spinning symbols and 3 random landing symbols per reel; OsefujVyhry then puts the
        /// chosen outcome in place of the landing symbols.
        /// </summary>
        protected override void NaplnValce()
        {
            foreach (var valec in _valce)
            {
                var rotateTypes = new List<int>();
                for (var i = 0; i < 40; i++)
                {
                    rotateTypes.Add(GetRandomSelectedType(rotateTypes));
                }

                valec._rotateItemsTypes = rotateTypes;
            }

            foreach (var valec in _valce)
            {
                var lastTypes = new List<int>();
                for (var i = 0; i < 3; i++)
                {
                    lastTypes.Add(GetRandomSelectedType(lastTypes));
                }

                valec.SetLastItems(lastTypes);
            }
        }

        private void OsefujVyhry()
        {
            NaplnValce();

            var prototype = BrainScript.Instance.GetWinPrototypeVoByBet(_bet, "Levels/JokerStrong") as JokerStrongWinPrototypeVo;

            if (LevelEngineBoss.Instance._testZadelFeatureGame)
            {
                prototype = BrainScript.Instance.GetFeatureGamePrototypeByLevelId(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId) as JokerStrongWinPrototypeVo;
            }

            if (LevelEngineBoss.Instance._testZadelNasobok)
            {
                var nasobok = LevelEngineBoss.Instance._testNasobok;
                if (WinPrototypes.Instance.WantedMultiplierJokerStrong.IndexOf(nasobok) == -1)
                {
                    nasobok = WinPrototypes.Instance.WantedMultiplierJokerStrong[0];
                    var multipls = string.Join(";", WinPrototypes.Instance.WantedMultiplierJokerStrong.Select(x => x.ToString()).ToArray());
                    Debug.LogError(LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId + " nema taky nasoobok definovany! su definovane tieto:" + multipls);
                }

                prototype = WinPrototypes.Instance.GetRandomByWinMultiplier(nasobok, "Levels/JokerStrong") as JokerStrongWinPrototypeVo;
            }

            // SymbolTypes holds the three visible rows reel by reel.
            if (prototype != null && prototype.SymbolTypes.Count >= 15)
            {
                for (var i = 0; i < _valce.Count; i++)
                {
                    _valce[i].SetLastItems(prototype.SymbolTypes.GetRange(i * 3, 3));
                }

                LastPrototype = prototype;
            }
        }

        /// <summary>
        /// 1 to 9, the previous symbol repeating in 100 - pravdepodobnostZmeny % of draws; the
        /// Scatter and the Joker come at most once in one list.
        /// </summary>
        private int GetRandomSelectedType(List<int> valecSymbols, int pravdepodobnostZmeny = 90)
        {
            var randomType = _prewRandomType;
            if (Random.Range(0, 100) < pravdepodobnostZmeny)
            {
                randomType = Random.Range(1, 10);
            }

            while ((randomType == JokerStrongSymbols.Joker || randomType == JokerStrongSymbols.Scatter) && valecSymbols.Contains(randomType))
            {
                randomType = Random.Range(JokerStrongSymbols.Symbol1, JokerStrongSymbols.Symbol7 + 1);
            }

            _prewRandomType = randomType;
            return randomType;
        }

        private JokerStrongValecItemScript GetItem(int valec, int riadok)
        {
            return _valce[valec]._valecItems[riadok + 1] as JokerStrongValecItemScript;
        }

        private void SpocitajVyhru()
        {
            _isCountingWin = true;
            _vyherneKombinacie = SpocitajKombinacie();

            _totalWin = 0;
            _totalWinMultiplier = 0;
            foreach (var kombinacia in _vyherneKombinacie)
            {
                _totalWin += (long)(_bet * (double)kombinacia._betWinMultiplier);
                _totalWinMultiplier += kombinacia._betWinMultiplier;
            }

            _isWin = _totalWin > 0;
            _padolFeature = _vyherneKombinacie.Any(x => x._lineNumber == JokerStrongWinLineVo.LINE_NUMBER_JOKER);

            RefreshWinType();

            // A spin that starts the feature is shown line by line whatever it pays, so the
            // feature follows it.
            if (_winType == WIN_TYPE_BASIC || _padolFeature)
            {
                ZobrazVyherneKombinacie();
                PrepareRiskButton();
            }
            else
            {
                SoundManager.PlaySFX(SoundModel.Instance.MegaWinStart, false, 0f, 0.5f);
                var totalWinSequence = DOTween.Sequence();
                totalWinSequence.SetId(TweensId);
                totalWinSequence.InsertCallback(0f, () => { AnimationHelper.PlayAnimation(gameObject, ShakeAnimationId); });
                totalWinSequence.InsertCallback(0f, ShowBigWinAnimationsOnItems);

                StopAutoSpin(_isAutoSpin);
                var popup = _winType == WIN_TYPE_BIG_WIN ? "BigWinPopup" : "MegaWinPopup";
                totalWinSequence.InsertCallback(2.1f, () => { ScreenHolder.Instance.ShowScreen(popup); });
            }
        }

        private void ShowBigWinAnimationsOnItems()
        {
            foreach (var kombinacia in _vyherneKombinacie)
            {
                foreach (var item in kombinacia._items)
                {
                    item.AnimateBigFlare();
                    item.AnimateCorner();
                }
            }
        }

        /// <summary>
        /// Every win of the board in view: the Scatters, the Jokers that start the feature, then the
        /// lines, each with its multiplier.
        /// </summary>
        private List<JokerStrongWinLineVo> SpocitajKombinacie()
        {
            var kombinacie = new List<JokerStrongWinLineVo>();
            SpocitajAnywhere(kombinacie, JokerStrongSymbols.Scatter, JokerStrongWinLineVo.LINE_NUMBER_SCATTER);
            SpocitajAnywhere(kombinacie, JokerStrongSymbols.Joker, JokerStrongWinLineVo.LINE_NUMBER_JOKER);
            SpocitajLines(kombinacie, null);

            foreach (var kombinacia in kombinacie)
            {
                CountBetMultiplierInWinline(kombinacia);
            }

            return kombinacie;
        }

        /// <summary>
        /// Three or more of the symbol anywhere in view make one win.
        /// </summary>
        private void SpocitajAnywhere(List<JokerStrongWinLineVo> kombinacie, int symbol, int lineNumber)
        {
            var kombinacia = new JokerStrongWinLineVo { _lineNumber = lineNumber, _symbolType = symbol };
            for (var valec = 0; valec < _valce.Count; valec++)
            {
                for (var riadok = 0; riadok < 3; riadok++)
                {
                    if (GetItem(valec, riadok)._type == symbol)
                    {
                        kombinacia._items.Add(GetItem(valec, riadok));
                    }
                }
            }

            if (symbol == JokerStrongSymbols.Joker)
            {
                kombinacia._jokerCount = kombinacia._items.Count;
            }

            if (kombinacia._items.Count >= 3)
            {
                kombinacie.Add(kombinacia);
            }
        }

        /// <summary>
        /// A line pays its longest run from reel 1 of its first non-Joker symbol, Jokers standing
        /// in for it: 3 to 5 items, or 2 for Symbol1. Scatters and all-Joker lines do not pay on a
        /// line. chodiaciJoker, when given, counts as a Joker whatever it shows, and only lines
        /// whose run holds it are kept, with its place in _jokerIndex.
        /// </summary>
        private void SpocitajLines(List<JokerStrongWinLineVo> kombinacie, JokerStrongValecItemScript chodiaciJoker)
        {
            for (var i = 0; i < linesList.Count; i++)
            {
                var items = new List<JokerStrongValecItemScript>();
                for (var valec = 0; valec < _valce.Count; valec++)
                {
                    items.Add(GetItem(valec, linesList[i].Path[valec]));
                }

                var types = items.Select(x => x == chodiaciJoker ? JokerStrongSymbols.Joker : x._type).ToList();
                var symbol = types.FirstOrDefault(x => x != JokerStrongSymbols.Joker);
                if (symbol == 0 || symbol == JokerStrongSymbols.Scatter)
                {
                    continue;
                }

                var dlzka = 0;
                while (dlzka < types.Count && (types[dlzka] == symbol || types[dlzka] == JokerStrongSymbols.Joker))
                {
                    dlzka++;
                }

                if (dlzka < 3 && !(dlzka == 2 && symbol == JokerStrongSymbols.Symbol1))
                {
                    continue;
                }

                var kombinacia = new JokerStrongWinLineVo { _lineNumber = i, _symbolType = symbol };
                kombinacia._items = items.GetRange(0, dlzka);
                kombinacia._jokerCount = types.GetRange(0, dlzka).Count(x => x == JokerStrongSymbols.Joker);
                kombinacia._jokerIndex = chodiaciJoker == null ? -1 : kombinacia._items.IndexOf(chodiaciJoker);

                if (chodiaciJoker == null || kombinacia._jokerIndex >= 0)
                {
                    kombinacie.Add(kombinacia);
                }
            }
        }

        /// <summary>
        /// The pays of PayTableJokerStrong: category N is symbol N and the Scatter is category 8.
        /// The Jokers that start the feature pay nothing themselves.
        /// </summary>
        private void CountBetMultiplierInWinline(JokerStrongWinLineVo winline)
        {
            var count = winline._items.Count;
            var multiplier = 0f;
            switch (winline._symbolType)
            {
                case JokerStrongSymbols.Symbol1:
                    multiplier = count == 2 ? 1 : count == 3 ? 2 : count == 4 ? 5 : 10;
                    break;
                case JokerStrongSymbols.Symbol2:
                case JokerStrongSymbols.Symbol3:
                case JokerStrongSymbols.Symbol4:
                    multiplier = count == 3 ? 2 : count == 4 ? 5 : 10;
                    break;
                case JokerStrongSymbols.Symbol5:
                case JokerStrongSymbols.Symbol6:
                    multiplier = count == 3 ? 5 : count == 4 ? 10 : 20;
                    break;
                case JokerStrongSymbols.Symbol7:
                    multiplier = count == 3 ? 10 : count == 4 ? 40 : 100;
                    break;
                case JokerStrongSymbols.Scatter:
                    multiplier = count == 3 ? 2 : count == 4 ? 10 : 20;
                    break;
            }

            winline._betWinMultiplier = multiplier;
        }

        /// <summary>
        /// How long one win shows: longer with Jokers on it (they shine first) and for the higher
        /// symbols, as JokerStrongValecItemScript.Animate plays them.
        /// </summary>
        private float GetCasKombinacie(JokerStrongWinLineVo kombinacia)
        {
            var cas = 0.8f;
            if (kombinacia._jokerCount > 0)
            {
                cas += 0.9f;
            }

            if (kombinacia._symbolType == JokerStrongSymbols.Symbol5 || kombinacia._symbolType == JokerStrongSymbols.Symbol6)
            {
                cas += 0.8f;
            }
            else if (kombinacia._symbolType == JokerStrongSymbols.Symbol7)
            {
                cas += 4f;
            }

            return cas;
        }

        protected override void ZobrazVyherneKombinacie()
        {
            _winAnimationSequence = DOTween.Sequence();
            _winAnimationSequence.SetId(TweensId);

            var time = 0.2f;
            for (var i = 0; i < _vyherneKombinacie.Count; i++)
            {
                var lineOrder = i;
                var animTime = GetCasKombinacie(_vyherneKombinacie[i]);
                _winAnimationSequence.InsertCallback(time, () => { AnimateWinLine(lineOrder, animTime); });
                time += animTime;
            }

            if (_padolFeature)
            {
                _winAnimationSequence.InsertCallback(time, FGWindowScript.ShowPanelStart);
            }
            else
            {
                _winAnimationSequence.InsertCallback(time, () => { ZobrazVyherneKombinacieComplete(false); });
            }
        }

        private void AnimateWinLine(int lineOrder, float animTime)
        {
            ClearWinlines();

            var kombinacia = _vyherneKombinacie[lineOrder];
            var color = kombinacia._lineNumber >= 0 ? linesList[kombinacia._lineNumber].Color : Color.yellow;
            for (var i = 0; i < kombinacia._items.Count; i++)
            {
                kombinacia._items[i].Animate(kombinacia._symbolType, i, kombinacia._items.Count, color, lineOrder, kombinacia._lineNumber, kombinacia._jokerCount);
            }

            if (kombinacia._lineNumber >= 0)
            {
                // Reel k, row r is drawn at (-307 + k * 159, -124 + r * 136); the line runs half a
                // reel past reels 1 and 5.
                var start = new Vector3(-307, -124, 0);
                var itemWidth = _itemWidth + 3;
                var linePath = linesList[kombinacia._lineNumber].Path;

                var path = new List<Vector3>();
                path.Add(start + new Vector3(-itemWidth / 2f, linePath[0] * _itemHeight, 0));
                for (var i = 0; i < linePath.Count; i++)
                {
                    path.Add(start + new Vector3(i * itemWidth, linePath[i] * _itemHeight, 0));
                }

                path.Add(start + new Vector3((linePath.Count - 1) * itemWidth + itemWidth / 2f, linePath[linePath.Count - 1] * _itemHeight, 0));

                HighlightLine._path = path;
                HighlightLine.DrawLines(linesList[kombinacia._lineNumber].Color, 6);
            }

            if (_isCountingWin)
            {
                _currentWin += (long)(_bet * (double)kombinacia._betWinMultiplier);
                ListaBot.RefreshWin(true, animTime);
                ListaBot.AnimationWinPlay(lineOrder, _vyherneKombinacie.Count, _totalWinMultiplier);
            }
        }

        protected override void ZobrazVyherneKombinacieComplete(bool winAnimationSequenceWasKilled = false)
        {
            _winAnimationSequence = null;
            ListaBot.AnimationWinStop();

            var koniecFeature = _padolFeature;
            _padolFeature = false;
            AfterEverySpinActions(koniecFeature, koniecFeature, winAnimationSequenceWasKilled);

            if (_isWin && (_winType == WIN_TYPE_BASIC || koniecFeature))
            {
                SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
                ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
            }

            _isCountingWin = false;
            RefreshTimeScale();
            RefreshButtons();
            ZobrazVyherneKombinacieFinalClear();

            if (_isAutoSpin && !winAnimationSequenceWasKilled)
            {
                SpinButtonClick();
            }
        }

        private void ZobrazVyherneKombinacieFinalClear()
        {
            ClearWinlines();
            foreach (var valec in _valce)
            {
                for (var j = 0; j < 5; j++)
                {
                    (valec._valecItems[j] as JokerStrongValecItemScript).SetIsDisabled(_isCountingWin);
                }
            }
        }

        private void ClearWinlines()
        {
            foreach (var kombinacia in _vyherneKombinacie)
            {
                foreach (var item in kombinacia._items)
                {
                    item.StopAnimation();
                }
            }

            HighlightLine.SetVisible(false);
        }

        /// <summary>
        /// The board's 15 items in the order the joker token walks them: down reel 1, up reel 2,
        /// down reel 3 and so on.
        /// </summary>
        private List<JokerStrongValecItemScript> GetFeaturePolicka()
        {
            var policka = new List<JokerStrongValecItemScript>();
            for (var valec = 0; valec < _valce.Count; valec++)
            {
                for (var i = 0; i < 3; i++)
                {
                    policka.Add(GetItem(valec, valec % 2 == 0 ? 2 - i : i));
                }
            }

            return policka;
        }

        /// <summary>
        /// The lines that pay while the joker token stands on the item.
        /// </summary>
        private List<JokerStrongWinLineVo> SpocitajFeatureKrok(JokerStrongValecItemScript policko)
        {
            var kombinacie = new List<JokerStrongWinLineVo>();
            SpocitajLines(kombinacie, policko);
            foreach (var kombinacia in kombinacie)
            {
                CountBetMultiplierInWinline(kombinacia);
            }

            return kombinacie;
        }

        /// <summary>
        /// What the whole walk pays, in bets.
        /// </summary>
        private float SpocitajFeatureVyhru()
        {
            return GetFeaturePolicka().Sum(x => SpocitajFeatureKrok(x).Sum(y => y._betWinMultiplier));
        }

        /// <summary>
        /// Called by FGWindowScript when the start panel closes: the joker token walks the board
        /// and each step's lines are shown and added to the win; the final window follows.
        /// </summary>
        public void ShowPanelStartBonusGameComplete()
        {
            ListaBot.RiskButton.gameObject.SetActive(false);

            var policka = GetFeaturePolicka();
            var posledne = policka[policka.Count - 1];
            var poslednyTyp = posledne._type;

            ClearWinlines();
            _vyherneKombinacie = new List<JokerStrongWinLineVo>();
            _winAnimationSequence = DOTween.Sequence();
            _winAnimationSequence.SetId(TweensId);

            FGAnimScript.SetPosition(policka[0].transform.position);

            var time = 0.2f;
            foreach (var policko in policka)
            {
                var item = policko;
                _winAnimationSequence.InsertCallback(time, () =>
                {
                    ClearWinlines();
                    FGAnimScript.MoveToItem(item);
                    SoundManager.PlaySFX(SoundModel.Instance.JokerStrongPosuvanieBaru);
                });
                // The token lands and makes the item a Joker after 0.5 s.
                time += 0.6f;

                foreach (var kombinacia in SpocitajFeatureKrok(item))
                {
                    var lineOrder = _vyherneKombinacie.Count;
                    var animTime = GetCasKombinacie(kombinacia);
                    _vyherneKombinacie.Add(kombinacia);
                    _winAnimationSequence.InsertCallback(time, () => { AnimateWinLine(lineOrder, animTime); });
                    time += animTime;
                }
            }

            // The token leaves the last item a Joker, so it gets its own symbol back here.
            _winAnimationSequence.InsertCallback(time, () =>
            {
                ClearWinlines();
                posledne.SetType(poslednyTyp);
                FGWindowScript.ShowFinalWinWindow(_currentWin);
            });
        }

        /// <summary>
        /// Called by FGWindowScript when the final window closes: the feature's win waits to be
        /// collected or gambled.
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

            ZobrazVyherneKombinacieComplete();
        }

        #region GENERATOR

        /// <summary>
        /// Random boards for the generator: five symbols per reel, which InitValce lays on the
        /// reel's items.
        /// </summary>
        private void NaplnValceDebug()
        {
            _prewRandomType = Random.Range(1, 10);
            foreach (var valec in _valce)
            {
                var rotateTypes = new List<int>();
                for (var i = 0; i < 5; i++)
                {
                    rotateTypes.Add(GetRandomSelectedType(rotateTypes));
                }

                valec._rotateItemsTypes = rotateTypes;
            }
        }

        /// <summary>
        /// Scores 10000 random boards with the rules above and writes the level's win and lose
        /// data (JokerStrongWinData, JokerStrongLoseData).
        /// </summary>
        [ShowAsButton]
        private void Generuj()
        {
            for (var i = 0; i < 10000; i++)
            {
                NaplnValceDebug();
                InitValce(true);
                _vyherneKombinacie = SpocitajKombinacie();
                VygenerujPrototype();
            }

            WinPrototypes.Instance.GenerateBinaryFilesByLevelId("Levels/JokerStrong");
            WinPrototypes.Instance.Logguj("Levels/JokerStrong");
        }

        /// <summary>
        /// A board with three or more Jokers goes to the low or high feature pool by what its walk
        /// pays. As in Hunters, it is kept only when the Jokers are its sole win (so the final window
        /// shows what the walk paid) and the walk pays something, at most FEATURE_MAX_MULTIPLIER.
        /// </summary>
        private void VygenerujPrototype()
        {
            var prototype = new JokerStrongWinPrototypeVo
            {
                BetWinMultiplier = 0f,
                IsWin = _vyherneKombinacie.Count >= 1
            };

            foreach (var kombinacia in _vyherneKombinacie)
            {
                prototype.BetWinMultiplier += kombinacia._betWinMultiplier;
            }

            if (_vyherneKombinacie.Any(x => x._lineNumber == JokerStrongWinLineVo.LINE_NUMBER_JOKER))
            {
                var featureVyhra = SpocitajFeatureVyhru();
                if (_vyherneKombinacie.Count > 1 || featureVyhra <= 0 || featureVyhra > FEATURE_MAX_MULTIPLIER)
                {
                    return;
                }

                prototype.IsFeatureHigh = featureVyhra >= FEATURE_HIGH_MULTIPLIER;
                prototype.IsFeatureLow = !prototype.IsFeatureHigh;
            }

            for (var valec = 0; valec < _valce.Count; valec++)
            {
                for (var riadok = 0; riadok < 3; riadok++)
                {
                    prototype.SymbolTypes.Add(GetItem(valec, riadok)._type);
                }
            }

            WinPrototypes.Instance.AddPrototype(prototype, "Levels/JokerStrong");
        }

        #endregion
    }
}
