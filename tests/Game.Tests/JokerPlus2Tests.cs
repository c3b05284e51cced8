using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.jokerPlus2;
using Xunit;
using S = Assets.Main.src.game.engines.jokerPlus2.JokerPlus2Symbols;

namespace Game.Tests
{
    // WILD JOKER 27 (3x3, 27 lines, joker) and its win data generator, through the host.
    public class JokerPlus2Tests : SlotHelpers
    {
        const string Level = Screens + "LevelScreen(Clone)/JokerPlus2(Clone)";
        const string Bot = Level + "/ListaBot(Clone)";

        // From the start, the player raised to the slot's unlock level (18) by the service code, then its tile (the 6th).
        static readonly string[] OpenAtUnlockLevel = OpenAtLevel(18, 6);

        [Fact]
        public void OpensAtItsLevel_PaysItsLinesAsThePaytable_AJokerStandsIn_Collects()
        {
            var output = Run(OpenAtUnlockLevel, PayTable(Bot), Force(9),
                new[] { "wait 2.1", "show " + Level, "wait 6", "show " + Bot, "click " + Bot + "/SpinButton", "wait 5", "show " + Balance });

            var paytable = After(output, "show " + Screens + "PayTablePopup");
            Assert.Contains("Kategoria1_1 \"$5,000\"", paytable);
            Assert.Contains("Kategoria1_2 \"$7,500\"", paytable);
            Assert.Contains("Kategoria7_2 \"$45,000\"", paytable);
            Assert.Contains("Kategoria8_2 \"$150,000\"", paytable);
            // The forced 9x board's first line holds a joker: it is framed and shines as it stands in.
            Assert.Matches(@"Image \[joker\]\s+Ramcek \[ramcek\]\s+ShineAnimation \[shine\]", output.Split("> show " + Level + "\n")[1]);
            Assert.Contains("WinText \"$45,000\"", After(output, "show " + Bot));
            Assert.Contains("VirtualCurrencyText \"140,000\"", After(output, "show " + Balance));
        }

        [Fact]
        public void FeatureButton_LandsTheJokerBoardOfSixtySixTimes_MegaWinCollected()
        {
            var output = Run(OpenAtUnlockLevel,
                new[] { Boss + "ZadelFeatureHru", "wait 1.5", "show " + Level, "wait 12",
                    "show " + Screens + "MegaWinPopup(Clone)/Panel",
                    "click " + Screens + "MegaWinPopup(Clone)/Panel/CollectButton", "wait 4", "click " + Bot + "/SpinButton", "wait 5",
                    "show " + Balance });

            Assert.Equal(3, Regex.Matches(output.Split("> show " + Level + "\n")[1], @"Image \[joker\]").Count);
            Assert.Contains("CoinsText \"$330,000\"", output);
            Assert.Contains("VirtualCurrencyText \"425,000\"", After(output, "show " + Balance));
        }

        [Fact]
        public void GeneratorThroughTheInspectorWritesEveryTableMultiplierAndLosses()
        {
            var (data, _) = Generate(OpenAtUnlockLevel, Level, "JokerPlus2Engine");

            JokerPlus2ScoringTests.AssertHoldsEveryTableMultiplier(GeneratedWinData<WinPrototypeVo>(data, "JokerPlus2WinData"));
            Assert.NotEmpty(GeneratedWinData<WinPrototypeVo>(data, "JokerPlus2LoseData"));
        }
    }

    // JokerPlus2Engine's scoring, in-process on the level prefab's reels.
    [Collection("In-process game")]
    public class JokerPlus2ScoringTests : SlotHelpers
    {
        static JokerPlus2Engine s_Engine;

