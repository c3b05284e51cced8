using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Assets.Main.src.app.components.ads;
using Assets.Main.src.app.components.ads.config;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.server;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens.kolesoStastia;
using Xunit;

namespace Game.Tests
{
    // The hourly bonus and lucky wheel, ads, rate us, cross promo and the tutorial, and the rules they rest on.
    public class BonusAdsTests
    {
        /// <summary>
        /// Object paths in the scene hierarchy that the script commands address; the later ones
        /// build on Holder or Menu.
        /// </summary>
        const string Holder = "CanvasMain/ScreenHolder";
        const string Menu = Holder + "/MainMenuScreen(Clone)";
        const string Wheel = Menu + "/LuckyWheelButton";
        const string Tutorial = "CanvasMain/Tutorial";
        const string Bot = Holder + "/LevelScreen(Clone)/Sizzling(Clone)/ListaBot(Clone)";
        const string Options = Holder + "/OptionsPopup(Clone)/Panel";
        const string Key = Holder + "/ServiceKeyPopup(Clone)/Panel";
        /// <summary>
        /// Taps the tutorial's select-game and first-spin steps, waiting after each; elements 0 and
        /// 2 are the clicks, which the tutorial test uses on their own.
        /// </summary>
        static readonly string[] ToSlot =
        {
            "click " + Tutorial + "/TutorialSelectGame(Clone)/ClickAbleArea", "wait 3",
            "click " + Tutorial + "/TutorialFirstSpin(Clone)/ClickAbleArea", "wait 8",
        };

        /// <summary>
        /// Opens the options menu, sends a service code through the key popup and closes that
        /// popup; the options panel stays open, so callers that carry on click its CloseButton or
        /// ExitButton next.
        /// </summary>
        static string[] Code(string code) => new[]
        {
            "click " + Menu + "/ListaTop(Clone)/MenuButton", "wait 1", "click " + Options + "/InsertCodeButton", "wait 1",
            "type " + Key + "/Inputfield \"" + code + "\"", "click " + Key + "/SendButton", "click " + Key + "/CloseButton", "wait 1",
        };

        /// <summary>
        /// Flattens single commands and command arrays into one script in their given order; a part
        /// that is neither a string nor a string[] throws InvalidCastException.
        /// </summary>
        static string[] Script(params object[] parts) =>
            parts.SelectMany(p => p is string s ? new[] { s } : (string[])p).ToArray();

        /// <summary>
        /// Every VirtualCurrencyText value in the output, in order, with the thousands commas
        /// removed: "120,000" gives 120000.
        /// </summary>
        static long[] Balances(string output) =>
            Regex.Matches(output, "VirtualCurrencyText \"([0-9,]+)\"").Select(m => long.Parse(m.Groups[1].Value.Replace(",", ""))).ToArray();

        /// <summary>
        /// The profile is a JSON string stored under UserProfileVo inside PlayerPrefs.json, so it
        /// is parsed twice; the file is read at call time, so the result reflects the last run on
        /// that folder.
        /// </summary>
        static JsonElement Profile(string data)
        {
            var prefs = JsonDocument.Parse(File.ReadAllText(Path.Combine(data, "PlayerPrefs.json"))).RootElement;
            return JsonDocument.Parse(prefs.GetProperty("UserProfileVo").GetString()).RootElement;
        }

