using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.lucky;
using Xunit;

namespace Game.Tests
{
    // UNICORN: play, free spins and the win data generator, through the host.
    public class LuckyTests : SlotHelpers
    {
        const string Level = Screens + "LevelScreen(Clone)/Lucky(Clone)";
        const string Bot = Level + "/ListaBot(Clone)";
        const long Bet = 5000; // the first bet at level 12

        // From the start: the player is set to the slot's unlock level (12) by the service code, then opens the slot.
        static readonly string[] OpenAtUnlockLevel = OpenAtLevel(12, 5);

        static string Stopped(int reel) => "inspect " + Level + "/Valce/Valec" + reel + " ValecScript _spinCompleteed";

        [Fact]
        public void OpensSpinsPaysAsThePaytableHoldsRespinReelsBackAndCollects()
        {
            var output = Run(OpenAtUnlockLevel, PayTable(Bot), Force(2), new[] { "wait 15", "show " + Bot, "click " + Bot + "/SpinButton", "wait 5", "show " + Balance },
                // 40x is the all-wild board: reels 2 to 5 are respun one after another, each in the frame.
                Force(40), new[]
                {
                    "wait 2", "show " + Level + "/ValecFrame", Stopped(1), Stopped(2), "wait 2", Stopped(2), Stopped(3), "wait 4", Stopped(4), Stopped(5),
                    "wait 3", Stopped(5), "show " + Level + "/ValecFrame", "wait 8", "show " + Screens + "MegaWinPopup(Clone)/Panel/CoinsText",
                });

            var parts = output.Split(Boss + "ZadelNasobok");
            Assert.Contains("PayTableLuckyLuck(Clone)", parts[0]);
            Assert.Contains("Kategoria1_1 " + Money(Bet / 10), parts[0]);
            Assert.Contains("Kategoria3_4 " + Money(Bet * 3 / 2), parts[0]);
            Assert.Contains("Kategoria4_4 " + Money(2 * Bet), parts[0]);
            Assert.Contains("WinText " + Money(2 * Bet), parts[1]);
            Assert.Contains("BigText \"COLLECT\"", parts[1]);
            Assert.Contains(Credits(100000 - Bet + 2 * Bet), parts[1]);

            Assert.Contains("ValecFrame [valecFrame]", parts[2].Split(Stopped(1))[0]);
            Assert.Equal("True False True False True False True", string.Join(" ", Regex.Matches(parts[2], "_spinCompleteed = (\\w+)").Select(m => m.Groups[1].Value)));
            Assert.DoesNotContain("ValecFrame [", parts[2].Split(Stopped(5)).Last());
            Assert.Contains("CoinsText " + Money(40 * Bet), parts[2]);
        }

        // What the final window pays for the scatters collected in the free spins.
        static readonly Dictionary<int, long> FinalPay = new Dictionary<int, long>
        {
            { 6, 5 }, { 7, 6 }, { 8, 7 }, { 9, 8 }, { 10, 9 }, { 11, 10 }, { 12, 12 }, { 13, 14 },
            { 14, 16 }, { 15, 18 }, { 16, 20 }, { 17, 25 }, { 18, 30 }, { 19, 40 }, { 20, 50 },
        };

