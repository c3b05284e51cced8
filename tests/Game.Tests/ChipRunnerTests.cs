using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.chipRunner;
using UnityEngine;
using Xunit;
using S = Assets.Main.src.game.engines.chipRunner.ChipRunnerSymbols;

namespace Game.Tests
{
    // Job 23 (SUPER CHIP: 3x3, 5 lines, chip chance wheel) and job 20 for this slot.
    public class ChipRunnerTests
    {
        const string Tile = "CanvasMain/ScreenHolder/MainMenuScreen(Clone)/SlotGamesScroller(Clone)/ScrollRect/Content/ItemBig(Clone)#3/PlayButton";
        const string Level = "CanvasMain/ScreenHolder/LevelScreen(Clone)/ChipRunner(Clone)";
        const string Bot = Level + "/ListaBot(Clone)";
        const string Balance = "CanvasMain/ScreenHolder/LevelScreen(Clone)/ListaTop(Clone)/CoinInfoBar";
        const string Boss = "inspect LevelEngineBoss LevelEngineBoss ";

        static long Shown(string output, string name, int nth = 1) =>
            long.Parse(output.Split(name + " \"")[nth].Split('"')[0].Trim('$').Replace(",", ""));

        [Fact]
        public void Slot_OpensSpinsAndPaysALineAsItsPaytable()
        {
            var output = HostRun.Run(HostRun.NewDataFolder(), "wait 20", "click " + Tile, "wait 5",
                Boss + "_testNasobok 8", Boss + "ZadelNasobok", "wait 4", "show " + Bot, "show " + Balance,
                "click " + Bot + "/SpinButton", "wait 5", "show " + Balance,
                "click " + Bot + "/InfoButton", "wait 2", "show CanvasMain/ScreenHolder/PayTablePopup(Clone)");

            Assert.Equal(5000, Shown(output, "BetText"));
            Assert.Equal(40000, Shown(output, "WinText"));
            Assert.Equal(95000, Shown(output, "VirtualCurrencyText"));
            Assert.Equal(135000, Shown(output, "VirtualCurrencyText", 2));
            Assert.Equal(40000, Shown(output, "Ceresna1"));
            Assert.Equal(300000, Shown(output, "Sedma1"));
            Assert.Equal(10000, Shown(output, "BlueChip1"));
        }

        [Fact]
        public void ChipTripleOnTheMiddleLine_WheelPrizeIsAddedAndCollected()
        {
            var output = HostRun.Run(HostRun.NewDataFolder(), "wait 20", "click " + Tile, "wait 5",
                Boss + "ZadelFeatureHru", "wait 3", "show " + Level + "/LineSelector", "show " + Bot + "/WiningPanel",
                "wait 8", "show " + Level + "/FeatureGame", "click " + Level + "/FeatureGame/Koleso/SpinButton", "wait 11",
                "show " + Level, "click " + Bot + "/SpinButton", "wait 5", "show " + Balance);

            Assert.Contains("Title [title]", output);
            Assert.Equal(10000, Shown(output, "WinText"));
            Assert.Contains("Item1 \"200K\"", output);
            var win = Shown(output, "WinText", 2);
            Assert.Contains((win - 10000) / 5000, new long[] { 5, 10, 15, 20, 30, 40 });
            Assert.Equal(0, (win - 10000) % 5000);
            Assert.DoesNotContain("FeatureGame", output.Split("> show " + Level + "\n")[1]);
            Assert.Equal(95000 + win, Shown(output, "VirtualCurrencyText"));
        }

        // The engine's own scoring on a board given row by row from the bottom, reel by reel (as the win data stores it).
        static ChipRunnerEngine s_Engine;