        /// <summary>
        /// Counts non-overlapping literal matches; Regex.Escape stops brackets and parentheses in
        /// the part from acting as pattern syntax.
        /// </summary>
        static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        [Fact]
        public void HourlyBonus_CollectsWaitsThreeHours_ThenTheWheelPaysItsRow_AndTheOffersAnswerUnpaid()
        {
            var data = HostRun.NewDataFolder();
            string balance = "show " + Menu + "/ListaTop(Clone)/CoinInfoBar";
            // Shows the balance, collects the hourly bonus, lets three hours (10800 s) of game
            // time pass, spins the lucky wheel, collects the win, then tries the paid spin in the
            // deal popup and the respin button before showing the balance again.
            var output = HostRun.Run(data, "wait 10", balance, "click " + Wheel + "/CollectButton", "wait 3", balance, "show " + Wheel,
                "wait 10800", "click " + Wheel + "/SpinButton", "wait 3", "click " + Holder + "/LuckyWheelPopup(Clone)/Panel/Wheel/SpinButton",
                "wait 12", "show " + Holder + "/WheelWinPopUp(Clone)", "click " + Holder + "/WheelWinPopUp(Clone)/Panel/CollectButton", "wait 4",
                "click " + Holder + "/DealOfFunPopUp(Clone)/Panel/Wheel/SpinButton", "wait 1",
                "click " + Holder + "/DealOfFunPopUp(Clone)/Panel/CloseButton", "wait 2",
                "click " + Wheel + "/RespinContainer/RespinButton", "wait 3", "click " + Holder + "/LuckyWheelPopup(Clone)/Panel/Wheel/SpinButton",
                "wait 3", "click " + Holder + "/LuckyWheelPopup(Clone)/Panel/CloseButton", "wait 2", balance);

            var b = Balances(output);
            // b[0] is the starting balance, b[1] the balance after the hourly collect (20,000
            // more) and b[2] the final balance.
            Assert.Equal(100000, b[0]);
            Assert.Equal(120000, b[1]);
            // Three seconds after the collect, the countdown from 03:00:00 reads 02:59:5x.
            Assert.Contains("SPIN </color><size=18>in 02:59:5", output);
            long prize = long.Parse(Regex.Match(output, "WinText \"([0-9,]+)\"").Groups[1].Value.Replace(",", ""));
            Assert.Contains(prize, new long[] { 280000, 400000, 600000 }); // the first spin can land only on rows 3, 2, 1
            Assert.Contains("InitiatePurchase golden_wheel1: declined", output);
            Assert.Contains("InitiatePurchase respin_wheel: declined", output);
            // The declined purchases add nothing, so the final balance is 120,000 plus the wheel
            // prize alone.
            Assert.Equal(120000 + prize, b[2]);
            // One spin was taken; the rule test below shows that SpinCollected 1 widens the
            // wheel's picks from rows 1–3 to rows 1–10.
            Assert.Equal(1, Profile(data).GetProperty("SpinCollected").GetInt32());
        }

        [Fact]
        public void RewardedAd_DoublesTheLevelUpRewardOnce()
        {
            // Both runs play the same scripted spins up to the level-up popup and differ only in
            // the button pressed there.
            string[] ToLevelUp(string button) => Script("wait 10", ToSlot,
                Enumerable.Repeat(new[] { "click " + Bot + "/SpinButton", "wait 5" }, 12).SelectMany(x => x).ToArray(),
                "show " + Holder + "/LevelUpPopup(Clone)", "click " + Holder + "/LevelUpPopup(Clone)/Panel/" + button, "wait 5");
            var takeData = HostRun.NewDataFolder();
            var take = HostRun.Run(takeData, ToLevelUp("CloseButton"));
            var doubleData = HostRun.NewDataFolder();
            var doubled = HostRun.Run(doubleData, ToLevelUp("DoubleButton"));

            // CreditsText is the plain reward, and DoubleText must show twice that with thousands
            // commas: 15,000 gives "30,000".
            long reward = long.Parse(Regex.Match(doubled, "CreditsText \"([0-9,]+)\"").Groups[1].Value.Replace(",", ""));
            Assert.Contains("DoubleText \"" + (2 * reward).ToString("#,##0", System.Globalization.CultureInfo.InvariantCulture) + "\"", doubled);
            // The doubled run shows exactly one rewarded ad, which finishes; the run that only
            // takes the reward shows none.
            Assert.Equal(1, Count(doubled, "[Unity Ads stand-in] Show rewarded2"));
            Assert.Equal(1, Count(doubled, "rewarded2 finished"));
            Assert.Equal(0, Count(take, "Show rewarded2"));
            // The saved balances differ by exactly one reward, so the double pays one extra reward
            // and no more; this holds only because both runs otherwise earn the same.
            Assert.Equal(reward, Profile(doubleData).GetProperty("SoftCurrency").GetInt64() - Profile(takeData).GetProperty("SoftCurrency").GetInt64());
        }