        [Fact]
        public void ScattersStartFreeSpinsThatPinScattersAndTheFinalWindowPaysByTheirCount()
        {
            var trigger = OpenAtUnlockLevel.Concat(new[] { Boss + "ZadelFeatureHru", "wait 3.5", "show " + Level + "/FeatureWindows" }).ToArray();
            // The host runs the same way each time, so a first run tells how many free spins the forced board gives.
            int spins = int.Parse(Regex.Match(HostRun.Run(HostRun.NewDataFolder(), trigger), "SpinsText \"(\\d+)\"").Groups[1].Value);

            var commands = trigger.Concat(new[] { "wait 6", "show " + Level + "/FreeSpins", "show " + Level + "/Valce" }).ToList();
            for (int i = 0; i < spins; i++) commands.AddRange(new[] { "click " + Bot + "/SpinButton", "wait 12" });
            commands.RemoveAt(commands.Count - 1);
            for (int i = 0; i < 16; i++) commands.AddRange(new[] { "wait 1", "show " + Level + "/FeatureWindows", "show " + Level + "/Valce" });
            commands.AddRange(new[] { "show " + Balance, "show " + Bot, "click " + Bot + "/SpinButton", "wait 5" });
            commands.AddRange(RateUsLater.Append("show " + Balance));
            var output = HostRun.Run(HostRun.NewDataFolder(), commands.ToArray()).Replace("\r", "");

            // 3, 4 or 5 scatters give 10, 15 or 20 free spins, and the trigger scatters are pinned first.
            Assert.Contains(spins, new[] { 10, 15, 20 });
            Assert.Contains("FeatureSpinsWindow [featureSpinsWindow]\n    SpinsText \"" + spins + "\"", output);
            var start = output.Split("/FreeSpins\n")[1].Split("> click")[0];
            Assert.Contains("Text \"" + spins + "\"", start);
            Assert.Equal(2 + (spins - 5) / 5, Regex.Matches(start, "scatterFeature").Count);

            // The final window pays by the number of scatters pinned when it opens; Collect adds it to the balance.
            var final = output.Split("> show " + Level + "/FeatureWindows").First(p => p.Contains("FinalWinWindow [finalWinWindow]"));
            int pinned = Regex.Matches(final, "scatterFeature").Count;
            var end = output.Substring(output.LastIndexOf("WinCreditText"));
            Assert.StartsWith("WinCreditText " + Money(FinalPay[pinned] * Bet), end);
            Assert.Contains("BigText \"COLLECT\"", end);
            Assert.Equal(new[] { 100000 - Bet, 100000 - Bet + FinalPay[pinned] * Bet }, Amounts(end, "VirtualCurrencyText"));
        }

        [Fact]
        public void GeneratorThroughTheInspectorWritesTheWinAndLoseData()
        {
            var (data, output) = Generate(OpenAtUnlockLevel, Level, "LuckyEngine");

            Assert.Contains("scattre 5", output);
            // The level's own data is loaded when it opens; the generator adds its new boards to it.
            var wins = GeneratedWinData<LuckyWinPrototypeVo>(data, "LuckyWinData");
            Assert.True(wins.Count > CommittedWinData("Lucky").LuckyWinPrototypesList.Count);
            AssertHoldsTheExpectationTables(wins);
            Assert.Contains(GeneratedWinData<LuckyWinPrototypeVo>(data, "LuckyLoseData"), p => !p.IsWin);
        }

        internal static void AssertHoldsTheExpectationTables(List<LuckyWinPrototypeVo> wins)
        {
            foreach (var m in WinExpectationVo.CreateWinExpectationsLucky().SelectMany(e => e.MultiplierChanceList).Select(c => c.Multiplier).Distinct())
            {
                // -1 asks for a free-spin board: 3, 4 or 5 scatters.
                if (m == -1) Assert.All(new[] { 3, 4, 5 }, n => Assert.Contains(wins, p => p.IsFeature && p.SymbolTypes.Count(s => s == LuckySymbols.Scatter) == n));
                else Assert.Contains(wins, p => p.BetWinMultiplier == m && !p.IsFeature);
            }
            Assert.Contains(wins, p => p.ReelsToRespin.Count > 0 && p.BetWinMultiplier < 1);
        }
    }

    // LuckyEngine's scoring, in-process on the level prefab's reels.
    [Collection("In-process game")]
    public class LuckyScoringTests : SlotHelpers
    {
        static LuckyEngine NewEngine() => NewLevelWithReelTiles<LuckyEngine>("Lucky");

