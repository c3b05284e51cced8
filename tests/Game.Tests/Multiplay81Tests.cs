using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.multiplay81;
using Xunit;
using S = Assets.Main.src.game.engines.multiplay81.Multiplay81Symbols;

namespace Game.Tests
{
    // MULTI JOKER (4x3, 81 ways, joker multipliers) through the host.
    public class Multiplay81Tests : SlotHelpers
    {
        const string Level = Screens + "LevelScreen(Clone)/Multiplay81(Clone)";
        const string Bot = Level + "/ListaBot(Clone)";

        // From the start, the player raised to the slot's unlock level (6) by the service code, then its tile (the 4th).
        static readonly string[] OpenAtUnlockLevel = OpenAtLevel(6, 4);

        [Fact]
        public void OpensAtItsLevel_PaysAsItsPaytable_JokersMultiplyTheWay_Collects()
        {
            var output = Run(OpenAtUnlockLevel, PayTable(Bot), Force(8), new[] { "wait 1.6", "show " + Level, "wait 2", "show " + Level, "wait 4",
                "show " + Bot, "click " + Bot + "/SpinButton", "wait 5", "show " + Balance });

            var paytable = After(output, "show " + Screens + "PayTablePopup");
            Assert.Contains("Ceresna1 \"$5,000\"", paytable);
            Assert.Contains("Slivka2 \"$10,000\"", paytable);
            Assert.Contains("Sedma2 \"$50,000\"", paytable);
            // The forced 8x board: one way of four plums (2x), two of them jokers (x2 x2): the way lights with its 4x.
            var shown = output.Split("> show " + Level + "\n");
            Assert.Equal(2, Regex.Matches(shown[1], @"Image \[Joker\]").Count);
            Assert.Equal(4, Regex.Matches(shown[2], @"Image \[Slivka\]\s+Ramcek \[ramcek\]\s+MultiplierImage \[multi4X\]").Count);
            Assert.Contains("WinText \"$40,000\"", After(output, "show " + Bot));
            Assert.Contains("VirtualCurrencyText \"135,000\"", After(output, "show " + Balance));
        }

        [Fact]
        public void FeatureButton_ThisSlotHasNone_ItLandsTheSixtyTimesMegaWinWhichIsCollected()
        {
            var output = Run(OpenAtUnlockLevel,
                new[] { Boss + "ZadelFeatureHru", "wait 14", "show " + Screens + "MegaWinPopup(Clone)/Panel",
                    "click " + Screens + "MegaWinPopup(Clone)/Panel/CollectButton", "wait 4", "click " + Bot + "/SpinButton", "wait 5",
                    "show " + Balance });

            Assert.Contains("CoinsText \"$300,000\"", output);
            Assert.Contains("VirtualCurrencyText \"395,000\"", After(output, "show " + Balance));
        }
    }

    // Multiplay81Engine's scoring, in-process on the level prefab's reels.
    [Collection("In-process game")]
    public class Multiplay81ScoringTests : SlotHelpers
    {
        // The engine's own scoring on a board given bottom to top, reel by reel (as the win data stores it).
        static Multiplay81Engine s_Engine;

        static Multiplay81Engine Score(params int[] board)
        {
            if (s_Engine == null) s_Engine = NewLevelWithReelTiles<Multiplay81Engine>("Multiplay81");
            SetBoard(s_Engine, board);
            s_Engine._vyherneKombinacie = new List<Multiplay81WinLineVo>();
            Call(s_Engine, "SpocitajLines");
            Call(s_Engine, "RecountMultipliers");
            return s_Engine;
        }

        [Fact]
        public void Ways_ThreeFromTheLeftPayOnce_FourPayDoubleOnEveryPath()
        {
            // Sevens on reels 1-3 (one path, whatever reel 4 holds): one 5x way.
            var e = Score(S.Sedma, S.Citron, S.Melon, S.Hrozno, S.Sedma, S.Slivka, S.Pomaranc, S.Ceresna, S.Sedma, S.Citron, S.Hrozno, S.Melon);
            var way = Assert.Single(e._vyherneKombinacie);
            Assert.Equal((S.Sedma, 3, 5f), (way._symbolType, way._items.Count, way._betWinMultiplier));

            // Melons on all four reels, two on reel 2: two 4x ways, not also paid as threes.
            e = Score(S.Melon, S.Citron, S.Slivka, S.Melon, S.Melon, S.Ceresna, S.Hrozno, S.Melon, S.Citron, S.Pomaranc, S.Sedma, S.Melon);
            Assert.Equal(2, e._vyherneKombinacie.Count);
            Assert.All(e._vyherneKombinacie, w => Assert.Equal((S.Melon, 4, 4f), (w._symbolType, w._items.Count, w._betWinMultiplier)));
        }

        [Theory]
        [InlineData(S.Sedma, S.Sedma, 1f, 10f)]
        [InlineData(S.Joker, S.Sedma, 2f, 20f)]
        [InlineData(S.Joker, S.Joker, 4f, 40f)]
        public void Joker_StandsInForTheWaysSymbol_AndDoublesItsWinPerJoker(int reel1, int reel4, float jokerMultiplier, float pays)
        {
            var e = Score(S.Citron, reel1, S.Ceresna, S.Sedma, S.Pomaranc, S.Slivka, S.Sedma, S.Hrozno, S.Melon, reel4, S.Citron, S.Ceresna);
            var way = Assert.Single(e._vyherneKombinacie);
            Assert.Equal((S.Sedma, 4, jokerMultiplier, pays), (way._symbolType, way._items.Count, way._jokerMultiplier, way._betWinMultiplier));
        }

        [Fact]
        public void WinData_HoldsEveryTableMultiplier_EachBoardPaysWhatItStores()
        {
            var store = CommittedWinData("Multiplay81");
            var wins = store.Multiplay81WinPrototypesList;
            var losses = store.Multiplay81LosePrototypesList;

            var wanted = WinExpectationVo.CreateWinExpectationsMultiplay81().SelectMany(x => x.MultiplierChanceList).Select(x => x.Multiplier).Distinct();
            foreach (var m in wanted) Assert.Contains(wins, p => p.BetWinMultiplier == m);
            Assert.NotEmpty(losses);
            foreach (var p in wins.Concat(losses))
                Assert.Equal(p.BetWinMultiplier, Score(p.SymbolTypes.ToArray())._vyherneKombinacie.Sum(x => x._betWinMultiplier));
        }
    }
}
