/*
 * Checks the game's first and later starts through the console host. Each test reads the printed
 * tree and the JSON files the host keeps in its data folder: the auth file for the user id,
 * PlayerPrefs for the local profile, and the database file for the server copy. A second Run on
 * the same data folder sees the state saved by the first, which is how a later start is made. The
 * net and focus commands switch the connection and the app's focus partway through a run.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Game.Tests
{
    // The first and later starts, an offline start, autosave and the slot list, driven through the console host.
    public class StartTests
    {
        const string Menu = "CanvasMain/ScreenHolder/MainMenuScreen(Clone)";
        const string Balance = Menu + "/ListaTop(Clone)/CoinInfoBar";
        const string Guest = "CanvasMain/ScreenHolder/LoadGameLogin(Clone)/GuestButton";
        /// <summary>
        /// Formatted the way the host prints text, quoted and with thousands separators: "100,000".
        /// </summary>
        static readonly string StartCredits = string.Format("\"{0:#,##0}\"", 100000);

        /// <summary>
        /// The signed-in user's id, which also keys the database's users object.
        /// </summary>
        static string UserId(string data) =>
            JsonDocument.Parse(File.ReadAllText(Path.Combine(data, "firebase_auth.json"))).RootElement.GetProperty("UserId").GetString();

        static JsonElement LocalProfile(string data)
        {
            // PlayerPrefs stores the profile as a JSON string, so it is parsed a second time.
            var prefs = JsonDocument.Parse(File.ReadAllText(Path.Combine(data, "PlayerPrefs.json"))).RootElement;
            return JsonDocument.Parse(prefs.GetProperty("UserProfileVo").GetString()).RootElement;
        }

        static JsonElement Users(string data) =>
            JsonDocument.Parse(File.ReadAllText(Path.Combine(data, "firebase_database.json"))).RootElement.GetProperty("users");

        [Fact]
        public void FirstStart_ShowsTheTenSlotsAndSavesANewProfile()
        {
            var data = HostRun.NewDataFolder();
            // The show at 0.5 seconds catches the intro screen before the menu is read at 10
            // seconds.
            var output = HostRun.Run(data, "wait 0.5", "show CanvasMain/ScreenHolder", "wait 10", "show " + Menu, "show CanvasMain/Tutorial");

            Assert.Contains("LoadGameIntro(Clone)", output);
            // Each piece after the split starts one tile's printout and runs to the next tile; the
            // last piece runs to the end of the output.
            var tiles = output.Split("ItemBig(Clone)").Skip(1).ToList();
            Assert.Equal(10, tiles.Count);
            string[] open = { "HOT SEVEN", "MYSTIC BOOK", "SUPER CHIP" };
            foreach (var tile in tiles)
            {
                // Only the three open slots lack the level requirement and show a notification;
                // every other tile is the reverse.
                bool isOpen = open.Any(title => tile.Contains("Tittle \"" + title + "\""));
                Assert.Equal(!isOpen, tile.Contains("NeedLevelText"));
                Assert.Equal(isOpen, tile.Contains("Notification"));
            }
            Assert.Contains("VirtualCurrencyText " + StartCredits, output);
            Assert.Contains("TutorialSelectGame(Clone)", output);

            // The new profile, with the 100,000 start, is saved both locally and in the database
            // under the same id.
            var uid = UserId(data);
            Assert.Equal(uid, LocalProfile(data).GetProperty("UserId").GetString());
            Assert.Equal(100000, LocalProfile(data).GetProperty("SoftCurrency").GetInt64());
            Assert.Equal(100000, Users(data).GetProperty(uid).GetProperty("SoftCurrency").GetInt64());
        }

        [Fact]
        public void SecondStart_GuestContinuesTheSameProfile()
        {
            var data = HostRun.NewDataFolder();
            // Collecting the lucky wheel raises the balance above 100,000, so a later match can't
            // come from a fresh profile's start.
            HostRun.Run(data, "wait 10", "click " + Menu + "/LuckyWheelButton/CollectButton", "wait 3");
            var uid = UserId(data);
            long credits = Users(data).GetProperty(uid).GetProperty("SoftCurrency").GetInt64();
            Assert.True(credits > 100000);

            // Reusing the data folder makes this the second start, which shows the login screen;
            // Guest continues from there.
            var output = HostRun.Run(data, "wait 5", "show CanvasMain/ScreenHolder", "click " + Guest, "wait 5", "show " + Balance);

            Assert.Contains("GuestButton (button)", output);
            Assert.Contains(string.Format("VirtualCurrencyText \"{0:#,##0}\"", credits), output);
            Assert.Equal(uid, UserId(data));
            // The database still holds one user, and its session counter is now 2.
            Assert.Equal(uid, Users(data).EnumerateObject().Single().Name);
            Assert.Equal(2, Users(data).GetProperty(uid).GetProperty("SessionCounter").GetInt32());
        }

        [Fact]
        public void OfflineStart_LocksTheLoginButtonsUntilTheConnectionReturns()
        {
            var data = HostRun.NewDataFolder();
            var output = HostRun.Run(data, "net off", "wait 5", "show CanvasMain/ScreenHolder", "net on", "wait 6", "show " + Balance);

            // parts[0] is from before the connection returns, with the login buttons locked and no
            // menu; parts[1] is from after, where the menu shows the start balance.
            var parts = output.Split("> net on");
            Assert.Contains("GuestButton (button, locked)", parts[0]);
            Assert.Contains("FbLoginButton (button, locked)", parts[0]);
            Assert.DoesNotContain("MainMenuScreen", parts[0]);
            Assert.Contains("VirtualCurrencyText " + StartCredits, parts[1]);
        }

        [Theory]
        [InlineData(600, true)]
        [InlineData(300, false)]
        public void FocusLost_IsSavedAndALongAbsenceStartsAVirtualSession(int away, bool virtualSession)
        {
            var data = HostRun.NewDataFolder();
            // 600 seconds away starts a virtual session and 300 seconds doesn't, so the threshold
            // lies somewhere between them.
            var output = HostRun.Run(data, "wait 10", "focus off", "wait " + away, "focus on", "wait 1");

            Assert.Equal(virtualSession, output.Contains("session_start_virtual"));
            var uid = UserId(data);
            // Whatever the length of the absence, losing focus saves the focus-lost timer in both
            // the local and the database profile.
            foreach (var profile in new[] { LocalProfile(data), Users(data).GetProperty(uid) })
            {
                var timers = profile.GetProperty("TimeManagerState").GetProperty("Timers").EnumerateArray();
                Assert.Contains(timers, t => t.GetProperty("Id").GetString() == "ApplicationFocusLostTimerId");
            }
        }
    }
}