        // The board reel by reel, rows 0 (bottom) to 3 (top): the order of a prototype's SymbolTypes.
        static List<LuckyWinLineVo> Score(LuckyEngine engine, IList<int> board)
        {
            SetBoard(engine, board);
            engine._vyherneKombinacie = new List<LuckyWinLineVo>();
            typeof(LuckyEngine).GetField("_padliScatters", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(engine, false);
            engine._featureSpins = 0;
            Call(engine, "Spocitaj5Lines");
            Call(engine, "SpocitajScatter");
            Call(engine, "FixAndRecountMultipliers");
            return engine._vyherneKombinacie;
        }

        static void Drop(LuckyEngine engine) => UnityEngine.Object.DestroyImmediate(engine.gameObject);

        [Fact]
        public void LineWin_PaysTheRunFromReel1AsThePaytable_ThePadFromTwo()
        {
            var engine = NewEngine();
            var wins = Score(engine, new[] { 1, 5, 2, 8, 4, 5, 1, 8, 3, 5, 4, 1, 2, 5, 3, 4, 1, 6, 2, 3 });
            Drop(engine);

            // Symbol 5 x4 on line 13 (row 1); the pad pair on reels 1-2 of row 3 pays on lines 0 and 1.
            Assert.Equal(new[] { (0, 8, 2, 0.1f), (1, 8, 2, 0.1f), (13, 5, 4, 0.4f) },
                wins.Select(w => (w._lineNumber, w._symbolType, w._items.Count, w._betWinMultiplier)));
        }

        [Fact]
        public void WildRule_WildsStandInOnLinesAndLeadingWildsBeforeALowSymbolPayAsWilds()
        {
            var engine = NewEngine();
            var wins = Score(engine, new[] { 9, 2, 3, 7, 9, 4, 1, 9, 1, 3, 2, 7, 6, 2, 4, 7, 3, 1, 6, 5 });
            Drop(engine);

            // Line 0: 7, wild, 7, 7 pays as 7 x4; lines 18 and 19: wild, wild, then a low symbol pay as wild x2, not 3 of it.
            Assert.Equal(new[] { (0, 7, 4, 0.4f), (18, 9, 2, 0.2f), (19, 9, 2, 0.2f) },
                wins.Select(w => (w._lineNumber, w._symbolType, w._items.Count, w._betWinMultiplier)));
        }

        [Theory]
        [InlineData(2, 0)]
        [InlineData(4, 15)]
        public void FeatureTrigger_ThreeOrMoreScattersAnywhereStartTheFreeSpins_NoPay(int scatters, int freeSpins)
        {
            var board = new[] { 1, 5, 2, 3, 4, 6, 1, 2, 3, 2, 4, 1, 2, 7, 3, 4, 1, 6, 2, 3 };
            foreach (var cell in new[] { 2, 5, 11, 16 }.Take(scatters)) board[cell] = LuckySymbols.Scatter;
            var engine = NewEngine();
            var wins = Score(engine, board);
            Drop(engine);

            Assert.Equal(scatters >= 3, (bool)Field(engine, "_padliScatters"));
            Assert.Equal(freeSpins, engine._featureSpins);
            Assert.Equal(scatters >= 3 ? new[] { (-1, 10, scatters, 0f) } : new (int, int, int, float)[0],
                wins.Select(w => (w._lineNumber, w._symbolType, w._items.Count, w._betWinMultiplier)));
        }

        [Fact]
        public void WinData_HoldsTheTablesAndEachBoardPaysWhatItStores()
        {
            var data = CommittedWinData("Lucky");
            LuckyTests.AssertHoldsTheExpectationTables(data.LuckyWinPrototypesList);
            Assert.NotEmpty(data.LuckyLosePrototypesList);

            var engine = NewEngine();
            foreach (var board in data.LuckyWinPrototypesList.Concat(data.LuckyLosePrototypesList))
            {
                var wins = Score(engine, board.SymbolTypes);
                Assert.Equal(board.BetWinMultiplier, wins.Aggregate(0f, (sum, w) => sum + w._betWinMultiplier));
                Assert.Equal(board.IsFeature, wins.Count == 1 && wins[0]._lineNumber == -1);
                // A reel that lands all wild has the next reel respun.
                Assert.All(board.ReelsToRespin, reel => Assert.All(board.SymbolTypes.Skip((reel - 2) * 4).Take(4), s => Assert.Equal(LuckySymbols.Wild, s)));
            }
            Drop(engine);
        }
    }
}
