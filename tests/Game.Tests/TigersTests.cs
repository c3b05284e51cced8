using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines.tigers;
using Xunit;

namespace Game.Tests
{
    // RUNNING TIGER: play, the bonus, the jackpot and the win data generator, through the host.
    public class TigersTests : SlotHelpers
    {
        const string Tile = Tiles + "ItemBig(Clone)#8/PlayButton";
        const string Level = Screens + "LevelScreen(Clone)/Tigers(Clone)";
        const string Bot = Level + "/ListaBot(Clone)";
        const long Bet = 20000; // the first bet at level 30

        // From the start: the player is set to the slot's unlock level (30) by the service code, then opens the slot.
        static readonly string[] OpenAtUnlockLevel = OpenAtLevel(30, 8);

        [Fact]
        public void OpensSpinsPaysAsThePaytable_EachPaidSpinFeedsTheJackpot()
        {
            var output = Run(OpenAtUnlockLevel, PayTable(Bot), Force(3),
                new[] { "wait 7", "show " + Bot, "show " + Level + "/TigerEye", "click " + Bot + "/SpinButton", "wait 5", "show " + Balance });

            Assert.Equal(new[] { Bet / 2, Bet, 2 * Bet }, Amounts(output, "Kategoria1_[123]"));
            Assert.Equal(new[] { Bet, 3 * Bet, 6 * Bet, 8 * Bet }, Amounts(output, "Kategoria7_[1234]"));
            Assert.Contains("JackPotCounterText \"0/20\"", output);
            Assert.Equal(3 * Bet, Amounts(output, "WinText").Single());
            Assert.Equal(Bet / 10, Amounts(output, "JackpotText").Single());
            Assert.Equal(100000 - Bet + 3 * Bet, Amounts(output, "VirtualCurrencyText").Single());
        }

        [Fact]
        public void BonusChoiceOf5_FreeSpinsPayTheirWildTigerBoards_TheEndTotalIsCollected()
        {
            var commands = OpenAtUnlockLevel.Concat(new[]
            {
                Boss + "ZadelFeatureHru", "wait 6", "show " + Level + "/FeatureGame",
                "click " + Level + "/FeatureGame/FeatureGameStartWindow/Button5", "wait 1", "show " + Level + "/FeatureSpins",
            }).ToList();
            for (int i = 0; i < 5; i++) commands.AddRange(new[] { "click " + Bot + "/SpinButton", "wait 8", "inspect " + Level + " TigersEngine _totalWin" });
            for (int i = 0; i < 6; i++) commands.AddRange(new[] { "wait 1", "show " + Level + "/FeatureGame" });
            commands.AddRange(new[] { "show " + Balance, "show " + Bot + "/SpinButton", "click " + Bot + "/SpinButton", "wait 5", "show " + Balance });
            var output = HostRun.Run(HostRun.NewDataFolder(), commands.ToArray());

            Assert.Contains("Button20 [featureButton20] (button)", output);
            Assert.Contains("Button5 [featureButton5] (button)", output);
            Assert.Contains("Text \"5\"", output);
            // The forced feature is the high band: of 5 spins, 3 boards pay 12-20x once the tigers on reels 2-5 turn wild.
            var spins = Regex.Matches(output, "_totalWin = ([0-9]+)").Select(m => long.Parse(m.Groups[1].Value)).ToList();
            Assert.Equal(2, spins.Count(w => w == 0));
            Assert.All(spins.Where(w => w > 0), w => Assert.InRange(w, 12 * Bet, 20 * Bet));
            Assert.Contains("FeatureGameEndWindow", output);
            Assert.Equal(spins.Sum(), Amounts(output, "WinText").Last());
            Assert.Contains("BigText \"COLLECT\"", output);
            Assert.Equal(new[] { 100000 - Bet, 100000 - Bet + spins.Sum() }, Amounts(output, "VirtualCurrencyText"));
        }

