/*
 * Tests options, login and logout, service keys and coupons, a lost connection and app updates by
 * running the console host as a separate process and reading both its printed output and the JSON
 * files it leaves in the data folder. Each test starts from HostRun.NewDataFolder, and a second
 * HostRun.Run on the same folder acts as a restart that keeps what the first run saved. Coupon
 * tests run a local CouponServer on a free port and point the host at it through UNITY_WWW_HOSTS.
 * Shows splits the output so assertions can index each "show" result in the order it was issued.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
    // Options, login and logout, the service key and coupons, a lost connection and updates, driven through the console
    // host; the coupon server stand-in runs in this process and the host reaches it through UNITY_WWW_HOSTS.
    public class OptionsTests
    {
        const string Holder = "CanvasMain/ScreenHolder";
        const string Menu = Holder + "/MainMenuScreen(Clone)";
        const string Top = Menu + "/ListaTop(Clone)";
        const string Options = Holder + "/OptionsPopup(Clone)/Panel";
        const string Key = Holder + "/ServiceKeyPopup(Clone)/Panel";
        const string Guest = Holder + "/LoadGameLogin(Clone)/GuestButton";
        /// <summary>
        /// Opens the service key popup from the main menu; it starts with "wait 10" for startup, so
        /// a script that is already running uses Skip(1) to reopen it without that wait.
        /// </summary>
        static readonly string[] OpenKeyPopup = { "wait 10", "click " + Top + "/MenuButton", "wait 1", "click " + Options + "/InsertCodeButton", "wait 1" };

        /// <summary>
        /// Reads the signed-in user's id from the host's saved auth file; after a logout or a new
        /// login it returns the new id.
        /// </summary>
        static string UserId(string data) =>
            JsonDocument.Parse(File.ReadAllText(Path.Combine(data, "firebase_auth.json"))).RootElement.GetProperty("UserId").GetString();

        static JsonNode Database(string data) => JsonNode.Parse(File.ReadAllText(Path.Combine(data, "firebase_database.json")));

        /// <summary>
        /// The profile is keyed by user id under "users", so it must be read with the id of the
        /// profile being checked.
        /// </summary>
        static JsonNode Profile(string data, string uid) => Database(data)["users"][uid];

        static JsonElement GameState(string data)
        {
            // PlayerPrefs.json holds NewGameState as a JSON string, so the value is parsed a
            // second time to reach its flags.
            var prefs = JsonDocument.Parse(File.ReadAllText(Path.Combine(data, "PlayerPrefs.json"))).RootElement;
            return JsonDocument.Parse(prefs.GetProperty("NewGameState").GetString()).RootElement;
        }

        // Starts the coupon server stand-in on a free port and runs the host with the coupon host mapped to it.
        static string RunWithCoupons(string data, params string[] commands)
        {
            // Binding to port 0 makes the OS choose a free port; the listener is stopped at once
            // so the coupon server can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = CouponServer.Start(port, Path.Combine(AppContext.BaseDirectory, "coupon-keys.json"));
            try
            {
                // The finally block closes the coupon server even when the host run throws.
                return HostRun.Run(data, new Dictionary<string, string> { ["UNITY_WWW_HOSTS"] = "coupons.example=127.0.0.1:" + port }, commands);
            }
            finally { server.Close(); }
        }

        /// <summary>
        /// Each key becomes three commands: type it, send it, then show the message text, so every
        /// key adds exactly one entry to Shows.
        /// </summary>
        static string[] SendKeys(params string[] keys) =>
            keys.SelectMany(k => new[] { "type " + Key + "/Inputfield \"" + k + "\"", "click " + Key + "/SendButton", "show " + Key + "/MessageText" }).ToArray();

        // What each "show" printed, in order (up to the next command).
        static string[] Shows(string output) => output.Split("\n> ").Where(block => block.StartsWith("show")).ToArray();

        [Fact]
        public void Options_TogglesCopyIdTermsAndVersion_SoundStaysOffAfterRestart()
        {
            var data = HostRun.NewDataFolder();
            // A single click on SoundButton is expected to clear both the sound and the music
            // flag, and NotifButton clears the notification flag.
            var output = HostRun.Run(data, "wait 10", "click " + Top + "/MenuButton", "wait 1", "show " + Options + "/VersionText",
                "click " + Options + "/SoundButton", "click " + Options + "/NotifButton", "click " + Options + "/CopyGuidButton",
                "click " + Options + "/TermsButton", "wait 2");

            Assert.Contains("VersionText \"version 1.1\"", output);
            Assert.Contains("clipboard: " + UserId(data), output);
            Assert.Contains("OpenURL: http://slots-publisher.example/casino/privacyPolicy.txt", output);
            foreach (var flag in new[] { "IsSoundEnabled", "IsMusicEnabled", "IsNotificationsEnabled" })
                Assert.False(GameState(data).GetProperty(flag).GetBoolean());

            // Restarting on the same data folder and entering as guest checks that the cleared
            // sound and music flags were saved rather than reset.
            HostRun.Run(data, "wait 5", "click " + Guest, "wait 5");
            Assert.False(GameState(data).GetProperty("IsSoundEnabled").GetBoolean());
            Assert.False(GameState(data).GetProperty("IsMusicEnabled").GetBoolean());
        }

        [Fact]
        public void FacebookLoginKeepsTheProgress_LogOutStartsAFreshAnonymousProfile()
        {
            var data = HostRun.NewDataFolder();
            // The key sets the balance to 5,000 before logging in, so the login profile showing
            // 5,000 proves the progress was carried over.
            var output = HostRun.Run(data, OpenKeyPopup.Concat(SendKeys("setcoins 5000")).Concat(new[] {
                "click " + Key + "/CloseButton", "wait 2", "click " + Options + "/FacebookButton", "wait 3", "show " + Options + "/FacebookButton" }).ToArray());
            var facebookUid = UserId(data);
            Assert.Contains("Text \"Log Out\"", output);
            Assert.False(Profile(data, facebookUid)["IsAnonymous"].GetValue<bool>());
            Assert.Equal(5000, Profile(data, facebookUid)["SoftCurrency"].GetValue<long>());

            // A second run logs out; the new anonymous profile starts at 100,000 coins under a
            // different user id.
            output = HostRun.Run(data, "wait 10", "click " + Top + "/MenuButton", "wait 1", "click " + Options + "/FacebookButton", "wait 1",
                "click " + Holder + "/LogOutPopup(Clone)/Panel/YesButton", "wait 5", "click " + Options + "/CloseButton", "wait 1", "show " + Top + "/CoinInfoBar");
            Assert.Contains(string.Format("VirtualCurrencyText \"{0:#,##0}\"", 100000), output);
            var freshUid = UserId(data);
            Assert.NotEqual(facebookUid, freshUid);
            Assert.True(Profile(data, freshUid)["IsAnonymous"].GetValue<bool>());
            Assert.Equal(100000, Profile(data, freshUid)["SoftCurrency"].GetValue<long>());
        }

        [Fact]
        public void ServiceKey_CheatsActAtOnce_ServerAnswersEachFailureReasonAndCoinKeys()
        {
            var data = HostRun.NewDataFolder();
            var closeBoth = new[] { "click " + Key + "/CloseButton", "click " + Options + "/CloseButton", "wait 4", "show " + Top };
            // Shows indexes: the two cheat keys give 0 and 1, the first closeBoth gives 2, the
            // five coupon keys give 3 to 7, "show Holder" gives 8, and the final top bar gives 9.
            // The last closeBoth skips its first click because a successful coin key has already
            // closed the key popup.
            var output = RunWithCoupons(data, OpenKeyPopup.Concat(SendKeys("setcoins 5000", "setlevel 12")).Concat(closeBoth)
                .Concat(OpenKeyPopup.Skip(1)).Concat(SendKeys("", "NOPE", "PAUSED", "SUMMER2017", "COINS5000")).Concat(new[] { "wait 1", "show " + Holder })
                .Concat(closeBoth.Skip(1)).ToArray());

            var shows = Shows(output);
            Assert.Contains("Set Coins 5000", shows[0]);
            Assert.Contains("Set Level 12", shows[1]);
            // setcoins and setlevel act without the server, so the top bar shows 5,000 coins and
            // level 12 as soon as the popups close.
            Assert.Contains("VirtualCurrencyText \"5,000\"", shows[2]);
            Assert.Contains("LevelText \"12\"", shows[2]);
            Assert.Equal(12, Profile(data, UserId(data))["PlayerLevel"].GetValue<int>());
            Assert.Contains("fail: INPUT EMPTY", shows[3]);
            Assert.Contains("fail: KEY INVALID", shows[4]);
            Assert.Contains("fail: KEY INACTIVE", shows[5]);
            Assert.Contains("fail: KEY EXPIRED", shows[6]);
            Assert.DoesNotContain("ServiceKeyPopup", shows[8]);
            // COINS5000 adds to the 5,000 set earlier, which gives 10,000.
            Assert.Contains("VirtualCurrencyText \"10,000\"", shows[9]);
        }

        [Fact]
        public void CouponReply_SeveralResults_AppliedAndOnlyTheKeyPopupCloses()
        {
            var data = HostRun.NewDataFolder();
            // After WELCOME only the key popup closes, so InsertCodeButton on the still-open
            // options popup can send LEVEL20 straight away.
            var output = RunWithCoupons(data, OpenKeyPopup.Concat(SendKeys("WELCOME")).Concat(new[] { "wait 4", "show " + Holder,
                "click " + Options + "/InsertCodeButton", "wait 1" }).Concat(SendKeys("LEVEL20")).Concat(new[] { "wait 2" }).ToArray());

            Assert.Contains("OptionsPopup(Clone)", Shows(output)[1]);
            var profile = Profile(data, UserId(data));
            // The 120,000 is 20,000 above the 100,000 a fresh profile starts with, and LEVEL20
            // sets level 20.
            Assert.Equal(120000, profile["SoftCurrency"].GetValue<long>());
            Assert.Equal(20, profile["PlayerLevel"].GetValue<int>());
            Assert.Contains(profile["ProductsOwnedList"].AsArray(), p => p.ToJsonString().Contains("AdsFreeServiceKey"));
        }

        [Fact]
        public void Credits_OpensAndCloses_ExitAsksNoClosesYesQuits()
        {
            var exit = Holder + "/ExitGamePopup(Clone)";
            // The last bare "show" comes after Yes on the exit popup, and it never prints because
            // the process has already ended, which is why exactly four show blocks are expected.
            var output = HostRun.Run(HostRun.NewDataFolder(), "wait 10", "click " + Menu + "/CreditsButton", "wait 1", "show " + Holder + "/CreditsPopup(Clone)",
                "click " + Holder + "/CreditsPopup(Clone)/Panel/CloseButton", "wait 1", "show " + Holder,
                "click " + Top + "/MenuButton", "wait 1", "click " + Options + "/ExitButton", "wait 1", "show " + exit,
                "click " + exit + "/Panel/NoButton", "wait 1", "show " + Holder,
                "click " + Options + "/ExitButton", "wait 1", "click " + exit + "/Panel/YesButton", "wait 1", "show");

            var steps = Shows(output);
            Assert.Contains("\nCreditsPopup(Clone)", steps[0]);
            Assert.DoesNotContain("CreditsPopup", steps[1]);
            Assert.Contains("YesButton (button)", steps[2]);
            Assert.DoesNotContain("ExitGamePopup", steps[3]);
            Assert.Contains("OptionsPopup(Clone)", steps[3]);
            Assert.Equal(4, steps.Length);
            Assert.Contains("process_end", output.Substring(output.LastIndexOf("> click")));
        }

        [Fact]
        public void ConnectionLost_AllwaysOnlinePopupStaysUntilTheConnectionIsBack()
        {
            var popup = Holder + "/AllwaysOnlinePopup(Clone)";
            // TryAgain while still offline has to leave the popup up; after "net on" it should
            // close by itself, and the menu button should then open options again.
            var output = HostRun.Run(HostRun.NewDataFolder(), "wait 10", "net off", "wait 6", "show " + popup,
                "click " + popup + "/Panel/TryAgainButton", "wait 6", "show " + popup, "net on", "wait 6", "show " + Holder, "click " + Top + "/MenuButton", "wait 1", "show " + Holder);

            var steps = Shows(output);
            Assert.Contains("TryAgainButton (button)", steps[0]);
            Assert.Contains("AllwaysOnlinePopup(Clone)", steps[1]);
            Assert.DoesNotContain("AllwaysOnlinePopup", steps[2]);
            Assert.Contains("MainMenuScreen(Clone)", steps[2]);
            Assert.Contains("OptionsPopup(Clone)", steps[3]);
        }

        [Fact]
        public void RequiredUpdate_ShowsTheUpdatePopup_NotAgainWhileItsTimerRuns()
        {
            var data = HostRun.NewDataFolder();
            // The remote config requires app version 2, which is above this build's version, so
            // startup shows the update popup.
            File.WriteAllText(Path.Combine(data, "firebase_remote_config.json"),
                new JsonObject { ["server_config"] = "{\"Version\":1,\"AppVersionRequired\":2,\"ServerAdsConfig\":{}}" }.ToJsonString());
            var update = Holder + "/UpdateVersionPopup(Clone)";
            var output = HostRun.Run(data, "wait 10", "click " + update + "/Panel/UpdateButton", "wait 1", "show " + Holder);
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=slots.casino.slot.machine", output);
            Assert.DoesNotContain("UpdateVersionPopup", Shows(output)[0]);

            // On the restart the popup must not come back, and the profile records _RewardedUpdate
            // for a later reward.
            output = HostRun.Run(data, "wait 5", "click " + Guest, "wait 5", "show " + Holder);
            Assert.DoesNotContain("UpdateVersionPopup", Shows(output)[0]);
            Assert.True(Profile(data, UserId(data))["CheckUpdateState"]["_RewardedUpdate"].GetValue<bool>());
        }

        [Fact]
        public void AfterUpdating_TheRewardIsPaidOnce()
        {
            var data = HostRun.NewDataFolder();
            HostRun.Run(data, "wait 10");
            // The state a prompt at version 0 left; this build is version 1, so the player has updated since.
            var db = Database(data);
            // The profile is edited directly in the saved database between runs, so the next start
            // sees a prompt recorded at an older version.
            db["users"][UserId(data)]["CheckUpdateState"] = new JsonObject { ["_RewardedUpdate"] = true, ["_OldVersion"] = 0 };
            File.WriteAllText(Path.Combine(data, "firebase_database.json"), db.ToJsonString());

            var reward = Holder + "/PurchaseRewardPopup(Clone)";
            var output = HostRun.Run(data, "wait 5", "click " + Guest, "wait 5", "show " + reward, "click " + reward + "/Panel/ClaimButton", "wait 2");
            Assert.Contains("Here is your reward!", output);
            // A claim adds 1,000 to the fresh 100,000; the third run must show no reward popup and
            // leave the balance at 101,000.
            Assert.Equal(101000, Profile(data, UserId(data))["SoftCurrency"].GetValue<long>());

            output = HostRun.Run(data, "wait 5", "click " + Guest, "wait 5", "show " + Holder);
            Assert.DoesNotContain("PurchaseRewardPopup", Shows(output)[0]);
            Assert.Equal(101000, Profile(data, UserId(data))["SoftCurrency"].GetValue<long>());
        }
    }
}