        static ChipRunnerEngine Score(params int[] board)
        {
            const BindingFlags own = BindingFlags.Instance | BindingFlags.NonPublic;
            if (s_Engine == null)
            {
                s_Engine = Object.Instantiate(Resources.Load<GameObject>("Levels/ChipRunner")).GetComponent<ChipRunnerEngine>();
                foreach (var valec in new[] { s_Engine.Valec1, s_Engine.Valec2, s_Engine.Valec3 })
                {
                    valec._rotateItemsTypes = new List<int> { S.Ceresna };
                    valec.Init("ValecItems/ChipRunnerValecItem", 124, 3);
                }
                typeof(ChipRunnerEngine).GetMethod("DefineLines", own).Invoke(s_Engine, null);
            }
            var reels = new[] { s_Engine.Valec1, s_Engine.Valec2, s_Engine.Valec3 };
            for (int i = 0; i < 9; i++) reels[i / 3]._valecItems[i % 3 + 1].SetType(board[i]);
            s_Engine._vyherneKombinacie = new List<ChipRunnerWinLineVo>();
            typeof(ChipRunnerEngine).GetMethod("SpocitajLines", own).Invoke(s_Engine, null);
            typeof(ChipRunnerEngine).GetMethod("RecountMultipliers", own).Invoke(s_Engine, null);
            return s_Engine;
        }

        static bool ChipChance(ChipRunnerEngine e) =>
            (bool)typeof(ChipRunnerEngine).GetField("_isChipChance", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(e);

        [Fact]
        public void Lines_ThreeOfAKindOnALinePaysItsRow_ADiagonalToo()
        {
            var e = Score(S.Hruska, S.Bar, S.Melon, S.Slivka, S.Hruska, S.Melon, S.Ceresna, S.Bar, S.Hruska);
            var line = Assert.Single(e._vyherneKombinacie);
            Assert.Equal((4, S.Hruska, 12f), (line._lineNumber, line._symbolType, line._betWinMultiplier));
        }

        [Fact]
        public void Sedma_PaysOnlyAsItsOwnTriple_SubstitutesNothing()
        {
            var e = Score(S.Sedma, S.Bar, S.Sedma, S.Bar, S.Bar, S.Sedma, S.Bar, S.Melon, S.Sedma);
            var line = Assert.Single(e._vyherneKombinacie);
            Assert.Equal((1, S.Sedma, 60f), (line._lineNumber, line._symbolType, line._betWinMultiplier));
        }

        [Theory]
        [InlineData(1, true)]  // middle row: the chip chance
        [InlineData(2, false)] // top row: a plain 2x line
        public void ChipTriple_StartsTheChanceOnlyOnTheMiddleLine(int row, bool chance)
        {
            var board = new[] { S.Bar, S.Melon, S.Zvonec, S.Melon, S.Zvonec, S.Hruska, S.Hruska, S.Bar, S.Melon };
            board[row] = S.BlueChip; board[3 + row] = S.BlueChip; board[6 + row] = S.RedChip;
            Assert.Empty(Score(board)._vyherneKombinacie); // blue and red chips are not one symbol
            board[6 + row] = S.BlueChip;
            var e = Score(board);
            Assert.Equal(2f, Assert.Single(e._vyherneKombinacie)._betWinMultiplier);
            Assert.Equal(chance, ChipChance(e));
        }

        [Fact]
        public void WinData_HoldsEveryTableMultiplierAndChipChanceBoards_EachBoardPaysWhatItStores()
        {
            var store = new GameObject("WinPrototypes").AddComponent<WinPrototypes>();
            var wins = store.BinaryDeserialize<List<ChipRunnerWinPrototypeVo>>("ChipRunnerWinData");
            var losses = store.BinaryDeserialize<List<ChipRunnerWinPrototypeVo>>("ChipRunnerLoseData");

            var wanted = WinExpectationVo.CreateWinExpectationsChipRunner().SelectMany(x => x.MultiplierChanceList).Select(x => x.Multiplier).Where(m => m > 0).Distinct();
            foreach (var m in wanted) Assert.Contains(wins, p => !p.IsChipChance && p.BetWinMultiplier == m);
            Assert.Contains(wins, p => p.IsChipChance && p.BetWinMultiplier == 2);
            Assert.NotEmpty(losses);
            foreach (var p in wins.Concat(losses))
            {
                var e = Score(p.SymbolTypes.ToArray());
                Assert.Equal(p.BetWinMultiplier, e._vyherneKombinacie.Sum(x => x._betWinMultiplier));
                Assert.Equal(p.IsChipChance, ChipChance(e));
            }
        }
    }
}