        [Fact]
        public void TheLastTigerEyeOfTheCountPaysTheJackpot()
        {
            // The test's own set-up of the profile: a later start at level 30 with 19 of the 20 eyes.
            var data = HostRun.NewDataFolder();
            HostRun.Run(data, "wait 10");
            var path = Path.Combine(data, "firebase_database.json");
            var db = JsonNode.Parse(File.ReadAllText(path));
            var user = db["users"].AsObject().Single().Value;
            user["PlayerLevel"] = 30;
            user["SoftCurrency"] = 1000000;
            user["TigersJackpot"] = 3000000;
            user["TigersJackpotCounter"] = 19;
            File.WriteAllText(path, db.ToJsonString());

            var commands = new List<string> { "wait 5", "click " + Screens + "LoadGameLogin(Clone)/GuestButton", "wait 10", "click " + Tile, "wait 3", "show " + Bot + "/BetPanel" };
            for (int i = 0; i < 24; i++)
                commands.AddRange(new[] { "click " + Bot + "/SpinButton", "wait 7", "show " + Level + "/TigerEye", "show " + Level + "/FeatureGame", "show " + Balance });
            var output = HostRun.Run(data, commands.ToArray());

            var shown = output.Split("> click " + Bot + "/SpinButton").Skip(1).ToList();
            int eye = shown.FindIndex(s => s.Contains("EyeCountText \"20/20\""));
            Assert.True(eye > 0, output);
            Assert.All(shown.Take(eye), s => Assert.Contains("EyeCountText \"19/20\"", s));
            Assert.Contains("TigerEyeJackpotWindow [jackpotWindow]", shown[eye]);
            long bet = Amounts(output, "BetText").First();
            long jackpot = Amounts(shown[eye + 1], "VirtualCurrencyText").Single() - Amounts(shown[eye], "VirtualCurrencyText").Single();
            // The 7 to 11 paid spins up to the eye each added a tenth of the bet.
            Assert.Equal(0, (jackpot - 3000000) % (bet / 10));
            Assert.InRange(jackpot, 3000000 + 7 * bet / 10, 3000000 + 11 * bet / 10);
            Assert.Contains("EyeCountText \"0/20\"", shown[eye + 1]);
            Assert.Equal(bet / 10, Amounts(shown[eye + 2], "JackpotText").Single());
        }

        [Fact]
        public void GeneratorThroughTheInspectorWritesTheWinAndLoseData()
        {
            var (data, output) = Generate(OpenAtUnlockLevel, Level, "TigersEngine");

            Assert.Contains("Bonus game classic", output);
            TigersScoringTests.AssertHoldsThePools(GeneratedWinData<TigersWinPrototypeVo>(data, "TigersWinData"), GeneratedWinData<TigersWinPrototypeVo>(data, "TigersLoseData"));
        }
    }

    // TigersEngine's scoring, in-process on the level prefab's reels.
    [Collection("In-process game")]
    public class TigersScoringTests : SlotHelpers
    {
        static TigersEngine s_Engine;

        // The board reel by reel, rows 0 (bottom) to 2 (top): the order of a prototype's SymbolTypes.
        static List<TigersWinLineVo> Score(IList<int> board)
        {
            if (s_Engine == null) s_Engine = NewLevelWithReelTiles<TigersEngine>("Tigers");
            SetBoard(s_Engine, board);
            s_Engine._vyherneKombinacie = new List<TigersWinLineVo>();
            foreach (var step in new[] { "SpocitajTigerEye", "SpocitajLines", "SpocitajBonuses", "FixAndRecountMultipliers" }) Call(s_Engine, step);
            return s_Engine._vyherneKombinacie;
        }

        // What the board pays in bonus game type 1, 2 and 3 (the tigers that turn wild there).
        static float[] FreeSpinPays(IList<int> board)
        {
            Score(board);
            var prototype = new TigersWinPrototypeVo();
            for (int type = 1; type <= 3; type++) Call(s_Engine, "RecountBonusGameMultipliers", prototype, type);
            return new[] { prototype.Fg1X, prototype.Fg2X, prototype.Fg3X };
        }

        static IEnumerable<(int, int, int, float)> Lines(List<TigersWinLineVo> wins) =>
            wins.Select(w => (w._lineNumber, w._symbolType, w._items.Count, w._betWinMultiplier));

        [Fact]
        public void LineWin_PaysTheRunFromReel1AsThePaytable_TigersFromTwo()
        {
            var wins = Score(new[] { 1, 7, 13, 2, 7, 13, 3, 7, 8, 4, 7, 1, 5, 6, 2 });

            // Four 7s on the middle line (2x), three on lines 16 and 17 (1x); two of tiger 13 on the four lines
            // that start on the top row of reels 1 and 2 (1x).
            Assert.Equal(new[] { (0, 7, 4, 2f), (1, 13, 2, 1f), (8, 13, 2, 1f), (14, 13, 2, 1f), (15, 7, 3, 1f), (16, 7, 3, 1f), (17, 13, 2, 1f) },
                Lines(wins));
        }

