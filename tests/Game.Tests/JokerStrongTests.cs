using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using Assets.Main.src.game;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines;
using Assets.Main.src.game.engines.jokerStrong;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // STRONG FRUIT (issue 11): jobs 27 and 20 through the host, and JokerStrongEngine's scoring in-process.
    public class JokerStrongTests
    {
        const string Screens = "CanvasMain/ScreenHolder";
        const string Level = Screens + "/LevelScreen(Clone)/JokerStrong(Clone)";
        const string Bot = Level + "/ListaBot(Clone)";
        const string Balance = Screens + "/LevelScreen(Clone)/ListaTop(Clone)/CoinInfoBar/VirtualCurrencyText";
        const long Bet = 10000; // the first bet at level 24

        // From the start: the player is set to the slot's unlock level (24) by the service code, then opens the slot.
        static readonly string[] OpenAtUnlockLevel =
        {
            "wait 10",
            "click " + Screens + "/MainMenuScreen(Clone)/ListaTop(Clone)/MenuButton", "wait 1",
            "click " + Screens + "/OptionsPopup(Clone)/Panel/InsertCodeButton", "wait 1",
            "type " + Screens + "/ServiceKeyPopup(Clone)/Panel/Inputfield \"setlevel 24\"",
            "click " + Screens + "/ServiceKeyPopup(Clone)/Panel/SendButton", "wait 1",
            "click " + Screens + "/ServiceKeyPopup(Clone)/Panel/CloseButton", "wait 1",
            "click " + Screens + "/OptionsPopup(Clone)/Panel/CloseButton", "wait 1",
            "click " + Screens + "/MainMenuScreen(Clone)/SlotGamesScroller(Clone)/ScrollRect/Content/ItemBig(Clone)#7/PlayButton",
            "wait 3",
        };

        static string Money(long credits) => string.Format("\"${0:#,##0}\"", credits);

        [Fact]
        public void Job27_OpensSpinsPaysAsThePaytableAndCollects()
        {
            var output = HostRun.Run(HostRun.NewDataFolder(), OpenAtUnlockLevel.Concat(new[]
            {
                "click " + Bot + "/InfoButton", "wait 1", "show " + Screens + "/PayTablePopup(Clone)",
                "click " + Screens + "/PayTablePopup(Clone)/Panel/BackButton", "wait 1",
                "inspect LevelEngineBoss LevelEngineBoss _testNasobok 5",
                "inspect LevelEngineBoss LevelEngineBoss ZadelNasobok", "wait 10", "show " + Bot,
                "click " + Bot + "/SpinButton", "wait 5", "show " + Balance,
            }).ToArray());

            var parts = output.Split("> inspect LevelEngineBoss LevelEngineBoss ZadelNasobok");
            Assert.Contains("PayTableJokerStrong(Clone)", parts[0]);
            Assert.Contains("Kategoria5_1 " + Money(5 * Bet), parts[0]);
            Assert.Contains("Kategoria7_3 " + Money(100 * Bet), parts[0]);
            Assert.Contains("WinText " + Money(5 * Bet), parts[1]);
            Assert.Contains("BigText \"COLLECT\"", parts[1]);
            Assert.Contains(string.Format("VirtualCurrencyText \"{0:#,##0}\"", 100000 - Bet + 5 * Bet), parts[1]);
        }

        [Fact]
        public void Job27_FeatureLowAndHighRunTheWindowToTheFinalWinWhichIsCollected()
        {
            var commands = OpenAtUnlockLevel.ToList();
            for (int round = 0; round < 2; round++)
            {
                commands.Add("inspect LevelEngineBoss LevelEngineBoss ZadelFeatureHru");
                for (int i = 0; i < 120; i++) commands.AddRange(new[] { "wait 1", "show " + Level + "/FGWindow" });
                commands.AddRange(new[] { "show " + Balance, "click " + Bot + "/SpinButton", "wait 5" });
                // A rate-us popup may follow a collect (and hides the slot until it closes).
                commands.AddRange(new[] { "click " + Screens + "/RateUsPopup(Clone)/Panel/LaterButton", "wait 1", "show " + Balance });
            }
            var rounds = HostRun.Run(HostRun.NewDataFolder(), commands.ToArray()).Split("ZadelFeatureHru").Skip(1).ToList();

            var finals = new List<long>();
            foreach (var round in rounds)
            {
                Assert.Contains("PanelStart [featureStart]", round);
                Assert.True(round.IndexOf("PanelStart") < round.IndexOf("PanelEnd [featureEnd]"));
                // The feature board wins nothing else, so the final window shows what the walk paid.
                long final = long.Parse(Regex.Matches(round, "WinCreditText \"\\$([0-9,]+)\"").Last().Groups[1].Value.Replace(",", ""));
                var balances = Regex.Matches(round, "VirtualCurrencyText \"([0-9,]+)\"").Select(m => long.Parse(m.Groups[1].Value.Replace(",", ""))).ToList();
                Assert.Equal(balances[0] + final, balances[1]);
                finals.Add(final);
            }
            Assert.Contains(finals, f => f > 0 && f < JokerStrongEngine.FEATURE_HIGH_MULTIPLIER * Bet);
            Assert.Contains(finals, f => f >= JokerStrongEngine.FEATURE_HIGH_MULTIPLIER * Bet && f <= JokerStrongEngine.FEATURE_MAX_MULTIPLIER * Bet);
        }

        [Fact]
        public void Job20_GeneratorThroughTheInspectorWritesTheWinAndLoseData()
        {
            var data = HostRun.NewDataFolder();
            Directory.CreateDirectory(Path.Combine(data, "Assets", "Resources"));
            var output = HostRun.Run(data, OpenAtUnlockLevel.Append("inspect " + Level + " JokerStrongEngine Generuj").ToArray());

            Assert.Contains("Feature game low", output);
            var formatter = new BinaryFormatter();
            List<JokerStrongWinPrototypeVo> Read(string name)
            {
                using var stream = File.OpenRead(Path.Combine(data, "Assets", "Resources", name + ".txt"));
                return (List<JokerStrongWinPrototypeVo>)formatter.Deserialize(stream);
            }
            AssertHoldsTheExpectationTables(Read("JokerStrongWinData"));
            Assert.NotEmpty(Read("JokerStrongLoseData"));
        }

        internal static void AssertHoldsTheExpectationTables(List<JokerStrongWinPrototypeVo> wins)
        {
            foreach (var m in WinExpectationVo.CreateWinExpectationsJokerStrong().SelectMany(e => e.MultiplierChanceList).Select(c => c.Multiplier).Distinct())
            {
                if (m == -1) Assert.Contains(wins, p => p.IsFeatureLow);
                else if (m == -2) Assert.Contains(wins, p => p.IsFeatureHigh);
                else Assert.Contains(wins, p => p.BetWinMultiplier == m && !p.IsFeatureLow && !p.IsFeatureHigh);
            }
        }

    }

    // JokerStrongEngine's scoring, in-process on the level prefab's reels.
    [Collection("In-process game")]
    public class JokerStrongScoringTests
    {

        static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);

        static JokerStrongEngine NewEngine()
        {
            var engine = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Levels/JokerStrong")).GetComponent<JokerStrongEngine>();
            var valce = new List<ValecScript> { engine.Valec1, engine.Valec2, engine.Valec3, engine.Valec4, engine.Valec5 };
            typeof(LevelEngine).GetField("_valce", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(engine, valce);
            typeof(LevelEngine).GetMethod("DefineLines", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(engine, null);
            foreach (var valec in valce) valec._rotateItemsTypes = new List<int> { 1, 2, 3, 4, 5 };
            Call(engine, "InitValce", true);
            return engine;
        }

        // The board reel by reel, rows 0 (bottom) to 2 (top): the order of a prototype's SymbolTypes.
        static List<JokerStrongWinLineVo> Score(JokerStrongEngine engine, IList<int> board)
        {
            var valce = new[] { engine.Valec1, engine.Valec2, engine.Valec3, engine.Valec4, engine.Valec5 };
            for (int i = 0; i < 15; i++) valce[i / 3]._valecItems[i % 3 + 1].SetType(board[i]);
            return (List<JokerStrongWinLineVo>)Call(engine, "SpocitajKombinacie");
        }

        [Fact]
        public void LineWin_PaysTheRunFromReel1AsThePaytable()
        {
            var wins = Score(NewEngine(), new[] { 1, 7, 6, 1, 7, 6, 4, 7, 6, 5, 2, 6, 6, 3, 6 });

            Assert.Equal(new[] { (0, 7, 3, 10f), (1, 6, 5, 20f), (2, 1, 2, 1f) },
                wins.Select(w => (w._lineNumber, w._symbolType, w._items.Count, w._betWinMultiplier)));
        }

        [Fact]
        public void JokerRule_JokerStandsInOnLinesAndScattersPayAnywhere()
        {
            var wins = Score(NewEngine(), new[] { 4, 9, 2, 3, 5, 9, 8, 5, 2, 6, 5, 7, 8, 8, 3 });

            Assert.Equal(new[] { (-2, 8, 3, 0, 2f), (0, 5, 4, 1, 10f), (1, 2, 3, 1, 2f) },
                wins.Select(w => (w._lineNumber, w._symbolType, w._items.Count, w._jokerCount, w._betWinMultiplier)));
        }

        [Fact]
        public void FeatureTrigger_ThreeJokersStartTheWalkWhichPaysTheLinesThroughTheToken()
        {
            var engine = NewEngine();
            var wins = Score(engine, new[] { 2, 3, 4, 5, 6, 9, 9, 2, 3, 4, 5, 9, 6, 7, 2 });

            var trigger = Assert.Single(wins);
            Assert.Equal((JokerStrongWinLineVo.LINE_NUMBER_JOKER, 3, 0f), (trigger._lineNumber, trigger._jokerCount, trigger._betWinMultiplier));
            // Token on reel 1 bottom: 5 (bottom line); reel 1 top: 5 + 5; reel 2 bottom: 2; reel 2 middle: 2; reel 3 top: 5.
            Assert.Equal(24f, (float)Call(engine, "SpocitajFeatureVyhru"));
        }

        [Fact]
        public void WinData_HoldsTheTablesAndItsFeatureBoardsScoreIntoTheirPools()
        {
            var prototypes = new GameObject("WinPrototypes").AddComponent<WinPrototypes>();
            prototypes.InitWinData("Levels/JokerStrong");
            JokerStrongTests.AssertHoldsTheExpectationTables(prototypes.JokerStrongWinPrototypesList);

            var engine = NewEngine();
            foreach (var board in prototypes.JokerStrongWinPrototypesList.Where(p => p.IsFeatureLow || p.IsFeatureHigh))
            {
                Assert.Equal(JokerStrongWinLineVo.LINE_NUMBER_JOKER, Assert.Single(Score(engine, board.SymbolTypes))._lineNumber);
                float walk = (float)Call(engine, "SpocitajFeatureVyhru");
                Assert.Equal(board.IsFeatureHigh, walk >= JokerStrongEngine.FEATURE_HIGH_MULTIPLIER);
                Assert.InRange(walk, 1f, JokerStrongEngine.FEATURE_MAX_MULTIPLIER);
            }
        }
    }
}