        [Fact]
        public void Interstitial_ShowsAtItsCaller_NotBelowLevelTen_NorInsideItsSafeZone()
        {
            string exit = "click " + Options + "/ExitButton", no = "click " + Holder + "/ExitGamePopup(Clone)/Panel/NoButton";
            var output = HostRun.Run(HostRun.NewDataFolder(), Script("wait 10", "click " + Menu + "/ListaTop(Clone)/MenuButton", "wait 1",
                exit, "wait 1", no, "wait 1", "# level 10",
                "click " + Options + "/InsertCodeButton", "wait 1", "type " + Key + "/Inputfield \"setlevel 10\"", "click " + Key + "/SendButton",
                "click " + Key + "/CloseButton", "wait 1",
                exit, "wait 1", no, "wait 5", "# inside the exit zone (15 s)", exit, "wait 1", no, "wait 15", "# after it", exit, "wait 1"));

            // Splitting on the echoed exit click gives the text before the first click plus one
            // piece per click, so four exits give five parts.
            var parts = output.Split("> click " + Options + "/ExitButton");
            Assert.Equal(5, parts.Length);
            // Per exit: none below level ten, one at level ten, none a few seconds later inside
            // the 15 s zone, and one again after fifteen more seconds.
            Assert.Equal(new[] { 0, 1, 0, 1 }, parts.Skip(1).Select(p => Count(p, "[Unity Ads stand-in] Show video2")).ToArray());
        }

        [Fact]
        public void DebugAdsCode_OpensTheAdsDebugPanel()
        {
            // Enters the debugads code, shows the screen, expands the debug panel with its ▼
            // button, shows it again, then presses an ad entry that is addressed by "gui:" and its
            // label.
            var output = HostRun.Run(HostRun.NewDataFolder(), Script("wait 10", Code("debugads"), "show", "click gui:▼", "show",
                "click \"gui:0 Unity I deo2\"", "wait 30"));

            // shown[0] is the text before the first show, shown[1] the collapsed panel, and
            // shown[2] the expanded panel plus everything after it, including the ad that the
            // press showed.
            var shown = output.Split("> show");
            Assert.Contains("ADS: DebugGui: False -> True", shown[0]);
            Assert.Contains("\ngui \"▼\" (button)", shown[1]);
            Assert.DoesNotContain("NextReload", shown[1]);
            Assert.Contains("\ngui \"▲\" (button)\ngui \"NextReload: ", shown[2]);
            Assert.Contains("\ngui \"SafeZone: ", shown[2]);
            Assert.Contains("\ngui \"0 Unity R ded2\" (button)", shown[2]);
            Assert.Contains("[Unity Ads stand-in] Show video2", shown[2]);
            Assert.Contains("ADS: TRY PreloadByIndex [Unity - Rewarded] rewarded2", output);
        }

        [Fact]
        public void RateUs_OpensAfterAWinOnceItsTimeHasCome_AndRateLaterNeverAct()
        {
            var data = HostRun.NewDataFolder();
            // The script starts repeated spins by holding the spin button for 1.5 s; the ten
            // million coins from setcoins keep those spins going through the waits.
            string autospin = "hold " + Bot + "/SpinButton 1.5", rateUs = Holder + "/RateUsPopup(Clone)";
            var first = HostRun.Run(data, Script("wait 10", Code("setcoins 10000000"), "click " + Options + "/CloseButton", "wait 1", ToSlot,
                "wait 170", autospin, "wait 40", "show " + Holder, "wait 90", "show " + rateUs, "click " + rateUs + "/Panel/LaterButton", "wait 1",
                "click " + Bot + "/SpinButton", "wait 300", "click " + Holder + "/BigWinPopup(Clone)/Panel/CollectButton", "wait 3",
                autospin, "wait 90", "show " + rateUs, "click " + rateUs + "/Panel/CloseButton", "wait 1"));
            var afterFirst = Profile(data);
            // Restarts on the same folder, so the saved show count carries over; the guest login
            // and the big item's play button lead back into a slot.
            var second = HostRun.Run(data, "wait 5", "click " + Holder + "/LoadGameLogin(Clone)/GuestButton", "wait 10",
                "click " + Menu + "/SlotGamesScroller(Clone)/ScrollRect/Content/ItemBig(Clone)/PlayButton", "wait 240", autospin, "wait 90",
                "show " + rateUs, "click " + rateUs + "/Panel/RateButton", "wait 1");

            // Nothing before the first 90 s wait may show the popup, because its time has not come
            // yet.
            var early = first.Split("> wait 90")[0];
            Assert.DoesNotContain("RateUsPopup(Clone)", early);
            // The first run shows the popup twice: after a win, dismissed with Later, and after
            // the big-win collect, dismissed with Close; neither dismissal counts as rated.
            Assert.Equal(2, Count(first, "\nRateUsPopup(Clone)"));
            Assert.Equal(2, afterFirst.GetProperty("RateUsDialogShowCount").GetInt32());
            Assert.Equal(0, afterFirst.GetProperty("RateUsDialogRated").GetInt32());
            // In the second run, Rate opens the store page and sets RateUsDialogRated to 1.
            Assert.Contains("\nRateUsPopup(Clone)", second);
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", second);
            Assert.Equal(1, Profile(data).GetProperty("RateUsDialogRated").GetInt32());
        }

