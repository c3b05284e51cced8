/*
 * Drives the game host with text commands (wait, click, hold, show, inspect) and checks what it
 * prints and what it leaves in the data folder. Most tests start from a fresh data folder, so no
 * state carries over from one test to the next. InSizzling enters the first slot before running a
 * test's own commands. Log reads the spin log that the inspector's SaveLog writes into that
 * folder. After cuts the output down to the part from a command's echo onward, so assertions can
 * tell what came before a press from what came after it.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // The inspector's buttons pressed through the host's `inspect`, and the components that
    // the prefabs animate.
    public class ToolsTests
    {
        const string Screens = "CanvasMain/ScreenHolder";
        const string Menu = Screens + "/MainMenuScreen(Clone)";
        const string Slot = Screens + "/LevelScreen(Clone)/Sizzling(Clone)";
        /// <summary>
        /// Boss and Scaler are command prefixes: a member name alone reads or presses it, and a
        /// name followed by a value sets it, as with "_testTotalSpins 3".
        /// </summary>
        const string Boss = "inspect LevelEngineBoss LevelEngineBoss ";
        const string Scaler = "inspect CanvasMain CanvasScalerCustom ";

        // From the start into HOT SEVEN, the first tile; its first bet is 5,000.
        static string InSizzling(string data, params string[] commands) =>
            HostRun.Run(data, new[] { "wait 10", "click " + Menu + "/SlotGamesScroller(Clone)/ScrollRect/Content/ItemBig(Clone)/PlayButton", "wait 3" }
                .Concat(commands).ToArray());

        /// <summary>
        /// File.ReadAllLines throws if the log file was never written, so every test that reads the
        /// log presses SaveLog first.
        /// </summary>
        static string[] Log(string data) => File.ReadAllLines(Path.Combine(data, "GameplayLog.txt"));

        /// <summary>
        /// Starts at the first echo of the command only; if the command was never echoed, IndexOf
        /// gives -1 and Substring throws, so the test fails at this point.
        /// </summary>
        static string After(string output, string command) => output.Substring(output.IndexOf("> " + command));

        [Fact]
        public void FastCreateLog_PlaysTheTestCreditDown_AndSaveLogWritesALinePerSpin()
        {
            var data = HostRun.NewDataFolder();
            // FastCreateLog only fills the log in memory; SaveLog must follow it for Log to find
            // the file.
            InSizzling(data, Boss + "FastCreateLog", Boss + "SaveLog");

            // spin, credit before, bet, win, credit after
            var spins = Log(data).Select(line => line.Split(' ').Select(long.Parse).ToArray()).ToList();
            Assert.True(spins.Count > 1);
            // The test credit starts at 10000 and each spin bets 150; for example, a spin that
            // wins 0 logs 1 10000 150 0 9850, and the next spin starts from 9850.
            long credit = 10000;
            for (int i = 0; i < spins.Count; i++)
            {
                // The win column is taken from the log itself; only the bookkeeping around it is
                // checked: the numbering, the carried credit and the fixed bet.
                Assert.Equal(new[] { i + 1, credit, 150, spins[i][3], credit - 150 + spins[i][3] }, spins[i]);
                credit = spins[i][4];
            }
            // The run must stop with no more than one bet's worth of credit left.
            Assert.True(credit <= 150);
        }

        [Fact]
        public void ClearLog_EmptiesTheLogAndItsFile()
        {
            var data = HostRun.NewDataFolder();
            InSizzling(data, Boss + "FastCreateLog", Boss + "SaveLog", Boss + "ClearLog");

            // ClearLog comes after SaveLog, so the file exists but holds no lines.
            Assert.Empty(Log(data));
        }

        [Fact]
        public void AutoTestMode_SpinsByItselfAndStopsAfterItsSpinCount()
        {
            var data = HostRun.NewDataFolder();
            // Holding the spin button for 1.5 s starts the auto test, and wait 90 leaves time for
            // all the spins. The final IS_AUTO_TEST_MODE has no value, so it only prints the
            // current setting.
            var output = InSizzling(data, Boss + "IS_AUTO_TEST_MODE true", Boss + "IS_LOG_ENABLED true", Boss + "_testTotalSpins 3",
                "hold " + Slot + "/ListaBot(Clone)/SpinButton 1.5", "wait 90", Boss + "SaveLog", Boss + "IS_AUTO_TEST_MODE");

            Assert.Contains("-----TEST COMPLETE-----", output);
            Assert.Contains("IS_AUTO_TEST_MODE = False", output);
            var spins = Log(data);
            Assert.Equal(4, spins.Length); // _testTotalSpins + 1, and none after the stop
            // Line i begins with i twice, so the first two fields of each line count up from 0.
            for (int i = 0; i < spins.Length; i++) Assert.StartsWith(i + " " + i + " ", spins[i]);
        }

        [Fact]
        public void ZadelFeatureHru_OnSizzlingGivesItsFeaturePrototype_AMegaWin()
        {
            // The wait lets the forced win play out before the screen tree is printed.
            var output = InSizzling(HostRun.NewDataFolder(), Boss + "ZadelFeatureHru", "wait 8", "show " + Screens);

            Assert.Contains("davam megawin", output);
            Assert.Contains("MegaWinPopup(Clone)", output);
        }

        [Fact]
        public void SizzlingGeneratePrototypeAndSpocitajDebugVyhru_ScoreTheReels()
        {
            var output = InSizzling(HostRun.NewDataFolder(), "inspect " + Slot + " SizzlingEngine GeneratePrototype",
                "inspect " + Slot + " SizzlingEngine SpocitajDebugVyhru");

            // Each printed prototype yields one match; for example,
            // "IsWin:TrueBetWinMultiplier:2.5" gives True and 2.5. GeneratePrototype and
            // SpocitajDebugVyhru print one match each.
            var results = Regex.Matches(output, @"IsWin:(\w+)BetWinMultiplier:([\d.]+)");
            Assert.Equal(2, results.Count);
            foreach (Match result in results) Assert.Equal(result.Groups[2].Value != "0", bool.Parse(result.Groups[1].Value));
        }

        [Fact]
        public void GenerateConfigJson_PrintsTheServerConfig()
        {
            var output = HostRun.Run(HostRun.NewDataFolder(), "wait 10", "inspect MainContextBootstrap ServerModel GenerateConfigJson");

            // The JSON is the line right after the echoed inspect command, element 1 once the
            // output is split on newlines.
            var json = After(output, "inspect").Split('\n')[1];
            var config = JsonDocument.Parse(json).RootElement;
            Assert.Equal(1, config.GetProperty("Version").GetInt32());
            Assert.Equal(10, config.GetProperty("ServerAdsConfig").GetProperty("InterestialPlayerLevelEnabled").GetInt32());
            Assert.Equal(10, config.GetProperty("CrossPromoMinSessionsAfterReward").GetInt32());
        }

        [Fact]
        public void CanvasScalerRefresh_DrawsTheBlackBarsForTheBottomShift()
        {
            // The bottom shift and the black border are both set before Refresh, so the bars
            // should appear only once Refresh is pressed.
            var output = HostRun.Run(HostRun.NewDataFolder(), "wait 1", Scaler + "_ShiftYBottom 100", "wait 0.1", Scaler + "_BlackBorder true",
                "wait 0.1", "show CanvasMain", Scaler + "Refresh", "show CanvasMain", "inspect CanvasMain RectTransform localPosition");

            var pressed = After(output, Scaler + "Refresh");
            // Removing everything from Refresh onward leaves the earlier output, which must not
            // show the bottom bar.
            Assert.DoesNotContain("~Bottom", output.Replace(pressed, ""));
            Assert.Contains("  ~Bottom", pressed);
            Assert.Contains("localPosition = (0.0, 50.0, 90.0)", pressed); // half the shift the 1080 px screen's bar does not cover
        }

        [Fact]
        public void SinMoveResetTime_StartsTheSwingAgain()
        {
            const string position = "inspect EventSystem Transform localPosition";
            // _Distance is set to 100 before the 0.5 s wait, so the first read is 100 sin(0.5),
            // about 47.9.
            var output = HostRun.Run(HostRun.NewDataFolder(), "wait 1", "inspect EventSystem SinMove _Distance 100", "wait 0.5", position,
                "inspect EventSystem SinMove ResetTime", position);

            Assert.Contains("localPosition = (47.9, 0.0, 0.0)", output); // 100 sin(0.5)
            Assert.Contains("localPosition = (3.3, 0.0, 0.0)", After(output, "inspect EventSystem SinMove ResetTime")); // one frame later
        }

        [Fact]
        public void RaycastHelper_SetsTheRaycastTargetOfEveryChildGraphic()
        {
            const string wheel = Menu + "/LuckyWheelButton";
            var output = HostRun.Run(HostRun.NewDataFolder(), "wait 10", "inspect " + wheel + " RaycastHelper _RaycastTargetValue false",
                "inspect " + wheel + " RaycastHelper OffRayCast",
                "inspect " + wheel + "/CollectButton Image raycastTarget", "inspect " + wheel + "/CollectButton/Text Text raycastTarget");

            // Both reads, the button's Image and its child Text, must come back false.
            Assert.Equal(2, Regex.Matches(output, "raycastTarget = False").Count);
        }

        [Fact]
        public void AlignFormaterVerticalRun_StacksTheActiveChildrenTopDown()
        {
            const string tiles = Menu + "/LuckyWheelButton/TilesContainer";
            // AutoSelect runs before RefreshPosition, which then places the children it selected.
            var output = HostRun.Run(HostRun.NewDataFolder(), "wait 10", "inspect " + tiles + " AlignFormaterVertical AutoSelect",
                "inspect " + tiles + " AlignFormaterVertical RefreshPosition",
                "inspect " + tiles + "/Progress1 RectTransform anchoredPosition", "inspect " + tiles + "/Progress2 RectTransform anchorMin",
                "inspect " + tiles + "/Progress2 RectTransform anchoredPosition");

            // Three active 100-high tiles centred in the 100-high container, anchored top left.
            Assert.Contains("anchoredPosition = (50.0, 50.0)", output);
            Assert.Contains("anchorMin = (0.0, 1.0)", output);
            Assert.Contains("anchoredPosition = (50.0, -50.0)", output);
        }

        [Fact]
        public void RectViewCreateButtons_RebuildTheTutorialMask()
        {
            const string view = "CanvasMain/Tutorial/TutorialSelectGame(Clone)";
            var output = HostRun.Run(HostRun.NewDataFolder(), "wait 10", "inspect " + view + " RectView CreateBackground",
                "inspect " + view + " RectView CreateClickAbleArea", "show " + view,
                "inspect " + view + "/Top RectTransform localScale", "inspect " + view + "/ClickAbleArea RectTransform localPosition");

            Assert.Contains("  ClickAbleArea []", output); // the new area carries the shared black sprite
            Assert.Contains("localScale = (960.0, 195.0, 1.0)", output); // the top panel spans the canvas above the first Play button
            Assert.Contains("localPosition = (1.0, 25.0, -99.0)", output);
        }

        [Fact]
        public void AnimationBasicButtons_PlayTheClipAndSetItUp()
        {
            const string piggy = Menu + "/ListaTop(Clone)/PigyButton/PigyNormalContainer";
            const string basic = "inspect " + piggy + " AnimationBasic ";
            var output = HostRun.Run(HostRun.NewDataFolder(), "wait 10", basic + "PlayOnIndex", "inspect " + piggy + " Animation clip",
                "wait 1.5", basic + "m_Animation", basic + "m_OnceFromStart", basic + "ResetOnceSetttings", basic + "m_OnceFromStart",
                basic + "DebugAnimation", "inspect " + piggy + " Animation playAutomatically");

            Assert.Contains("clip = PiggyAddCoin", output);
            Assert.Contains("m_Animation = null", output); // the clip's end event tore the component down
            Assert.Contains("m_OnceFromStart = True", output);
            Assert.Contains("m_OnceFromStart = False", After(output, basic + "ResetOnceSetttings"));
            Assert.Contains("playAutomatically = True", output);
        }

        [Fact]
        public void SpriteSheets_AdvanceTheirFramesOnTheBigWinSymbols()
        {
            // There are 30 pairs of a wait of about 1/30 s and a show, so roughly one snapshot per
            // frame over one second.
            var frames = Enumerable.Repeat(new[] { "wait 0.0333", "show " + Slot }, 30).SelectMany(c => c);
            // The multiplier is set to 10 before ZadelNasobok forces the win, and the 1.5 s wait
            // passes before sampling starts.
            var output = InSizzling(HostRun.NewDataFolder(), new[] { Boss + "_testNasobok 10", Boss + "ZadelNasobok", "wait 1.5" }.Concat(frames).ToArray());

            // From the frame the big flare shows: the corner flare loops its three frames, the big flare plays its
            // frames once and switches itself off.
            var shows = output.Split("> show").Skip(1).ToList();
            // If no snapshot shows the big flare, FindIndex gives -1 and Skip(-1) skips nothing,
            // so the checks then run over every snapshot.
            var flaring = shows.Skip(shows.FindIndex(show => show.Contains("BigFlare [bigFlare"))).ToList();
            foreach (var frame in new[] { "CornerFlare [cornerFlare1]", "CornerFlare [cornerFlare2]", "CornerFlare [cornerFlare3]", "BigFlare [bigFlare3]" })
                Assert.Contains(flaring, show => show.Contains(frame));
            // At least one snapshot must show the corner flare after the big flare has switched
            // itself off.
            Assert.Contains(flaring, show => show.Contains("CornerFlare") && !show.Contains("BigFlare"));
        }

        [Fact]
        public void MoveFromCircle_FliesTheCollectedCoinsAndReturnsThemToThePool()
        {
            const string coin = "inspect CanvasMain/EffectHelper/CoinPoolable(Clone) RectTransform position";
            // The coin is read twice, 0.1 s apart, while it is still flying; the 5 s wait then
            // gives it time to land and go back to the pool.
            var output = HostRun.Run(HostRun.NewDataFolder(), "wait 10", "click " + Menu + "/LuckyWheelButton/CollectButton", "wait 1.2",
                coin, "wait 0.1", coin, "wait 5", "show CanvasMain/EffectHelper");

            // Only the two coin reads print a position, so two matches are expected, and they must
            // differ because the coin moved between them.
            var positions = Regex.Matches(output, @"position = (\(.*\))").Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(2, positions.Count);
            Assert.NotEqual(positions[0], positions[1]);
            Assert.DoesNotContain("CoinPoolable(Clone)", After(output, "show CanvasMain/EffectHelper"));
        }
    }
}
