using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.books;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // MYSTIC BOOK: play, free spins and the win data generator, through the host.
    public class BooksTests : SlotHelpers
    {
        const string Level = Screens + "LevelScreen(Clone)/Books(Clone)";
        const string Bot = Level + "/ListaBot(Clone)";
        const long Bet = 5000; // the first bet at level 1

        // From the start: MYSTIC BOOK, the second tile, is open at level 1.
        static readonly string[] Open = OpenTile(2);

        // Waits out a spin, collecting a big or mega win popup when it offers Collect.
        static IEnumerable<string> Settle() => Enumerable.Range(0, 10).SelectMany(_ => new[]
        {
            "wait 3", "show " + Level + "/FeatureWindows",
            "click " + Screens + "BigWinPopup(Clone)/Panel/CollectButton", "click " + Screens + "MegaWinPopup(Clone)/Panel/CollectButton",
        });

        [Fact]
        public void OpensSpinsPaysAsThePaytableAndCollects()
        {
            // While the forced win shows, the first reel's tiles are sampled: a winning tile pulses above scale one.
            var pulse = Enumerable.Range(0, 40).SelectMany(_ => Enumerable.Range(1, 5)
                .Select(i => "inspect " + Level + "/Valec1/BooksValecItem(Clone)#" + i + "/Image Transform localScale").Prepend("wait 0.25"));
            var output = Run(Open, PayTable(Bot), Force(2.5f), pulse.ToArray(), new[] { "show " + Bot, "click " + Bot + "/SpinButton", "wait 5", "show " + Balance });

            var parts = output.Split("> " + Boss + "ZadelNasobok");
            Assert.Contains("PayTableBooks(Clone)", parts[0]);
            Assert.Contains("JQDesina1 " + Money(Bet / 2), parts[0]);
            Assert.Contains("Typek4 " + Money(20 * Bet), parts[0]);
            Assert.Contains("Kniha3 " + Money(50 * Bet), parts[0]);
            Assert.Contains("WinText " + Money(Bet * 5 / 2), parts[1]);
            Assert.Contains("BigText \"COLLECT\"", parts[1]);
            Assert.Contains("localScale = (1.2, 1.2, 1.0)", parts[1]);
            Assert.Contains(Credits(100000 - Bet + Bet * 5 / 2), parts[1]);
        }

        [Fact]
        public void BooksStartFreeSpinsARetriggerAddsTenAndTheFinalWinIsCollected()
        {
            var commands = Open.Append(Boss + "ZadelFeatureHru").Concat(Settle())
                .Concat(new[] { "show " + Balance, "click " + Bot + "/SpinButton", "wait 2.5", "show " + Level + "/FeatureWindows", "wait 2.5", "show " + Level + "/FreeSpins" })
                .Append("click " + Bot + "/SpinButton").Concat(Settle())
                // The retrigger: books forced on the second free spin.
                .Append(Boss + "ZadelFeatureHru").Concat(Settle())
                .Concat(new[] { "show " + Level + "/FreeSpins", "click " + Bot + "/SpinButton", "wait 1", "show " + Level + "/FeatureWindows", "wait 3", "show " + Level + "/FreeSpins" })
                .Concat(Enumerable.Range(0, 18).SelectMany(_ => Settle().Prepend("click " + Bot + "/SpinButton")))
                .Concat(new[] { "show " + Level + "/FreeSpins", "inspect " + Level + "/FeatureWindows/FinalWinWindow/WinCreditText Text text", "show " + Balance, "show " + Bot + "/WiningPanel", "show " + Bot + "/SpinButton", "click " + Bot + "/SpinButton", "wait 5" })
                .Concat(RateUsLater).Append("show " + Balance);
            var output = HostRun.Run(HostRun.NewDataFolder(), commands.ToArray());

            // The trigger spin is the only one that takes a bet; the books open the window that picks the symbol, which
            // the free-spin counter then shows.
            var balances = Amounts(output, "VirtualCurrencyText");
            Assert.All(balances.Take(balances.Count - 1), b => Assert.Equal(100000 - Bet, b));
            Assert.Contains("Text \"10 FREE GAMES\"", output);
            string picked = Regex.Match(output, @"SymbolImage \[(\w+)\]").Groups[1].Value;
            Assert.Equal(picked, Regex.Match(output, @"Image \[(\w+)\]\r?\n  Text ""10""").Groups[1].Value);
            Assert.Contains(picked, new[] { "Acko", "Kacko", "Qcko", "Jecko", "Desina", "Vtak", "Scarabeus", "Typek", "Sfinga" });
            var counters = Amounts(output, "  Text");
            Assert.Equal(new long[] { 10, 8, 18 }, counters.Take(3));
            Assert.Contains("Text \"+10 FREE GAMES\"", output);

            // After the last free spin the counter is gone and the final window counts up to the total, which Collect pays.
            var end = output.Substring(output.LastIndexOf("/FreeSpins"));
            Assert.StartsWith("/FreeSpins\n> inspect", end.Replace("\r", ""));
            Assert.Contains("FinalWinWindow [finalWinWindow]", output);
            long total = Number(Regex.Match(end, "text = (.*)").Groups[1].Value.Trim());
            Assert.Equal(total, Amounts(end, "WinText").Single());
            Assert.Contains("BigText \"COLLECT\"", end);
            Assert.Equal(100000 - Bet + total, balances.Last());
        }

        [Fact]
        public void GeneratorThroughTheInspectorWritesTheWinAndLoseData()
        {
            var (data, output) = Generate(Open, Level, "BooksEngine");

            Assert.Contains("knihy 5", output);
            AssertHoldsTheExpectationTables(GeneratedWinData<BooksWinPrototypeVo>(data, "BooksWinData"));
            Assert.Contains(GeneratedWinData<BooksWinPrototypeVo>(data, "BooksLoseData"), p => !p.IsWin);
        }

        internal static void AssertHoldsTheExpectationTables(List<BooksWinPrototypeVo> wins)
        {
            foreach (var m in WinExpectationVo.CreateWinExpectationsBooks().SelectMany(e => e.MultiplierChanceList).Select(c => c.Multiplier).Distinct())
            {
                // -1 asks for a book board with 3, 4 or 5 books.
                if (m == -1) Assert.All(new[] { 3, 4, 5 }, n => Assert.Contains(wins, p => p.PadliKnihy && p.PocetKnih == n));
                else Assert.Contains(wins, p => p.BetWinMultiplier == m && !p.PadliKnihy);
            }
        }
    }

    // BooksEngine's scoring, in-process on the level prefab's reels; no game frame ticks while a level exists.
    [Collection("In-process game")]
    public class BooksScoringTests : SlotHelpers
    {
        // The level with five reels of pooled-item copies; the board is reel by reel, rows 0 (bottom) to 2 (top), as a
        // prototype's SymbolTypes. Types are set without SetType, which reads the running engine.
        static BooksEngine NewEngine(IList<int> board)
        {
            var engine = NewLevel<BooksEngine>("Books");
            var valce = new[] { engine.Valec1, engine.Valec2, engine.Valec3, engine.Valec4, engine.Valec5 };
            var item = Resources.Load<GameObject>("ValecItems/BooksValecItem");
            for (int reel = 0; reel < 5; reel++)
                for (int i = 0; i < 5; i++)
                {
                    var cell = UnityEngine.Object.Instantiate(item).GetComponent<BooksValecItemScript>();
                    cell.transform.SetParent(valce[reel].transform);
                    cell._type = i == 0 || i == 4 ? 0 : board[reel * 3 + i - 1];
                    valce[reel]._valecItems.Add(cell);
                }
            return engine;
        }

        static List<BooksWinLineVo> Score(BooksEngine engine)
        {
            engine._vyherneKombinacie = new List<BooksWinLineVo>();
            Call(engine, "SpocitajLines");
            Call(engine, "SpocitajKnihy");
            Call(engine, "FixAndRecountMultipliers");
            UnityEngine.Object.DestroyImmediate(engine.gameObject);
            return engine._vyherneKombinacie;
        }

        [Fact]
        public void LineWin_PaysTheLongestRunFromReel1AndTwoOfAKindOnlyForHighSymbols()
        {
            var wins = Score(NewEngine(new[] { 3, 9, 8, 3, 9, 8, 5, 9, 1, 1, 9, 4, 2, 5, 3 }));

            // Sfinga x4 on the middle line; Typek x2 on the top line and line 9; the Qcko pair on the bottom line pays nothing.
            Assert.Equal(new[] { (0, 9, 4, 5f), (1, 8, 2, 1f), (8, 8, 2, 1f) },
                wins.Select(w => (w._lineNumber, w._symbolType, w._items.Count, w._betWinMultiplier)));
        }

        [Fact]
        public void BookRule_BooksStandInOnLinesAndLeadingBooksBeforeALowSymbolPayAsTypek()
        {
            var engine = NewEngine(new[] { 2, 10, 6, 5, 10, 1, 6, 3, 4, 3, 6, 5, 4, 7, 2 });
            var wins = Score(engine);

            // Middle line: book, book, Qcko pays as Typek x2; line 4: Vtak, book, Vtak, Vtak pays as Vtak x4. Two books start nothing.
            Assert.Equal(new[] { (0, 8, 2, 1f), (3, 6, 4, 3f) },
                wins.Select(w => (w._lineNumber, w._symbolType, w._items.Count, w._betWinMultiplier)));
            Assert.False((bool)Field(engine, "_padliKnihy"));
        }

        [Fact]
        public void FeatureTrigger_ThreeBooksAnywhereScatterAndStartTheFreeSpins()
        {
            var engine = NewEngine(new[] { 10, 1, 2, 3, 4, 5, 1, 2, 10, 3, 4, 5, 1, 10, 2 });
            var wins = Score(engine);

            var books = Assert.Single(wins, w => w._lineNumber == -1);
            Assert.Equal((10, 3, 2f), (books._symbolType, books._items.Count, books._betWinMultiplier));
            Assert.True((bool)Field(engine, "_padliKnihy"));
            Assert.Equal(3, (int)Field(engine, "_pocetKnih"));
        }

        [Fact]
        public void ExpandedSymbol_PaysOnEveryLineByTheReelsShowingIt()
        {
            // Kacko expanded on reels 1, 3 and 5: every line holds three, apart as they are.
            var engine = NewEngine(new[] { 2, 2, 2, 1, 3, 4, 2, 2, 2, 5, 6, 7, 2, 2, 2 });
            engine._featureSymbol = 2;
            engine._isFeautureSpin = true;
            engine._bet = 1000;
            engine._currentWin = 7000;
            Call(engine, "SpocitajFeatureVyhru");
            UnityEngine.Object.DestroyImmediate(engine.gameObject);

            Assert.Equal(Enumerable.Range(0, 10), engine._vyherneKombinacie.Select(w => w._lineNumber));
            Assert.All(engine._vyherneKombinacie, w => Assert.Equal((2, 3, 0.5f), (w._symbolType, w._items.Count, w._betWinMultiplier)));
            Assert.Equal(7000 + 10 * 500, engine._totalWin);
        }

        [Fact]
        public void WinData_HoldsTheTablesAndItsBookBoardsStartTheFeature()
        {
            var prototypes = CommittedWinData("Books");
            BooksTests.AssertHoldsTheExpectationTables(prototypes.BooksWinPrototypesList);

            foreach (var board in prototypes.BooksWinPrototypesList.Where(p => p.PadliKnihy).Take(30))
            {
                var engine = NewEngine(board.SymbolTypes);
                var wins = Score(engine);
                Assert.Equal(board.PocetKnih, Assert.Single(wins, w => w._lineNumber == -1)._items.Count);
                Assert.Equal(board.BetWinMultiplier, wins.Sum(w => w._betWinMultiplier));
            }
        }
    }
}