        [Fact]
        public void CrossPromo_OpensWhenTheServerEnablesIt_LaterAndInstallAct_AndTheInstalledAppIsRewarded()
        {
            var data = HostRun.NewDataFolder();
            // The server config enables the cross promo with one item; it is written as a JSON
            // string, and Serialize escapes it under server_config in the remote config file.
            var config = "{\"Version\":2,\"ServerAdsConfig\":{\"InterestialPlayerLevelEnabled\":10},\"CrossPromoEnabled\":true,"
                + "\"CrossPromoItems\":[{\"PackageName\":\"com.example.promo\",\"Reward\":3}]}";
            File.WriteAllText(Path.Combine(data, "firebase_remote_config.json"), JsonSerializer.Serialize(new { server_config = config }));
            string promo = Holder + "/CrossPromoPopUp(Clone)";
            // Collects the hourly bonus, empties the balance with setcoins 0, and goes through the
            // first tutorial click and the first-spin click before the promo is shown.
            var first = HostRun.Run(data, Script("wait 10", "click " + Wheel + "/CollectButton", "wait 3", Code("setcoins 0"),
                "click " + Options + "/CloseButton", "wait 1", ToSlot.Take(3).ToArray(), "wait 3", "show " + promo, "click " + promo + "/Panel/LaterButton", "wait 2", "show " + Holder,
                "click " + Bot + "/SpinButton", "wait 3", "click " + promo + "/Panel/InstallButton", "wait 2", "show " + Holder));
            long before = Profile(data).GetProperty("SoftCurrency").GetInt64();
            // Lists the promo's package as installed, so the next run on this folder finds it
            // installed and pays its reward.
            File.WriteAllText(Path.Combine(data, "installed_apps.txt"), "com.example.promo\n");
            var second = HostRun.Run(data, "wait 5", "click " + Holder + "/LoadGameLogin(Clone)/GuestButton", "wait 10", "show " + Holder + "/PurchaseRewardPopup(Clone)");

            Assert.Contains("RewardText \"60,000\"", first);
            // Between Later and the next spin click, no promo popup opens again.
            var afterLater = first.Split("> click " + promo + "/Panel/LaterButton")[1].Split("> click " + Bot)[0];
            Assert.DoesNotContain("CrossPromoPopUp(Clone)", afterLater);
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.promo", first);
            Assert.DoesNotContain("CrossPromoPopUp(Clone)", first.Split("> click " + promo + "/Panel/InstallButton")[1]);
            Assert.Contains("RewardCreditsText \"$60,000\"", second);
            var app = Profile(data).GetProperty("CrossPromoApps")[0];
            Assert.True(app.GetProperty("_InstallAccepted").GetBoolean());
            Assert.True(app.GetProperty("_IsRewarded").GetBoolean());
            // The reward is paid exactly once: before was read after the first run, and the second
            // run adds 60,000 on top of it.
            Assert.Equal(before + 60000, Profile(data).GetProperty("SoftCurrency").GetInt64());
        }

