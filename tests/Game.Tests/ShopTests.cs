/*
 * Tests the shop, the daily shop bonus, special offers, the piggy bank, the welcome bonus and free
 * coins, first through separate console host runs whose purchases come back declined, then in this
 * process against a game started by InProcessGame. The in-process tests share one game whose state
 * is static, so that collection is not run in parallel, and each test compares values before and
 * after its own steps. Purchases there go through the receipt check, or
 * ProfileHelper.ProcessValidPurchase is called directly to test how a purchase is credited.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.specialOffer;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    // The shop, the daily shop bonus, special offers, the piggy bank, the welcome bonus and free coins,
    // driven through the console host; the purchase stand-in answers unpaid there.
    public class ShopTests
    {
        const string Holder = "CanvasMain/ScreenHolder";
        const string Menu = Holder + "/MainMenuScreen(Clone)";
        const string Top = Menu + "/ListaTop(Clone)";
        const string Shop = Holder + "/ShopPopup(Clone)/Panel";
        const string Level = Holder + "/LevelScreen(Clone)";
        const string Spin = Level + "/Sizzling(Clone)/ListaBot(Clone)/SpinButton";
        const string Guest = Holder + "/LoadGameLogin(Clone)/GuestButton";
        const string Balance = "show " + Top + "/CoinInfoBar";

        /// <summary>
        /// Enters a service key from inside a slot: it opens options from the level screen's top
        /// bar, sends the code and closes both popups, so the script continues on the level screen.
        /// </summary>
        static string[] Code(string code) => new[]
        {
            "click " + Level + "/ListaTop(Clone)/MenuButton", "wait 1", "click " + Holder + "/OptionsPopup(Clone)/Panel/InsertCodeButton", "wait 1",
            "type " + Holder + "/ServiceKeyPopup(Clone)/Panel/Inputfield \"" + code + "\"", "click " + Holder + "/ServiceKeyPopup(Clone)/Panel/SendButton",
            "click " + Holder + "/ServiceKeyPopup(Clone)/Panel/CloseButton", "wait 1", "click " + Holder + "/OptionsPopup(Clone)/Panel/CloseButton", "wait 1",
        };

        /// <summary>
        /// Flattens plain strings and string arrays into one command list; any other argument type
        /// fails the cast.
        /// </summary>
        static string[] Script(params object[] parts) => parts.SelectMany(p => p is string s ? new[] { s } : (string[])p).ToArray();

        /// <summary>
        /// Collects every printed balance in order with the thousands separators removed, so each
        /// Balance command adds one number.
        /// </summary>
        static long[] Balances(string output) =>
            Regex.Matches(output, "VirtualCurrencyText \"([0-9,]+)\"").Select(m => long.Parse(m.Groups[1].Value.Replace(",", ""))).ToArray();

        static JsonElement Profile(string data)
        {
            var prefs = JsonDocument.Parse(File.ReadAllText(Path.Combine(data, "PlayerPrefs.json"))).RootElement;
            // This profile is read from PlayerPrefs, where UserProfileVo is a JSON string that has
            // to be parsed again.
            return JsonDocument.Parse(prefs.GetProperty("UserProfileVo").GetString()).RootElement;
        }

        [Fact]
        public void Shop_OpensFromTheTopBarWithFivePricedPacks_BuyAnswersUnpaid_AndClosingShowsTheSpecialOffer()
        {
            var data = HostRun.NewDataFolder();
            // The lucky wheel is collected first so the balance is 120,000 before the shop opens;
            // the same balance after the declined buy and after closing the offer proves that
            // nothing was charged or credited.
            var output = HostRun.Run(data, "wait 10", "click " + Menu + "/LuckyWheelButton/CollectButton", "wait 3", Balance,
                "click " + Top + "/BuyCredits2Button", "wait 6", "show " + Shop, "click " + Shop + "/CurrencyPack2ShopItem",
                "click " + Shop + "/BuyButton", "wait 1", "show " + Shop + "/CurrencyPack2ShopItem", "show " + Shop + "/CurrencyPack4ShopItem",
                "click " + Shop + "/CloseButton", "wait 2", "show " + Holder + "/SpecialOfferPopup(Clone)",
                "click " + Holder + "/SpecialOfferPopup(Clone)/Panel/CloseButton", "wait 1", Balance);

            // Only the first five prices are taken, which are the shop's packs; a later PriceText
            // from the special offer is checked on its own.
            var prices = Regex.Matches(output, "PriceText \"(€[0-9.]+)\"").Select(m => m.Groups[1].Value).Take(5);
            Assert.Equal(new[] { "€0.99", "€4.99", "€19.99", "€49.99", "€99.99" }, prices);
            Assert.Contains("InitiatePurchase SHOP_ITEM_2: declined", output);
            Assert.Contains("CurrencyPack2ShopItem [packSelected]", output);
            Assert.Contains("CurrencyPack4ShopItem [packNormal]", output);
            Assert.Contains("PriceText \"€0.99\"", output.Substring(output.IndexOf("SpecialOfferPopup(Clone)\n")));
            // The prefix accepts any seconds from 50 to 59, so a few seconds of elapsed time do
            // not break the check.
            Assert.Contains("TimerText \"00:29:5", output);
            Assert.Equal(new long[] { 120000, 120000 }, Balances(output));
            Assert.Equal(0, Profile(data).GetProperty("ProductsOwnedList").GetArrayLength());
        }

        [Fact]
        public void DailyShopBonus_PaysOnce_ThenWaits22Hours()
        {
            var data = HostRun.NewDataFolder();
            var collect = Shop + "/DailyShopBonus/CollectContainer/CollectButton";
            // Time check: the waits add up to about 2+1+79,100+1 = 79,104 s at the first bonus
            // check, under the 79,200 s of 22 hours, so no CollectContainer; another 200+1 s gives
            // about 79,305 s, and the bonus is back.
            var output = HostRun.Run(data, "wait 10", "click " + Top + "/BuyCredits2Button", "wait 6", "click " + collect, "wait 2",
                "click " + collect, "click " + Shop + "/CloseButton", "wait 1", Balance, "wait 79100",
                "click " + Top + "/BuyCredits2Button", "wait 1", "show " + Shop + "/DailyShopBonus", "click " + Shop + "/CloseButton",
                "wait 200", "click " + Top + "/BuyCredits2Button", "wait 1", "show " + Shop + "/DailyShopBonus");

            Assert.Contains("! CollectButton is not active", output);
            // The second collect click fails because the button is inactive, so the only balance
            // is 100,000 plus a single 30,000 bonus.
            Assert.Equal(new long[] { 130000 }, Balances(output));
            var shows = output.Split("> show " + Shop + "/DailyShopBonus").Skip(1).ToArray();
            Assert.DoesNotContain("CollectContainer", shows[0]);
            Assert.Contains("CollectContainer", shows[1]);
            Assert.Equal(1, Profile(data).GetProperty("ShopBonusCollected").GetInt32());
        }

        [Fact]
        public void OutOfCreditsInASlot_ShowsTheThreePackOffer_WithItsPrices_AndCloses()
        {
            var data = HostRun.NewDataFolder();
            var offer = Holder + "/Choose3Popup(Clone)";
            // Setting 3,000 coins, below the 5,000 stake at level 1, makes the spin fail and opens
            // the three-pack offer instead.
            var output = HostRun.Run(data, Script("wait 10", "click " + Menu + "/SlotGamesScroller(Clone)/ScrollRect/Content/ItemBig(Clone)/PlayButton",
                "wait 3", Code("setcoins 3000"), "click " + Spin, "wait 2", "show " + offer, "click " + offer + "/Panel/Starter/BuyStarterButton2",
                "wait 1", "click " + offer + "/Panel/CloseButton", "wait 1", "show " + Holder));

            Assert.Contains("StarterPriceText \"€2.99\"", output);
            Assert.Contains("PopularPriceText \"€14.99\"", output);
            Assert.Contains("BestOfferPriceText \"€29.99\"", output);
            Assert.Contains("InitiatePurchase OFFER_3OPTIONS_STARTER: declined", output);
            Assert.DoesNotContain("Choose3Popup", output.Substring(output.LastIndexOf("> show " + Holder)));
            // The declined starter purchase and the close leave the 3,000 unchanged.
            Assert.Equal(3000, Profile(data).GetProperty("SoftCurrency").GetInt64());
        }

        [Fact]
        public void PiggyBank_FillsFromASpin_AndOffersItsBreak_WhichAnswersUnpaid()
        {
            var data = HostRun.NewDataFolder();
            var piggy = Holder + "/PiggyBankEmptyPopup(Clone)/Panel";
            var output = HostRun.Run(data, "wait 10", "click " + Menu + "/SlotGamesScroller(Clone)/ScrollRect/Content/ItemBig(Clone)/PlayButton",
                "wait 3", "click " + Spin, "wait 8", "click " + Level + "/ListaTop(Clone)/PigyButton", "wait 2", "show " + piggy,
                "click " + piggy + "/BuyButton", "wait 1", "click " + piggy + "/CloseButton", "wait 2");

            Assert.Contains("PriceText \"Break now for €2.99\"", output);
            Assert.Contains("InitiatePurchase break_piggy1: declined", output);
            // The bank starts at 1M at level 1 and takes 75 % of the 5,000 stake there.
            Assert.InRange(Profile(data).GetProperty("CreditsInPiggyBank").GetInt64(), 1003740, 1003760);
        }

        [Fact]
        public void WelcomeBonus_PaysOnceOnTheNextStart_AfterTheHourlyBonus()
        {
            var data = HostRun.NewDataFolder();
            var welcome = Holder + "/WelcomeBonusPopup(Clone)";
            // The first run collects the hourly wheel, to 120,000, and passes the first tutorial
            // step, then quits; the welcome bonus appears only on the next start.
            HostRun.Run(data, "wait 10", "click " + Menu + "/LuckyWheelButton/CollectButton", "wait 3",
                "click CanvasMain/Tutorial/TutorialSelectGame(Clone)/ClickAbleArea", "wait 3", "quit");
            var second = HostRun.Run(data, "wait 10", "click " + Guest, "wait 10", "show " + welcome,
                "click " + welcome + "/Panel/CollectButton", "wait 4", Balance, "quit");
            // A third start must not show the welcome bonus again; the balance stays at 120,000 +
            // 100,000 = 220,000.
            var third = HostRun.Run(data, "wait 10", "click " + Guest, "wait 10", "show " + Holder);

            Assert.Contains("WinText \"100,000\"", second);
            Assert.Equal(new long[] { 220000 }, Balances(second));
            Assert.DoesNotContain("WelcomeBonusPopup", third);
            Assert.Contains("SpecialOfferPopup(Clone)", third); // the start trigger's next offer
            Assert.Equal(220000, Profile(data).GetProperty("SoftCurrency").GetInt64());
            Assert.Equal(1, Profile(data).GetProperty("WelcomeBonusCollected").GetInt32());
        }

        [Fact]
        public void CollectFreeCoins_ShowsWhenOutOfCreditsAfterTheTutorial_AndCloseClosesIt()
        {
            var data = HostRun.NewDataFolder();
            var free = Holder + "/CollectFreeCoinsPopup(Clone)";
            // The tutorial's first spin comes first, so the popup is tested after the tutorial;
            // setcoins 3000 then leaves too little for the stake.
            var output = HostRun.Run(data, Script("wait 10", "click CanvasMain/Tutorial/TutorialSelectGame(Clone)/ClickAbleArea", "wait 3",
                "click CanvasMain/Tutorial/TutorialFirstSpin(Clone)/ClickAbleArea", "wait 8", "click " + Spin, "wait 4", Code("setcoins 3000"), "click " + Spin, "wait 2",
                "show " + free, "click " + free + "/Panel/CloseFreeButton", "wait 1", "show " + Holder));

            Assert.Contains("CollectFreeButton", output);
            Assert.DoesNotContain("CollectFreeCoinsPopup", output.Substring(output.LastIndexOf("> show " + Holder)));
        }
    }

    /// <summary>
    /// The in-process game's state is static, so tests in this collection must not run at the same
    /// time.
    /// </summary>
    [CollectionDefinition("In-process game", DisableParallelization = true)]
    public class InProcessGameCollection
    {
    }

    // One game started in this process, on a fresh profile at level 1. The engine's state is static per process, so
    // this collection runs alone, the scene starts empty, and each test below measures only its own changes.
    public class InProcessGame
    {
        /// <summary>
        /// The host's private static Run, invoked by reflection so tests can send commands exactly
        /// as the host parses them.
        /// </summary>
        static readonly MethodInfo HostCommand = typeof(Program).GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Static);

        public InProcessGame()
        {
            // Every scene root left by an earlier game in this process is destroyed first, so the
            // new game starts from an empty scene.
            Engine.Run(() => { foreach (var root in Engine.Roots.ToList()) UnityEngine.Object.DestroyImmediate(root); });
            var data = HostRun.NewDataFolder();
            var script = Path.Combine(data, "start.txt");
            File.WriteAllText(script, "wait 10\n");
            // Seed 1 and a startup script of "wait 10" bring the game to the main menu on a fresh
            // level-1 profile before any test runs.
            Program.Main(new[] { "--data", data, "--seed", "1", script });
        }

        // A host command, run as the host runs it.
        public void Do(params string[] command) => Engine.Run(() => HostCommand.Invoke(null, new object[] { command.ToList() }));

        /// <summary>
        /// False when the object is missing or inactive.
        /// </summary>
        public bool Shown(string name) => Engine.Find("CanvasMain/ScreenHolder/" + name) is GameObject go && go.activeInHierarchy;

        /// <summary>
        /// Throws if the object is missing, which makes a test fail when the expected popup never
        /// appeared.
        /// </summary>
        public string Text(string path) => Engine.Find("CanvasMain/ScreenHolder/" + path).GetComponent<UnityEngine.UI.Text>().text;
    }

    // Purchases behind the stand-in store: a test-paid purchase meets the receipt check; crediting is tested behind it.
    [Collection("In-process game")]
    public class ShopCheckTests : IClassFixture<InProcessGame>
    {
        readonly InProcessGame game;

        public ShopCheckTests(InProcessGame game)
        {
            this.game = game;
            // The fixture is shared by every test in the class, so each test closes whatever
            // popups are left and waits a second before it starts.
            Engine.Run(() => ScreenHolder.Instance.CloseAllPopups());
            game.Do("wait", "1");
        }

        static UserProfileVo Profile => UserModel.Instance.UserProfileVo;

        [Fact]
        public void TestPaidPurchase_ReachesTheReceiptCheck_AndIsRefusedThere()
        {
            long balance = ProfileHelper.GetSoftCurrency();
            int owned = Profile.ProductsOwnedList.Count;
            game.Do("click", "CanvasMain/ScreenHolder/MainMenuScreen(Clone)/ListaTop(Clone)/BuyCredits2Button");
            game.Do("wait", "2");
            // The purchase log is written to the console, so stdout is captured while buying and
            // restored in finally even if a step throws.
            var log = new StringWriter();
            var console = Console.Out;
            Console.SetOut(log);
            try
            {
                // Makes the next purchase come back paid, so it reaches the receipt check, which
                // is expected to reject it.
                StandInStore.PayNextPurchaseForTest = true;
                // With no pack clicked, Buy purchases the preselected SHOP_ITEM_4.
                game.Do("click", "CanvasMain/ScreenHolder/ShopPopup(Clone)/Panel/BuyButton");
                game.Do("wait", "3");
            }
            finally { Console.SetOut(console); }

            Assert.Contains("InitiatePurchase SHOP_ITEM_4: paid (test hook)", log.ToString());
            Assert.Contains("Invalid receipt", log.ToString());
            // The rejected receipt must leave the balance and the owned products unchanged and
            // keep the shop open without a reward popup.
            Assert.Equal(balance, ProfileHelper.GetSoftCurrency());
            Assert.Equal(owned, Profile.ProductsOwnedList.Count);
            Assert.False(game.Shown("PurchaseRewardPopup(Clone)"));
            Assert.True(game.Shown("ShopPopup(Clone)"));
        }

        [Fact]
        public void ValidShopPackPurchase_CreditsExactlyThatPack_AndRecordsTheOwnedProduct()
        {
            long balance = ProfileHelper.GetSoftCurrency();
            int owned = Profile.ProductsOwnedList.Count;
            var answers = new List<string>();
            // The purchase is treated as already valid; the callback records each answer, so
            // exactly one "SHOP_ITEM_3:True" is expected.
            Engine.Run(() => ProfileHelper.ProcessValidPurchase(ProfileHelper.GetGameProductById("SHOP_ITEM_3"), (id, ok) => answers.Add(id + ":" + ok)));
            game.Do("wait", "3");

            // Pack 3 at level 1: 20 x 1,000,000 base coins with a 900 % bonus.
            Assert.Equal(balance + 200000000, ProfileHelper.GetSoftCurrency());
            Assert.Equal(owned + 1, Profile.ProductsOwnedList.Count);
            Assert.Equal("SHOP_ITEM_3", Profile.ProductsOwnedList.Last().GameProductId);
            Assert.Equal(new[] { "SHOP_ITEM_3:True" }, answers);
            Assert.Equal("$200,000,000", game.Text("PurchaseRewardPopup(Clone)/Panel/CreditsPanel/RewardCreditsText"));
        }

        [Fact]
        public void FullPiggy_ShowsItsOffer_AndABreakBehindTheCheckPaysThroughTheCrashAndRewardPopups()
        {
            Engine.Run(() =>
            {
                // With the 75 % share of a 5,000 stake (3,750), a bank at 19,999,900 goes past the
                // 20,000,000 cap.
                Profile.CreditsInPiggyBank = 19999900; // the level-1 cap is 20,000,000
                ProfileHelper.AddSoftCurrency(-5000, "SLOT_SPIN"); // what a spin does with its stake
                SpecialOfferManager.Instance.ActionPigyFull(); // what the slot does after that spin
            });
            game.Do("wait", "2");
            Assert.True(PiggyBankHelper.IsPiggyBankFull());
            Assert.Equal("Break now for €2.99", game.Text("PiggyBankFullPopup(Clone)/Panel/BuyButton/PriceText"));

            long balance = ProfileHelper.GetSoftCurrency();
            // Buying the product of the current piggy definition breaks the bank: after 0.5 s the
            // crash popup is up, and after 4 more seconds it has given way to the reward popup.
            Engine.Run(() => ProfileHelper.ProcessValidPurchase(ProfileHelper.GetGameProductById(PiggyBankHelper.GetCurrentPiggyDefinition().GameProductId)));
            game.Do("wait", "0.5");
            Assert.True(game.Shown("PiggyCrashPopup(Clone)"));
            game.Do("wait", "4");

            Assert.False(game.Shown("PiggyCrashPopup(Clone)"));
            Assert.Equal("$20,000,000", game.Text("PurchaseRewardPopup(Clone)/Panel/CreditsPanel/RewardCreditsText"));
            // The 20,000,000 cap is paid out and the bank is no longer full afterwards.
            Assert.Equal(balance + 20000000, ProfileHelper.GetSoftCurrency());
            Assert.False(PiggyBankHelper.IsPiggyBankFull());
        }
    }
}