        [Fact]
        public void Wild_StandsInForTheLineSymbol()
        {
            var wins = Score(new[] { 1, 8, 2, 3, 9, 4, 5, 8, 6, 1, 9, 2, 3, 8, 4 });

            // Middle line 8, W, 8, W, 8 is five 8s (3x); lines 16 and 17 take the first three (1x); 1, W, 8 pays nothing.
            Assert.Equal(new[] { (0, 8, 5, 3f), (15, 8, 3, 1f), (16, 8, 3, 1f) }, Lines(wins));
        }

        [Fact]
        public void Bonus_ThreeBonusSymbolsStartTheChoice_AllThreeTigersMakeAnEye_NeitherPays()
        {
            Assert.Empty(Score(new[] { 10, 1, 2, 3, 10, 4, 5, 6, 1, 2, 3, 4, 5, 6, 1 }));
            var trigger = Score(new[] { 10, 1, 2, 3, 10, 4, 5, 6, 10, 2, 3, 4, 5, 6, 1 });
            Assert.Equal(new[] { (TigersWinLineVo.LINE_NUMBER_BONUS, 10, 3, 0f) }, Lines(trigger));

            var eye = Score(new[] { 11, 1, 2, 3, 4, 5, 6, 12, 1, 2, 3, 4, 5, 6, 13 });
            Assert.Equal(new[] { (TigersWinLineVo.LINE_NUMBER_TIGER_EYE, 11, 0, 0f) }, Lines(eye));
        }

        [Fact]
        public void FreeSpins_TheChosenTypeTurnsTigersOnReels2To5Wild()
        {
            // Middle line 7, tiger1, tiger2, tiger3, 7: in the base game only the (unpaid) tiger eye.
            var board = new[] { 1, 7, 2, 3, 11, 4, 5, 12, 6, 1, 13, 2, 3, 7, 4 };
            Assert.Equal(TigersWinLineVo.LINE_NUMBER_TIGER_EYE, Assert.Single(Score(board))._lineNumber);

            // 20 spins turn tiger1 wild (7, W, 12: nothing); 10 spins tigers 1-2 (three 7s and the lines through
            // the wilds); 5 spins all three (five 7s).
            Assert.Equal(new[] { 0f, 5f, 9f }, FreeSpinPays(board));
        }

        [Fact]
        public void WinData_HoldsThePoolsAndEachBoardScoresWhatItStores()
        {
            var prototypes = CommittedWinData("Tigers");
            AssertHoldsThePools(prototypes.TigersWinPrototypesList, prototypes.TigersLosePrototypesList);

            foreach (var board in prototypes.TigersWinPrototypesList.Concat(prototypes.TigersLosePrototypesList))
            {
                var wins = Score(board.SymbolTypes);
                Assert.Equal(board.BetWinMultiplier, wins.Sum(w => w._betWinMultiplier));
                Assert.Equal(board.IsBonusGame, wins.Any(w => w._lineNumber == TigersWinLineVo.LINE_NUMBER_BONUS));
                Assert.Equal(board.IsTigerEye, wins.Any(w => w._lineNumber == TigersWinLineVo.LINE_NUMBER_TIGER_EYE));
                Assert.Equal(new[] { board.Fg1X, board.Fg2X, board.Fg3X }, FreeSpinPays(board.SymbolTypes));
            }
        }

        // Every multiplier of the tables, the bonus boards (-1/-2), eye boards to lose on, and boards for each
        // free-spin band the engine draws from (GetBonusGameWinPrototypes) and for its empty spins.
        internal static void AssertHoldsThePools(List<TigersWinPrototypeVo> wins, List<TigersWinPrototypeVo> losses)
        {
            foreach (var m in WinExpectationVo.CreateWinExpectationsTigers().SelectMany(e => e.MultiplierChanceList).Select(c => c.Multiplier).Distinct())
            {
                if (m < 0) Assert.Contains(wins, p => p.IsBonusGame);
                else Assert.Contains(wins, p => p.BetWinMultiplier == m && !p.IsBonusGame && !p.IsTigerEye);
            }
            Assert.Contains(losses, p => p.IsTigerEye);
            Assert.Contains(losses, p => !p.IsTigerEye);
            var all = wins.Concat(losses).ToList();
            foreach (var (low, high, band) in new (float, float, System.Func<TigersWinPrototypeVo, float>)[]
                { (1, 3, p => p.Fg1X), (7, 10, p => p.Fg1X), (2, 4, p => p.Fg2X), (10, 15, p => p.Fg2X), (3, 7.5f, p => p.Fg3X), (12, 20, p => p.Fg3X) })
                Assert.Contains(all, p => band(p) >= low && band(p) <= high);
            Assert.Contains(losses, p => p.Fg1X == 0 && p.Fg2X == 0 && p.Fg3X == 0);
        }
    }
}
