/*
 * Checks the HOT SEVEN rules that decide money. SlotRuleTests drives the game through the host
 * using SlotPlayTests' Open and Bot, calls the engine's bet handlers through the inspector, and
 * forces gamble wins through LevelEngineBoss. SlotRuleInProcessTests builds engines and win data
 * in the test process and checks their fields, reaching non-public members with the reflection
 * helpers.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Main.src.game.common;
using Assets.Main.src.game.components.simulator;
using Assets.Main.src.game.engines.sizzling;
using UnityEngine;
using Xunit;
using static Game.Tests.SlotPlayTests;

namespace Game.Tests
{
    // The rules playing HOT SEVEN rests on, through the host: bet wrapping and the gamble's end.
    public class SlotRuleTests : SlotHelpers
    {
        [Fact]
        public void BetList_MinusAtTheLowestWrapsToTheHighestAndPlusAtTheHighestWrapsToTheLowest()
        {
            // Calls the engine's handlers directly through the inspector, bypassing the UI
            // buttons, whose plus is locked at the top bet.
            var engine = "inspect " + Screens + "LevelScreen(Clone)/Sizzling(Clone) SizzlingEngine ";
            var output = Run(Open.Take(1).ToArray(), Code("MainMenuScreen(Clone)", "setlevel 3"), Open.Skip(1).ToArray(), new[]
            {
                "show " + Bot + "BetPanel", engine + "SazkaMinusButtonClick", "show " + Bot + "BetPanel",
                engine + "SazkaPlusButtonClick", "show " + Bot + "BetPanel",
            });

            var bets = Regex.Matches(output, "BetText \"([0-9,]+)\"").Select(m => m.Groups[1].Value).ToArray();
            // At level 3 the list runs from 5,000 to 10,000: minus at 5,000 wraps to 10,000, and
            // plus there wraps back to 5,000.
            Assert.Equal(new[] { "5,000", "10,000", "5,000" }, bets);
        }

        [Fact]
        public void Gamble_AWrongGuessLosesTheWin()
        {
            var red = "click " + Screens + "DoubleWinCardsPopup(Clone)/Panel/RedButton";
            // Without RISK_ALWAYS_WIN the guesses aren't forced. Red is pressed up to five times,
            // with the collect button shown after each press, and the check needs only one of
            // those shows to read EXIT.
            var output = Run(Open, Force(3), new[] { "wait 8", "click " + Bot + "RiskButton", "wait 2" },
                Enumerable.Repeat(new[] { red, "wait 2", "show " + Screens + "DoubleWinCardsPopup(Clone)/Panel/CollectButton" }, 5).SelectMany(c => c).ToArray(),
                new[] { "wait 5", "show " + Balance, "show " + Bot + "WiningPanel" });

            Assert.Contains("Text \"EXIT\"", output);
            // 95,000 is the start less the 5,000 bet, so none of the 15,000 reached the balance.
            Assert.Contains("VirtualCurrencyText \"95,000\"", output);
            Assert.Contains("WinText \"\"", output);
        }

        [Fact]
        public void Gamble_FiveRightGuessesPayTheTopPrize()
        {
            var red = "click " + Screens + "DoubleWinCardsPopup(Clone)/Panel/RedButton";
            // RISK_ALWAYS_WIN is set before the first guess, so all five red presses win.
            var output = Run(Open, Force(3), new[] { "wait 8", "click " + Bot + "RiskButton", "wait 2", Boss + "RISK_ALWAYS_WIN true" },
                Enumerable.Repeat(new[] { red, "wait 2" }, 5).SelectMany(c => c).ToArray(),
                new[] { "show " + Screens + "DoubleWinCardsPopup(Clone)/Panel/WinCreditText", "wait 10", "show " + Balance });

            // 15,000 doubled four times is 240,000; the fifth prize is twice that times 1.3, rounded to 100,000s.
            Assert.Contains("WinCreditText \"$600,000\"", output);
            // No Collect click is made here; after the wait the balance is 95,000 + 600,000 =
            // 695,000.
            Assert.Contains("VirtualCurrencyText \"695,000\"", output);
        }
    }

    // The HOT SEVEN rules that are plain functions, in-process: win classes and the committed win data.
    [Collection("In-process game")]
    public class SlotRuleInProcessTests : SlotHelpers
    {
        /// <summary>
        /// Values on each side of the thresholds: below 10 there is no win class (0), 10 up to
        /// under 20 is 2 (big), and 20 is 1 (mega).
        /// </summary>
        [Theory]
        [InlineData(9.99f, 0)]
        [InlineData(10f, 2)]
        [InlineData(19.99f, 2)]
        [InlineData(20f, 1)]
        public void WinType_TenTimesTheBetIsBigAndTwentyIsMega(float multiplier, int winType)
        {
            // A LevelEngineBoss is made before the engine and destroyed after it, so it is in the
            // scene for the whole call.
            var boss = new GameObject("LevelEngineBoss").AddComponent<LevelEngineBoss>();
            var engine = new GameObject("Sizzling").AddComponent<SizzlingEngine>();
            engine._totalWinMultiplier = multiplier;

            // RefreshWinType is non-public, so Call reaches it by reflection, and Field reads the
            // _winType it sets.
            Call(engine, "RefreshWinType");

            Assert.Equal(winType, Field(engine, "_winType"));
            Object.DestroyImmediate(engine.gameObject);
            Object.DestroyImmediate(boss.gameObject);
        }

        [Fact]
        public void WinData_HoldsEveryMultiplierOfTheExpectationTablesAndOnlyLossesInTheLoseData()
        {
            var data = CommittedWinData("Sizzling");
            var wins = data.SizzlingWinPrototypesList;
            var losses = data.SizzlingLosePrototypesList;

            // Every nonzero multiplier any Sizzling expectation table can ask for, without
            // repeats; zero is left out because it is a loss.
            var wanted = WinExpectationVo.CreateWinExpectationsSizzling().SelectMany(e => e.MultiplierChanceList).Select(c => c.Multiplier).Where(m => m > 0).Distinct();
            foreach (var multiplier in wanted)
                Assert.Contains(wins, p => p.IsWin && Mathf.Approximately(p.BetWinMultiplier, multiplier) && p.SymbolTypes.Count == 15);
            // NotEmpty comes first because Assert.All passes on an empty list.
            Assert.NotEmpty(losses);
            Assert.All(losses, p => Assert.False(p.IsWin));
        }
    }
}