        // The board reel by reel, rows 0 (bottom) to 2 (top): the order of a prototype's SymbolTypes.
        static List<JokerPlus2WinLineVo> Score(params int[] board)
        {
            if (s_Engine == null) s_Engine = NewLevelWithReelTiles<JokerPlus2Engine>("JokerPlus2");
            SetBoard(s_Engine, board);
            s_Engine._vyherneKombinacie = new List<JokerPlus2WinLineVo>();
            foreach (var step in new[] { "SpocitajLines", "SpocitajWinX2", "FixAndRecountMultipliers" }) Call(s_Engine, step);
            return s_Engine._vyherneKombinacie;
        }

        internal static void AssertHoldsEveryTableMultiplier(List<WinPrototypeVo> wins)
        {
            foreach (var m in WinExpectationVo.CreateWinExpectationsJokerPlus2().SelectMany(x => x.MultiplierChanceList).Select(x => x.Multiplier).Distinct())
                Assert.Contains(wins, p => p.BetWinMultiplier == m);
        }

        [Fact]
        public void LineWin_ThreeOfASymbolOnAnyRowPathPaysItsPaytableRow()
        {
            // Symbol 7 on reel 1 top, reel 2 bottom, reel 3 middle: the path (2,0,1), line 7 of the 27 (rows counted 2 down to 0).
            var win = Assert.Single(Score(S.Symbol1, S.Symbol2, S.Symbol7, S.Symbol7, S.Symbol3, S.Symbol4, S.Symbol2, S.Symbol7, S.Symbol1));
            Assert.Equal((7, S.Symbol7, 0, 6f), (win._lineNumber, win._symbolType, win._jokerCount, win._betWinMultiplier));
        }

        [Theory]
        [InlineData(1, 9f)]  // one joker: the paytable's joker row (6 -> 9)
        [InlineData(2, 9f)]  // the engine counts two jokers but pays the same joker row
        [InlineData(3, 57f)] // three jokers pay every symbol's joker row: 4 x 1.5 + 2 x 6 + 9 + 30
        public void Joker_StandsInOnTheLine_AndPaysTheJokerRow(int jokers, float pays)
        {
            // Symbol 7 across the middle row (line 13), jokers put in from reel 1.
            var board = new[] { S.Symbol1, S.Symbol7, S.Symbol2, S.Symbol3, S.Symbol7, S.Symbol4, S.Symbol2, S.Symbol7, S.Symbol1 };
            for (int reel = 0; reel < jokers; reel++) board[reel * 3 + 1] = S.Joker;
            var middle = Score(board).Where(w => w._lineNumber == 13).ToList();
            Assert.All(middle, w => Assert.Equal(jokers, w._jokerCount));
            Assert.Equal(pays, middle.Sum(w => w._betWinMultiplier));
        }

        [Fact]
        public void FullScreen_OfOneLowSymbolDoublesTheTwentySevenLines_AJokerOrAHighSymbolDoesNot()
        {
            var nine = Enumerable.Repeat(S.Symbol2, 9).ToArray();
            var wins = Score(nine);
            Assert.Equal(28, wins.Count);
            Assert.Equal((-1, 9, 27f), (wins[27]._lineNumber, wins[27]._items.Count, wins[27]._betWinMultiplier));
            Assert.Equal(54f, wins.Sum(w => w._betWinMultiplier));

            nine[4] = S.Joker;
            Assert.DoesNotContain(Score(nine), w => w._lineNumber == -1);
            Assert.Equal(108f, Score(Enumerable.Repeat(S.Symbol5, 9).ToArray()).Sum(w => w._betWinMultiplier));
        }

        [Fact]
        public void WinData_HoldsEveryTableMultiplier_EachBoardPaysWhatItStores()
        {
            var store = CommittedWinData("JokerPlus2");
            var wins = store.JokerPlus2WinPrototypesList;
            var losses = store.JokerPlus2LosePrototypesList;

            AssertHoldsEveryTableMultiplier(wins);
            Assert.NotEmpty(losses);
            foreach (var p in wins.Concat(losses))
                Assert.Equal(p.BetWinMultiplier, Score(p.SymbolTypes.ToArray()).Sum(x => x._betWinMultiplier));
        }
    }
}
