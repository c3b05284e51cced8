/*
 * Checks the SUPER CHIP slot two ways: through the console host, where echoed commands open it and
 * force a win or the chip feature, and the printed amounts are compared; and in-process, where a
 * board is laid on the reels and the engine's own scoring steps are called by name. The scoring
 * class keeps one engine for all its tests. Every Score call first lays a new board and empties
 * the win list, then runs SpocitajLines and RecountMultipliers. The committed win data is rescored
 * board by board on that same engine.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.chipRunner;
using Xunit;
using S = Assets.Main.src.game.engines.chipRunner.ChipRunnerSymbols;

namespace Game.Tests
{
    // SUPER CHIP (3x3, 5 lines, chip chance wheel) through the host.
    public class ChipRunnerTests : SlotHelpers
    {
        const string Level = Screens + "LevelScreen(Clone)/ChipRunner(Clone)";
        const string Bot = Level + "/ListaBot(Clone)";

        // From the start: SUPER CHIP, the third tile, is open at the first level.
        static readonly string[] Open = OpenTile(3);

        [Fact]
        public void Slot_OpensSpinsAndPaysALineAsItsPaytable()
        {
            // Force(8) with the 5000 bet makes a 40000 win, so the balance reads 95000 after the
            // spin and 135000 once the spin button is clicked again; the paytable rows match 8x,
            // 60x and 2x of 5000.
            var output = Run(Open, Force(8), new[] { "wait 4", "show " + Bot, "show " + Balance, "click " + Bot + "/SpinButton", "wait 5", "show " + Balance },
                PayTable(Bot));

            Assert.Equal(5000, Amounts(output, "BetText")[0]);
            Assert.Equal(40000, Amounts(output, "WinText")[0]);
            Assert.Equal(95000, Amounts(output, "VirtualCurrencyText")[0]);
            Assert.Equal(135000, Amounts(output, "VirtualCurrencyText")[1]);
            Assert.Equal(40000, Amounts(output, "Ceresna1")[0]);
            Assert.Equal(300000, Amounts(output, "Sedma1")[0]);
            Assert.Equal(10000, Amounts(output, "BlueChip1")[0]);
        }

        [Fact]
        public void ChipTripleOnTheMiddleLine_WheelPrizeIsAddedAndCollected()
        {
            // The forced feature lands a chip triple on the middle line, which pays 2x (10000) and
            // brings up the wheel; the wheel's button spins it, and the slot's spin button then
            // collects.
            var output = Run(Open, new[]
            {
                Boss + "ZadelFeatureHru", "wait 3", "show " + Level + "/LineSelector", "show " + Bot + "/WiningPanel",
                "wait 8", "show " + Level + "/FeatureGame", "click " + Level + "/FeatureGame/Koleso/SpinButton", "wait 11",
                "show " + Level, "click " + Bot + "/SpinButton", "wait 5", "show " + Balance,
            });

            Assert.Contains("Title [title]", output);
            Assert.Equal(10000, Amounts(output, "WinText")[0]);
            Assert.Contains("Item1 \"200K\"", output);
            var win = Amounts(output, "WinText")[1];
            // The wheel prize must be a whole number of bets from the set, e.g. a win of 60000
            // gives (60000 - 10000) / 5000 = 10.
            Assert.Contains((win - 10000) / 5000, new long[] { 5, 10, 15, 20, 30, 40 });
            Assert.Equal(0, (win - 10000) % 5000);
            // The split key ends in a newline, so it matches only the plain show of the level and
            // not the earlier show of its LineSelector.
            Assert.DoesNotContain("FeatureGame", output.Split("> show " + Level + "\n")[1]);
            Assert.Equal(95000 + win, Amounts(output, "VirtualCurrencyText")[0]);
        }
    }

    // ChipRunnerEngine's scoring, in-process on the level prefab's reels.
    [Collection("In-process game")]
    public class ChipRunnerScoringTests : SlotHelpers
    {
        // The engine's own scoring on a board given row by row from the bottom, reel by reel (as the win data stores it).
        static ChipRunnerEngine s_Engine;

        /// <summary>
        /// Built on first use and then shared, so each call must overwrite the tiles and replace
        /// the win list, or wins from the previous board would carry over.
        /// </summary>
        static ChipRunnerEngine Score(params int[] board)
        {
            if (s_Engine == null) s_Engine = NewLevelWithReelTiles<ChipRunnerEngine>("ChipRunner");
            SetBoard(s_Engine, board);
            s_Engine._vyherneKombinacie = new List<ChipRunnerWinLineVo>();
            Call(s_Engine, "SpocitajLines");
            Call(s_Engine, "RecountMultipliers");
            return s_Engine;
        }

        static bool ChipChance(ChipRunnerEngine e) => (bool)Field(e, "_isChipChance");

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
            // The base board has no winning line, so any win comes from the three chips put at
            // indices row, 3 + row and 6 + row.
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
            var store = CommittedWinData("ChipRunner");
            var wins = store.ChipRunnerWinPrototypesList;
            var losses = store.ChipRunnerLosePrototypesList;

            // Only positive multipliers need plain boards; chip chance boards are asked for
            // separately at the triple's 2x.
            var wanted = WinExpectationVo.CreateWinExpectationsChipRunner().SelectMany(x => x.MultiplierChanceList).Select(x => x.Multiplier).Where(m => m > 0).Distinct();
            foreach (var m in wanted) Assert.Contains(wins, p => !p.IsChipChance && p.BetWinMultiplier == m);
            Assert.Contains(wins, p => p.IsChipChance && p.BetWinMultiplier == 2);
            Assert.NotEmpty(losses);
            foreach (var p in wins.Concat(losses))
            {
                // Each stored board is scored on the shared engine, and both its summed multiplier
                // and its chip chance flag must match what it stores.
                var e = Score(p.SymbolTypes.ToArray());
                Assert.Equal(p.BetWinMultiplier, e._vyherneKombinacie.Sum(x => x._betWinMultiplier));
                Assert.Equal(p.IsChipChance, ChipChance(e));
            }
        }
    }
}
