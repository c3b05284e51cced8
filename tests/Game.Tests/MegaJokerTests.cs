using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using Assets.Main.src.app.screens.miniGames.kosiky;
using Assets.Main.src.app.model;
using Assets.Main.src.game;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines;
using Assets.Main.src.game.engines.megaJoker;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // JOKER 77: play, the basket game it opens and the win data generator, through the host.
    public class MegaJokerTests
    {
        const string Screens = "CanvasMain/ScreenHolder";
        const string Level = Screens + "/LevelScreen(Clone)/MegaJoker(Clone)";
        const string Bot = Level + "/ListaBot(Clone)";
        const string Mini = Screens + "/MiniGameMegaJokerPopup(Clone)";
        const string Balance = Screens + "/LevelScreen(Clone)/ListaTop(Clone)/CoinInfoBar/VirtualCurrencyText";
        const string Boss = "inspect LevelEngineBoss LevelEngineBoss ";
        const long Bet = 30000; // the first bet at level 42

        // From the start: the player is set to the slot's unlock level (42) by the service code, then opens its tile (the 10th).
        static readonly string[] OpenAtUnlockLevel = new[] { "wait 10" }
            .Concat(SlotPlayTests.Code("MainMenuScreen(Clone)", "setlevel 42"))
            .Concat(new[] { "click " + SlotPlayTests.Tiles + "ItemBig(Clone)#10/PlayButton", "wait 3" }).ToArray();

        static string Money(long credits) => string.Format("\"${0:#,##0}\"", credits);
        static long Number(string text) => long.Parse(text.Replace(",", "").Replace("$", ""));
        static List<long> All(string text, string name) =>
            Regex.Matches(text, name + " \"([$0-9,]+)\"").Select(m => Number(m.Groups[1].Value)).ToList();

        // What the n-th echo of a command printed, up to the next command.
        static string After(string output, string command, int nth = 1) =>
            output.Split("> " + command + "\n")[nth].Split("\n> ")[0];

        [Fact]
        public void OpensAtItsLevel_PaysItsLinesAsThePaytable_Collects()
        {
            var output = HostRun.Run(HostRun.NewDataFolder(), OpenAtUnlockLevel.Concat(new[]
            {
                "click " + Bot + "/InfoButton", "wait 1", "show " + Screens + "/PayTablePopup(Clone)",
                "click " + Screens + "/PayTablePopup(Clone)/Panel/BackButton", "wait 1",
                Boss + "_testNasobok 2", Boss + "ZadelNasobok", "wait 6", "show " + Bot,
                "click " + Bot + "/SpinButton", "wait 5", "show " + Balance,
            }).ToArray()).Replace("\r", "");

            var table = After(output, "show " + Screens + "/PayTablePopup(Clone)");
            Assert.Contains("Kategoria1_1 " + Money(Bet / 10), table);
            Assert.Contains("Kategoria3_1 " + Money(Bet * 4 / 10), table);
            Assert.Contains("Kategoria4_3 " + Money(4 * Bet), table);
            Assert.Contains("Kategoria5_3 " + Money(5 * Bet), table);
            var bot = After(output, "show " + Bot);
            Assert.Contains("WinText " + Money(2 * Bet), bot);
            Assert.Contains("BigText \"COLLECT\"", bot);
            Assert.Equal(100000 - Bet + 2 * Bet, All(output, "VirtualCurrencyText").Last());
        }

        [Fact]
        public void ScattersOpenTheBasketGame_TapsRevealFruitsTillTheRoundEnds_ItsWinIsAddedToTheSlotWin()
        {
            var taps = Enumerable.Range(1, 11).SelectMany(i => new[] { "click " + Mini + "/Panel/Baskets/Basket" + i, "wait 0.5" });
            var output = HostRun.Run(HostRun.NewDataFolder(), OpenAtUnlockLevel
                .Concat(new[] { Boss + "ZadelFeatureHru", "wait 6", "show " + Level + "/FGWindow", "wait 3", "show " + Mini })
                .Concat(taps).Concat(new[] { "wait 1", "show " + Mini, "wait 3", "show " + Mini + "/Panel/FruitContainers", "wait 10",
                    "show " + Bot + "/WiningPanel", "show " + Balance, "click " + Bot + "/SpinButton", "wait 5",
                    "click " + Screens + "/RateUsPopup(Clone)/Panel/LaterButton", "wait 1", "show " + Balance }).ToArray()).Replace("\r", "");

            Assert.Contains("PanelStart [featureStart]", After(output, "show " + Level + "/FGWindow"));
            // The five containers pay 10, 20, 30, 40 and 50 bets.
            Assert.Equal(new[] { 10, 20, 30, 40, 50 }.Select(n => n * Bet), All(After(output, "show " + Mini), "WinCreditsText"));

            // The round ends after 3 to 11 taps: each tapped fruit flies to its container, the rest are revealed in place.
            int tapped = 11 - Regex.Matches(output, "! Basket[0-9]+ is not interactable").Count;
            Assert.InRange(tapped, 3, 11);
            var revealed = After(output, "show " + Mini, 2);
            Assert.Equal(tapped, Regex.Matches(revealed, @"\n        Fruit[123] \[fruit[1-5]\]").Count);
            Assert.Equal(25 - tapped, Regex.Matches(revealed, @"\n      Fruit[0-9]+ \[fruit[1-5]\]").Count);

            // The framed container holds three of its fruit; its value is the feature's win (the forced feature asks
            // 40 or 50 bets), added to what the board won (nothing) and collected.
            var containers = After(output, "show " + Mini + "/Panel/FruitContainers").Split("\n  FruitContainer").Skip(1).ToList();
            var framed = Assert.Single(containers, c => c.Contains("Ramcek [ramcek]"));
            int fruit = int.Parse(framed.Substring(0, 1));
            Assert.Equal(3, Regex.Matches(framed, "Fruit[123] \\[fruit" + fruit + "\\]").Count);
            long win = All(framed, "WinCreditsText").Single();
            Assert.Contains(win, new[] { 40 * Bet, 50 * Bet });
            Assert.Equal(win, All(After(output, "show " + Bot + "/WiningPanel"), "WinText").Single());
            var balances = All(output, "VirtualCurrencyText");
            Assert.Equal(new[] { 100000 - Bet, 100000 - Bet + win }, balances.TakeLast(2));
        }

        [Fact]
        public void GeneratorThroughTheInspectorWritesTheWinAndLoseData()
        {
            var data = HostRun.NewDataFolder();
            Directory.CreateDirectory(Path.Combine(data, "Assets", "Resources"));
            var output = HostRun.Run(data, OpenAtUnlockLevel.Append("inspect " + Level + " MegaJokerEngine Generuj").ToArray());

            Assert.Contains("Bonus game classic", output);
            var formatter = new BinaryFormatter();
            List<MegaJokerWinPrototypeVo> Read(string name)
            {
                using var stream = File.OpenRead(Path.Combine(data, "Assets", "Resources", name + ".txt"));
                return (List<MegaJokerWinPrototypeVo>)formatter.Deserialize(stream);
            }
            MegaJokerScoringTests.AssertHoldsTheTables(Read("MegaJokerWinData"));
            Assert.All(Read("MegaJokerLoseData"), p => Assert.False(p.IsWin));
        }
    }

    // MegaJokerEngine's scoring, in-process on the level prefab's reels.
    [Collection("In-process game")]
    public class MegaJokerScoringTests
    {
        const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        const int W = MegaJokerSymbols.Wild, S = MegaJokerSymbols.Scatter;
        static MegaJokerEngine s_Engine;

        // The board reel by reel, rows 0 (bottom) to 3 (top): the order of a prototype's SymbolTypes.
        static List<MegaJokerWinLineVo> Score(IList<int> board)
        {
            if (s_Engine == null)
            {
                var running = LevelEngine.Instance;
                s_Engine = Object.Instantiate(Resources.Load<GameObject>("Levels/MegaJoker")).GetComponent<MegaJokerEngine>();
                LevelEngine.Instance = running;
                var valce = new List<ValecScript> { s_Engine.Valec1, s_Engine.Valec2, s_Engine.Valec3, s_Engine.Valec4, s_Engine.Valec5 };
                typeof(LevelEngine).GetField("_valce", Own).SetValue(s_Engine, valce);
                typeof(LevelEngine).GetMethod("DefineLines", Own).Invoke(s_Engine, null);
                foreach (var valec in valce) valec._rotateItemsTypes = new List<int> { 1, 2, 3, 4, 5, 6 };
                Call("InitValce", false);
            }
            var reels = new[] { s_Engine.Valec1, s_Engine.Valec2, s_Engine.Valec3, s_Engine.Valec4, s_Engine.Valec5 };
            for (int i = 0; i < 20; i++) reels[i / 4]._valecItems[i % 4 + 1].SetType(board[i]);
            s_Engine._vyherneKombinacie = new List<MegaJokerWinLineVo>();
            foreach (var step in new[] { "Spocitaj5Lines", "SpocitajScatter", "FixAndRecountMultipliers" }) Call(step);
            return s_Engine._vyherneKombinacie;
        }

        static object Call(string method, params object[] args) => typeof(MegaJokerEngine).GetMethod(method, Own).Invoke(s_Engine, args);

        static IEnumerable<(int, int, int, float)> Lines(List<MegaJokerWinLineVo> wins) =>
            wins.Select(w => (w._lineNumber, w._symbolType, w._items.Count, w._betWinMultiplier));

        [Fact]
        public void LineWin_PaysTheRunFromReel1AsThePaytable()
        {
            // Top row 7 7 7 7 2, second row 9 9 9 5 3.
            var wins = Score(new[] { 4, 9, 3, 7, 6, 9, 5, 7, 5, 9, 4, 7, 1, 5, 6, 7, 2, 3, 1, 2 });

            Assert.Equal(new[] { (0, 7, 4, 1f), (13, 9, 3, 1f) }, Lines(wins));
        }

        [Fact]
        public void Joker_StandsInForTheLinesSymbol_ThreeLeadingJokersPayAsJokersOverALowSymbol()
        {
            // Top row J J J 3 1 (three jokers, 2x, not four 3s); line 2 J J 8; line 5 2 J J; bottom row 5 J 5.
            var wins = Score(new[] { 5, 1, 2, W, W, 4, 6, W, 5, 2, 8, W, 2, 7, 4, 3, 4, 6, 2, 1 });
            Assert.Equal(new[] { (0, W, 3, 2f), (1, 8, 3, 0.4f), (4, 2, 3, 0.1f), (19, 5, 3, 0.2f) }, Lines(wins));

            // Over a 9 (which pays as much) the run stays four 9s.
            wins = Score(new[] { 5, 1, 2, W, 3, 4, 6, W, 5, 2, 8, W, 2, 7, 4, 9, 4, 6, 2, 7 });
            Assert.Equal((0, 9, 4, 2f), Lines(wins).First());
        }

        [Fact]
        public void Feature_ThreeScattersAnywhereMakeTheScatterLine_WhichPaysNothing_TwoMakeNone()
        {
            var board = new[] { 5, 2, 6, 1, 6, 3, 7, S, 7, 4, S, 3, 8, S, 9, 4, 9, 6, 10, 5 };
            Assert.Equal(new[] { (MegaJokerWinLineVo.LINE_NUMBER_SCATTER, S, 3, 0f) }, Lines(Score(board)));

            board[10] = 2;
            Assert.Empty(Score(board));
        }

        [Fact]
        public void WinData_HoldsTheTablesAndFeatureBoards_EachBoardScoresWhatItStores()
        {
            var running = WinPrototypes.Instance;
            var prototypes = new GameObject("WinPrototypes").AddComponent<WinPrototypes>();
            prototypes.InitWinData("Levels/MegaJoker");
            AssertHoldsTheTables(prototypes.MegaJokerWinPrototypesList);
            Assert.NotEmpty(prototypes.MegaJokerLosePrototypesList);

            foreach (var p in prototypes.MegaJokerWinPrototypesList.Concat(prototypes.MegaJokerLosePrototypesList))
            {
                var wins = Score(p.SymbolTypes);
                Assert.Equal(p.BetWinMultiplier, wins.Sum(w => w._betWinMultiplier), 3);
                Assert.Equal(p.IsFeature, wins.Any(w => w._symbolType == S));
                if (p.IsFeature) Assert.Single(wins);
            }
            Object.DestroyImmediate(prototypes.gameObject);
            WinPrototypes.Instance = running;
        }

        // Every multiplier the expectation tables ask for, and boards for the feature (a multiplier of 10 to 50 may
        // serve one, its fruit paying that multiplier).
        internal static void AssertHoldsTheTables(List<MegaJokerWinPrototypeVo> wins)
        {
            foreach (var m in WinExpectationVo.CreateWinExpectationsMegaJoker().SelectMany(e => e.MultiplierChanceList).Select(c => c.Multiplier).Where(m => m > 0).Distinct())
                Assert.Contains(wins, p => p.BetWinMultiplier == m && !p.IsFeature);
            Assert.Contains(wins, p => p.IsFeature && p.SymbolTypes.Count(t => t == S) >= 3);
        }
    }

    // The in-process game for the basket game's test. The Facebook SDK stand-in stays initialised for the process (as the
    // SDK does for an app's run), and a game started again then never hears its init; so it is reset before this start
    // and after this game, for whichever in-process game starts next.
    public class KosikyGame : InProcessGame, System.IDisposable
    {
        public KosikyGame() : this(ResetFacebook()) { }
        KosikyGame(bool reset) { }
        static bool ResetFacebook()
        {
            typeof(Facebook.Unity.FB).GetProperty("IsInitialized").SetValue(null, false);
            return true;
        }
        public void Dispose() => ResetFacebook();
    }

    // The basket game on its own. Nothing in this tree opens it, so the test opens it with the host's `open` (at the
    // main menu), with a stake of 2; seed 12 draws above 0.97 first, so fruit 5 wins.
    [Collection("In-process game")]
    public class KosikyTests : IClassFixture<KosikyGame>
    {
        const string Popup = "MiniGameKosikyPopup(Clone)";
        readonly InProcessGame game;

        public KosikyTests(KosikyGame game) => this.game = game;

        static GameObject Find(string path) => Engine.Find("CanvasMain/ScreenHolder/" + Popup + "/" + path);

        // Taps baskets until the round ends and waits for its win window; returns the framed container's value.
        long PlayRound()
        {
            int taps = 0;
            while (Find("Panel/Baskets/Basket" + (taps + 1)).GetComponent<UnityEngine.UI.Button>().interactable)
            {
                game.Do("click", "CanvasMain/ScreenHolder/" + Popup + "/Panel/Baskets/Basket" + ++taps);
                game.Do("wait", "0.5");
            }
            Assert.InRange(taps, 3, 11);
            game.Do("wait", "12");
            // Tapped fruits sit in their containers, the others are revealed in place: all 25, three in the framed container.
            var containers = Enumerable.Range(1, 5).Select(n => Find("Panel/FruitContainers/FruitContainer" + n).GetComponent<FruitContainerScript>()).ToList();
            Assert.Equal(25, containers.Sum(c => c.FruitImages.Count(f => f.activeSelf)) + Find("Panel/Fruits").GetComponentsInChildren<UnityEngine.UI.Image>().Length);
            var framed = Assert.Single(containers, c => c.Ramcek.gameObject.activeSelf);
            Assert.Equal(3, framed.FruitImages.Count(f => f.activeSelf));
            return framed.WinCredits;
        }

        [Fact]
        public void TapsRevealFruitsTillTheRoundEnds_TheFramedContainerIsPaid_PlayAgainStartsOver_CloseCloses()
        {
            long balance = ProfileHelper.GetSoftCurrency();
            UnityEngine.Random.InitState(12);
            game.Do("open", "MiniGames/MiniGameKosikyPopup", "2");
            game.Do("wait", "1");
            Assert.Equal(new[] { "$200", "$1,000", "$2,000", "$8,000", "$40,000" },
                Enumerable.Range(1, 5).Select(n => game.Text(Popup + "/Panel/FruitContainers/FruitContainer" + n + "/WinCreditsText")));
            Assert.Equal("2", game.Text(Popup + "/PanelEnd/PlayAgainButton/CurrencyText"));

            long win = PlayRound();
            Assert.Equal(40000, win);
            Assert.Equal(string.Format("${0:#,##0}", win), game.Text(Popup + "/PanelEnd/WinCreditText"));
            Assert.Equal(balance + win, ProfileHelper.GetSoftCurrency());

            game.Do("click", "CanvasMain/ScreenHolder/" + Popup + "/PanelEnd/PlayAgainButton");
            game.Do("wait", "0.5");
            Assert.False(Find("PanelEnd").activeSelf);
            Assert.All(Enumerable.Range(1, 25), i => Assert.True(Find("Panel/Baskets/Basket" + i).activeSelf));

            long win2 = PlayRound();
            game.Do("click", "CanvasMain/ScreenHolder/" + Popup + "/PanelEnd/CloseButton");
            game.Do("wait", "1");
            Assert.False(game.Shown(Popup));
            Assert.Equal(balance + win + win2, ProfileHelper.GetSoftCurrency());
        }
    }
}