        [Fact]
        public void Tutorial_LeadsThroughSelectGameFirstSpinAndCollect()
        {
            var data = HostRun.NewDataFolder();
            var output = HostRun.Run(data, Script("wait 10", "show " + Tutorial, ToSlot[0], "wait 3", "show " + Tutorial, "show " + Holder,
                ToSlot[2], "wait 8", "click " + Bot + "/SpinButton", "wait 8", "click " + Holder + "/LevelScreen(Clone)/ListaTop(Clone)/BackButton",
                "wait 3", "show " + Tutorial,
                "click " + Tutorial + "/TutorialCollect(Clone)/ClickAbleArea", "wait 3", "show " + Tutorial, "show " + Wheel));

            // After the split, steps[1] to steps[4] follow each show of the tutorial: select game,
            // first spin with the level screen from show Holder, collect, and finally no tutorial
            // object before the next show.
            var steps = output.Split("> show " + Tutorial);
            Assert.Contains("TutorialSelectGame(Clone)", steps[1]);
            Assert.Contains("TutorialFirstSpin(Clone)", steps[2]);
            Assert.Contains("LevelScreen(Clone)", steps[2]);
            Assert.Contains("TutorialCollect(Clone)", steps[3]);
            Assert.DoesNotContain("(Clone)", steps[4].Split("> show")[0]);
            // The wheel shows WaitButton after the collect, and the profile records
            // HourlyCollected 1.
            Assert.Contains("WaitButton", steps[4]);
            Assert.Equal(3, Profile(data).GetProperty("TutorialStep").GetInt32());
            Assert.Equal(1, Profile(data).GetProperty("HourlyCollected").GetInt32());
        }
    }

    // The rules behind the lucky wheel and the ads that are plain functions, in-process: they set the game's models, so
    // they share the in-process collection.
    [Collection("In-process game")]
    public class BonusAdsRuleTests
    {
        [Fact]
        public void Interstitial_IsHeldBackForBuyersAndPlayersBelowLevelTen()
        {
            // Fresh singletons, so the rules read only the level and purchases that this test
            // sets.
            ServerModel.Instance = new ServerModel();
            ServerModel.Instance.InitConfig(null);
            var profile = new UserProfileVo { PlayerLevel = 9 };
            UserModel.Instance = new UserModel { UserProfileVo = profile };
            // Built without its constructor, which hooks the live AdsController to the purchase signal.
            var rules = (AdsExtensionSlots)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(AdsExtensionSlots));

            // Level 9 holds the interstitial back and level 10 lets it through; owning any bought
            // product holds it back again, while rewarded ads stay allowed throughout.
            Assert.False(rules.CanShowAd(EAdType.Intersticial));
            profile.PlayerLevel = 10;
            Assert.True(rules.CanShowAd(EAdType.Intersticial));
            Assert.True(rules.CanShowAd(EAdType.Rewarded));
            profile.ProductsOwnedList.Add(new BoughtGameProductVO("SHOP_ITEM_1", "shop", "shop_item_1", 0.99, 1, DateTime.UtcNow, 1, 1000, 1));
            Assert.False(rules.CanShowAd(EAdType.Intersticial));
            Assert.True(rules.CanShowAd(EAdType.Rewarded));
        }

        /// <summary>
        /// Exposes GetRandomId through a subclass so that the pick can be sampled directly.
        /// </summary>
        class WheelPick : LuckyWheel
        {
            public int Pick() => GetRandomId();
        }

        [Fact]
        public void LuckyWheel_PicksRowsByTheirWeights()
        {
            var profile = new UserProfileVo { SpinCollected = 0 };
            UserModel.Instance = new UserModel { UserProfileVo = profile };
            var wheel = new WheelPick();
            // 4000 draws with SpinCollected 0 give each row's share; rows 1 and 2 must land near
            // 0.35 and row 3 near 0.30, each within ±0.04.
            var first = Enumerable.Range(0, 4000).Select(_ => wheel.Pick()).GroupBy(id => id).ToDictionary(g => g.Key, g => g.Count() / 4000.0);
            profile.SpinCollected = 1;
            var later = Enumerable.Range(0, 4000).Select(_ => wheel.Pick()).Distinct().OrderBy(id => id).ToArray();

            Assert.Equal(new[] { 1, 2, 3 }, first.Keys.OrderBy(id => id).ToArray());
            Assert.InRange(first[1], 0.31, 0.39);
            Assert.InRange(first[2], 0.31, 0.39);
            Assert.InRange(first[3], 0.26, 0.34);
            // With SpinCollected 1, all ten rows turn up within 4000 draws.
            Assert.Equal(Enumerable.Range(1, 10).ToArray(), later);
        }
    }
}
