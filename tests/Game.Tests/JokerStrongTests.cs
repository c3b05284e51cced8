/*
 * Checks the STRONG FRUIT slot two ways: through the host, by forcing boards with LevelEngineBoss
 * commands and reading the printed UI, and in-process, by setting a board on a fresh
 * JokerStrongEngine and invoking its private scoring methods by reflection. Both the generated and
 * the committed win data are held to the same expectation-table check,
 * AssertHoldsTheExpectationTables, which the scoring class reuses.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.jokerStrong;
using Xunit;

namespace Game.Tests
{
    // STRONG FRUIT: play, the feature and the win data generator through the host, and JokerStrongEngine's scoring
    // in-process.
    public class JokerStrongTests : SlotHelpers
    {
        const string Level = Screens + "LevelScreen(Clone)/JokerStrong(Clone)";
        const string Bot = Level + "/ListaBot(Clone)";
        const long Bet = 10000; // the first bet at level 24

        // From the start: the player is set to the slot's unlock level (24) by the service code, then opens the slot.
        static readonly string[] OpenAtUnlockLevel = OpenAtLevel(24, 7);

        [Fact]
        public void OpensSpinsPaysAsThePaytableAndCollects()
        {
            // The pay table is shown before the forced spin, and the bottom bar and balance after
            // it.
            var output = Run(OpenAtUnlockLevel, PayTable(Bot), Force(5), new[] { "wait 10", "show " + Bot, "click " + Bot + "/SpinButton", "wait 5", "show " + Balance });

            // parts[0] is everything printed before the forced spin's command and parts[1]
            // everything after it.
            var parts = output.Split("> " + Boss + "ZadelNasobok");
            Assert.Contains("PayTableJokerStrong(Clone)", parts[0]);
            Assert.Contains("Kategoria5_1 " + Money(5 * Bet), parts[0]);
            Assert.Contains("Kategoria7_3 " + Money(100 * Bet), parts[0]);
            Assert.Contains("WinText " + Money(5 * Bet), parts[1]);
            Assert.Contains("BigText \"COLLECT\"", parts[1]);
            // Starting balance 100000, minus the 10000 bet, plus the 50000 win, gives 140000 after
            // Collect.
            Assert.Contains(Credits(100000 - Bet + 5 * Bet), parts[1]);
        }

        [Fact]
        public void FeatureLowAndHighRunTheWindowToTheFinalWinWhichIsCollected()
        {
            // Two feature rounds are queued back to back in one host run, so that both the low and
            // the high pool can turn up.
            var commands = OpenAtUnlockLevel.ToList();
            for (int round = 0; round < 2; round++)
            {
                commands.Add(Boss + "ZadelFeatureHru");
                // 120 one-second waits, each printing FGWindow, follow the walk until its final
                // window appears.
                for (int i = 0; i < 120; i++) commands.AddRange(new[] { "wait 1", "show " + Level + "/FGWindow" });
                commands.AddRange(new[] { "show " + Balance, "click " + Bot + "/SpinButton", "wait 5" });
                commands.AddRange(RateUsLater.Append("show " + Balance));
            }
            // Skip(1) drops the output from before the first trigger, leaving one chunk per round.
            var rounds = HostRun.Run(HostRun.NewDataFolder(), commands.ToArray()).Split("ZadelFeatureHru").Skip(1).ToList();

            var finals = new List<long>();
            foreach (var round in rounds)
            {
                Assert.Contains("PanelStart [featureStart]", round);
                Assert.True(round.IndexOf("PanelStart") < round.IndexOf("PanelEnd [featureEnd]"));
                // The feature board wins nothing else, so the final window shows what the walk paid.
                long final = Amounts(round, "WinCreditText").Last();
                var balances = Amounts(round, "VirtualCurrencyText");
                // The first balance is printed before Collect and the second after it, so they
                // must differ by exactly the final win.
                Assert.Equal(balances[0] + final, balances[1]);
                finals.Add(final);
            }
            // Across the two rounds, one final must come from the low pool (above 0 and under the
            // high multiplier) and one from the high pool (up to the maximum).
            Assert.Contains(finals, f => f > 0 && f < JokerStrongEngine.FEATURE_HIGH_MULTIPLIER * Bet);
            Assert.Contains(finals, f => f >= JokerStrongEngine.FEATURE_HIGH_MULTIPLIER * Bet && f <= JokerStrongEngine.FEATURE_MAX_MULTIPLIER * Bet);
        }

        [Fact]
        public void GeneratorThroughTheInspectorWritesTheWinAndLoseData()
        {
            var (data, output) = Generate(OpenAtUnlockLevel, Level, "JokerStrongEngine");

            Assert.Contains("Feature game low", output);
            AssertHoldsTheExpectationTables(GeneratedWinData<JokerStrongWinPrototypeVo>(data, "JokerStrongWinData"));
            Assert.NotEmpty(GeneratedWinData<JokerStrongWinPrototypeVo>(data, "JokerStrongLoseData"));
        }

        internal static void AssertHoldsTheExpectationTables(List<JokerStrongWinPrototypeVo> wins)
        {
            // Each distinct multiplier any expectation table asks for must have a board: -1 stands
            // for a low feature board, -2 for a high one, and any other value for a plain board
            // paying exactly that many bets.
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
    public class JokerStrongScoringTests : SlotHelpers
    {
        static JokerStrongEngine NewEngine() => NewLevelWithReelTiles<JokerStrongEngine>("JokerStrong");

        // The board reel by reel, rows 0 (bottom) to 2 (top): the order of a prototype's SymbolTypes.
        static List<JokerStrongWinLineVo> Score(JokerStrongEngine engine, IList<int> board)
        {
            SetBoard(engine, board);
            // Runs only the board scoring; the walk is scored separately by SpocitajFeatureVyhru.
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
            // The 9s on reels 2, 3 and 4 are three jokers on no shared line.
            var wins = Score(engine, new[] { 2, 3, 4, 5, 6, 9, 9, 2, 3, 4, 5, 9, 6, 7, 2 });

            var trigger = Assert.Single(wins);
            // The trigger line itself pays nothing; its whole value comes from the walk.
            Assert.Equal((JokerStrongWinLineVo.LINE_NUMBER_JOKER, 3, 0f), (trigger._lineNumber, trigger._jokerCount, trigger._betWinMultiplier));
            // Token on reel 1 bottom: 5 (bottom line); reel 1 top: 5 + 5; reel 2 bottom: 2; reel 2 middle: 2; reel 3 top: 5.
            Assert.Equal(24f, (float)Call(engine, "SpocitajFeatureVyhru"));
        }

        [Fact]
        public void WinData_HoldsTheTablesAndItsFeatureBoardsScoreIntoTheirPools()
        {
            var prototypes = CommittedWinData("JokerStrong");
            JokerStrongTests.AssertHoldsTheExpectationTables(prototypes.JokerStrongWinPrototypesList);

            var engine = NewEngine();
            foreach (var board in prototypes.JokerStrongWinPrototypesList.Where(p => p.IsFeatureLow || p.IsFeatureHigh))
            {
                // Every committed feature board must score as the joker trigger alone, with no
                // other line.
                Assert.Equal(JokerStrongWinLineVo.LINE_NUMBER_JOKER, Assert.Single(Score(engine, board.SymbolTypes))._lineNumber);
                float walk = (float)Call(engine, "SpocitajFeatureVyhru");
                // A board's pool follows from its walk: a walk at or above the high multiplier
                // marks a high board, and any lower walk a low one.
                Assert.Equal(board.IsFeatureHigh, walk >= JokerStrongEngine.FEATURE_HIGH_MULTIPLIER);
                Assert.InRange(walk, 1f, JokerStrongEngine.FEATURE_MAX_MULTIPLIER);
            }
        }
    }
}
