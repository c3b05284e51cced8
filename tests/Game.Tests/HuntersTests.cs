/*
 * Checks CRAZY HUNTER through the console host, with the slot opened at its unlock level: the
 * paytable and a forced 8x win, a scatter bonus of ten spins polled every half second, and the win
 * data generator run from the inspector. In-process, boards are laid on a fresh level's reels and
 * scored by calling SpocitajLines, SpocitajScatters and FixAndRecountMultipliers in that order.
 * AssertHoldsTheExpectationTables serves both the generated data and the committed data, and every
 * committed board is rescored as well.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.hunters;
using Xunit;

namespace Game.Tests
{
    // CRAZY HUNTER: play, the bonus and the win data generator through the host, and HuntersEngine's scoring
    // in-process.
    public class HuntersTests : SlotHelpers
    {
        const string Level = Screens + "LevelScreen(Clone)/Hunters(Clone)";
        const string Bot = Level + "/ListaBot(Clone)";
        const long Bet = 20000; // the first bet at level 36

        // From the start: the player is set to the slot's unlock level (36) by the service code, then opens the slot.
        static readonly string[] OpenAtUnlockLevel = OpenAtLevel(36, 9);

        [Fact]
        public void OpensSpinsPaysAsThePaytableAndCollects()
        {
            // With the 20000 bet, Kategoria1_1 is 0.5x (10000), Kategoria6_1 is 3x (60000) and
            // Kategoria7_4 is 20x (400000); the forced 8x pays 160000, leaving 100000 - 20000 +
            // 160000 = 240000.
            var output = Run(OpenAtUnlockLevel, PayTable(Bot), Force(8), new[] { "wait 10", "show " + Bot, "click " + Bot + "/SpinButton", "wait 5", "show " + Balance });

            var parts = output.Split("> " + Boss + "ZadelNasobok");
            Assert.Contains("PayTableHunters(Clone)", parts[0]);
            Assert.Contains("Kategoria1_1 " + Money(Bet / 2), parts[0]);
            Assert.Contains("Kategoria6_1 " + Money(3 * Bet), parts[0]);
            Assert.Contains("Kategoria7_4 " + Money(20 * Bet), parts[0]);
            Assert.Contains("WinText " + Money(8 * Bet), parts[1]);
            Assert.Contains("BigText \"COLLECT\"", parts[1]);
            Assert.Contains(Credits(100000 - Bet + 8 * Bet), parts[1]);
        }

        [Fact]
        public void ScattersStartTenBonusSpinsThatPinWinningTilesAndTheFinalWinIsCollected()
        {
            var commands = OpenAtUnlockLevel.Append("show " + Balance).Append(Boss + "ZadelFeatureHru").ToList();
            // Twenty polls half a second apart catch the bonus start panel; each of the ten spins
            // then gets fifty polls (25 seconds) of the held tiles, the counter, the end panel and
            // two engine fields.
            for (int i = 0; i < 20; i++) commands.AddRange(new[] { "wait 0.5", "show " + Level + "/FGWindow/PanelStart" });
            for (int spin = 0; spin < 10; spin++)
            {
                commands.Add("click " + Bot + "/SpinButton");
                for (int i = 0; i < 50; i++)
                    commands.AddRange(new[] { "wait 0.5", "show " + Level + "/Valec1/StaticItems", "show " + Level + "/FreeSpins/Text", "show " + Level + "/FGWindow/PanelEnd",
                        "inspect " + Level + " HuntersEngine _pocetVyhernychItemov", "inspect " + Level + " HuntersEngine _isSpinning" });
            }
            commands.AddRange(new[] { "show " + Bot + "/WiningPanel", "show " + Balance, "click " + Bot + "/SpinButton", "wait 5" });
            commands.AddRange(RateUsLater.Append("show " + Balance));
            var output = HostRun.Run(HostRun.NewDataFolder(), commands.ToArray());

            Assert.Contains("PanelStart [bonusStart]", output);
            // Top-level Text lines are the free-spin counter. Repeats are collapsed and leading
            // 10s dropped, so 10, 10, 9, 9, 8 becomes 9, 8, and the whole run must go from 9 down
            // to 0.
            var counter = Regex.Matches(output, "\nText \"([0-9]+)\"").Select(m => int.Parse(m.Groups[1].Value)).ToList();
            var steps = counter.Where((n, i) => i == 0 || n != counter[i - 1]).SkipWhile(n => n == 10);
            Assert.Equal(Enumerable.Range(0, 10).Reverse(), steps);
            Assert.Contains("Chain [chain]", output); // a winning tile held in the static layer while the reels spin again
            // Pairs each positive _pocetVyhernychItemov with the _isSpinning printed after the
            // echo of the next inspect command.
            var respinning = Regex.Matches(output, "_pocetVyhernychItemov = [1-9][0-9]*\n> .*\n_isSpinning = (\\w+)").Select(m => m.Groups[1].Value).ToList();
            Assert.NotEmpty(respinning);
            Assert.All(respinning, spinning => Assert.Equal("True", spinning)); // the slot spins on, its buttons locked, until the respin stops
            var final = Amounts(output, "WinCreditText").Last();
            Assert.True(final > 0);
            Assert.Contains("WinText " + Money(final), output);
            // The readings come before the trigger, during the bonus (only the triggering spin
            // took a bet) and after the collect.
            Assert.Equal(new[] { 100000, 100000 - Bet, 100000 - Bet + final }, Amounts(output, "VirtualCurrencyText"));
        }

        [Fact]
        public void GeneratorThroughTheInspectorWritesTheWinAndLoseData()
        {
            var (data, output) = Generate(OpenAtUnlockLevel, Level, "HuntersEngine");

            Assert.Contains("Bonus game classic", output);
            AssertHoldsTheExpectationTables(GeneratedWinData<HuntersWinPrototypeVo>(data, "HuntersWinData"));
            Assert.NotEmpty(GeneratedWinData<HuntersWinPrototypeVo>(data, "HuntersLoseData"));
        }

        // -1 and -2 (low and high bonus) are both served from the bonus boards.
        internal static void AssertHoldsTheExpectationTables(List<HuntersWinPrototypeVo> wins)
        {
            // Each non-negative multiplier needs a board outside the bonus that pays exactly it.
            foreach (var m in WinExpectationVo.CreateWinExpectationsHunters().SelectMany(e => e.MultiplierChanceList).Select(c => c.Multiplier).Distinct())
            {
                if (m < 0) Assert.Contains(wins, p => p.IsBonusGame);
                else Assert.Contains(wins, p => p.BetWinMultiplier == m && !p.IsBonusGame);
            }
        }
    }

    // HuntersEngine's scoring, in-process on the level prefab's reels.
    [Collection("In-process game")]
    public class HuntersScoringTests : SlotHelpers
    {
        static HuntersEngine NewEngine() => NewLevelWithReelTiles<HuntersEngine>("Hunters");

        // The board reel by reel, rows 0 (bottom) to 2 (top): the order of a prototype's SymbolTypes.
        static List<(int line, int symbol, int items, int wilds, float pay)> Score(HuntersEngine engine, IList<int> board)
        {
            // The win list is replaced each time, so one engine can score several boards, as the
            // trigger test does.
            SetBoard(engine, board);
            engine._vyherneKombinacie = new List<HuntersWinLineVo>();
            Call(engine, "SpocitajLines");
            Call(engine, "SpocitajScatters");
            Call(engine, "FixAndRecountMultipliers");
            return engine._vyherneKombinacie.Select(w => (w._lineNumber, w._symbolType, w._items.Count, w._wildCount, w._betWinMultiplier)).ToList();
        }

        [Fact]
        public void LineWin_PaysTheLongestRunFromReel1AsThePaytable_PistolnikFromTwo()
        {
            // Vtak (7) along the middle row of reels 1-4, Pistolnik (10) on the top row of reels 1-2.
            var wins = Score(NewEngine(), new[] { 1, 7, 10, 2, 7, 10, 3, 7, 4, 4, 7, 5, 6, 1, 3 });

            Assert.Equal(new[] { (0, 7, 4, 0, 3f), (1, 10, 2, 0, 5f), (8, 10, 2, 0, 5f), (14, 10, 2, 0, 5f), (15, 7, 3, 0, 2f), (16, 7, 3, 0, 2f), (17, 10, 2, 0, 5f) }, wins);
        }

        [Fact]
        public void WildRule_WildStandsInAndEachWildDoublesTheLine()
        {
            var wins = Score(NewEngine(), new[] { 4, 8, 11, 7, 5, 6, 11, 7, 6, 9, 7, 2, 7, 9, 4 });

            // Top row: wild, 6, 6 pays 1x doubled; line 3 starts wild, 5, wild: 1x times 4.
            Assert.Equal(new[] { (1, 6, 3, 1, 2f), (3, 5, 3, 2, 4f), (17, 6, 3, 1, 2f) }, wins);
        }

        [Fact]
        public void FeatureTrigger_ThreeScattersAnywhereStartTheBonusAndPayNothing_TwoDoNothing()
        {
            var engine = NewEngine();
            // Scatter 12 sits at indices 3, 7 and 11, one each on reels 2, 3 and 4. Clearing index
            // 11 leaves two, which score nothing on the same engine.
            var board = new[] { 1, 2, 3, 12, 4, 5, 6, 12, 1, 2, 3, 12, 4, 5, 6 };

            Assert.Equal(new[] { (HuntersWinLineVo.LINE_NUMBER_SCATTER, 12, 3, 0, 0f) }, Score(engine, board));
            board[11] = 4;
            Assert.Empty(Score(engine, board));
        }

        [Fact]
        public void WinData_HoldsTheTablesAndEveryBoardPaysWhatItStores()
        {
            var prototypes = CommittedWinData("Hunters");
            HuntersTests.AssertHoldsTheExpectationTables(prototypes.HuntersWinPrototypesList);
            Assert.NotEmpty(prototypes.HuntersLosePrototypesList);

            var engine = NewEngine();
            // Wins and losses are rescored on one engine. The pays must add up to the stored
            // multiplier, and a scatter line must appear exactly when the board is a bonus board.
            foreach (var board in prototypes.HuntersWinPrototypesList.Concat(prototypes.HuntersLosePrototypesList))
            {
                var wins = Score(engine, board.SymbolTypes);
                Assert.Equal(board.BetWinMultiplier, wins.Sum(w => w.pay));
                Assert.Equal(board.IsBonusGame, wins.Any(w => w.line == HuntersWinLineVo.LINE_NUMBER_SCATTER));
            }
        }
    }
}
