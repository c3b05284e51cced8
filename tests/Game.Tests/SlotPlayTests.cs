/*
 * Plays HOT SEVEN end to end through the console host. Most tests start a fresh data folder
 * through Run, open the first slot tile, and script clicks, holds, waits and service codes, then
 * read the printed tree for balance, experience, bet and win texts. Force makes the next spin pay
 * a chosen multiple of the bet, so outcomes are fixed: from the starting 100,000 at the opening
 * bet of 5,000, a forced 3 costs 5,000 and wins 15,000. The waits give reels, popups and count-ups
 * time to settle before the next show, so shortening them can leave the shown texts stale.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // Playing a slot on HOT SEVEN, each from the start through the host.
    public class SlotPlayTests : SlotHelpers
    {
        /// <summary>
        /// Root of the slot's bottom bar on the level screen; the spin, bet, risk and info buttons
        /// and the win panel are all read under it.
        /// </summary>
        internal const string Bot = Screens + "LevelScreen(Clone)/Sizzling(Clone)/ListaBot(Clone)/";
        /// <summary>
        /// Percentage text of the level bar in the top bar; one spin at the first level moves it to
        /// 20.00%.
        /// </summary>
        internal const string Experience = Top + "LevelUpBar/LevelBar/Mask/ExperienceText";

        /// <summary>
        /// Waits for the menu, then plays the first tile matched without an index, which is HOT
        /// SEVEN. Skip(1) reopens it from the menu once the game is already running, and Take(1) is
        /// only the start wait, used before typing a service code.
        /// </summary>
        internal static readonly string[] Open = { "wait 15", "click " + Tiles + "ItemBig(Clone)/PlayButton", "wait 3" };

        [Fact]
        public void PlayOpensHotSevenALockedTileAsksForItsLevelAndBackReturnsToTheMenu()
        {
            // Tile #4 is locked, so Play opens NeedLevelPopup instead of a slot; Continue closes
            // it, and the run then opens HOT SEVEN and goes back to the menu.
            var output = Run(new[] { "wait 15", "click " + Tiles + "ItemBig(Clone)#4/PlayButton", "wait 2", "show " + Screens + "NeedLevelPopup(Clone)",
                "click " + Screens + "NeedLevelPopup(Clone)/Panel/ContinueButton", "wait 2" }, Open.Skip(1).ToArray(),
                new[] { "show " + Bot + "SpinButton", "click " + Top + "BackButton", "wait 3", "show " + Screens + "MainMenuScreen(Clone)/CreditsButton" });

            // The locked tile asks for level 6, both in the popup's level text and in its message.
            Assert.Contains("LevelText \"6\"", output);
            Assert.Contains("You need Level 6.", output);
            // After takes the last echo, so each check reads only what the spin button and then
            // the menu printed.
            Assert.Contains("BigText \"SPIN\"", After(output, "show " + Bot));
            Assert.Contains("CreditsButton [credits] (button)", After(output, "show " + Screens + "MainMenuScreen"));
        }

        [Fact]
        public void SpinTakesTheBetAddsExperienceAndCountsTheChosenWin()
        {
            var output = Run(Open, Force(3), new[] { "wait 8", "show " + Balance, "show " + Experience, "show " + Bot + "SpinButton", "show " + Bot + "WiningPanel" });

            // 100,000 less the 5,000 bet; the 15,000 win is still on the panel awaiting
            // collection, which is why the spin button reads COLLECT.
            Assert.Contains("VirtualCurrencyText \"95,000\"", output);
            Assert.Contains("ExperienceText \"20.00%\"", output);
            Assert.Contains("WinText \"$15,000\"", output);
            Assert.Contains("BigText \"COLLECT\"", output);
        }

        [Fact]
        public void CollectFliesTheWinIntoTheBalance()
        {
            // Clicking the button while it reads COLLECT moves the win: 95,000 + 15,000 = 110,000,
            // and the panel's win text empties.
            var output = Run(Open, Force(3), new[] { "wait 8", "click " + Bot + "SpinButton", "wait 3", "show " + Balance, "show " + Bot + "WiningPanel" });

            Assert.Contains("VirtualCurrencyText \"110,000\"", output);
            Assert.Contains("WinText \"\"", output);
        }

        [Fact]
        public void BetMinusAndPlusStepThroughTheLevelsBetsAndTheBetIsKept()
        {
            // setlevel 3 is typed on the menu before the slot opens; at that level the bet starts
            // at 5,000 and goes up to 10,000.
            var output = Run(Open.Take(1).ToArray(), Code("MainMenuScreen(Clone)", "setlevel 3"), Open.Skip(1).ToArray(), new[]
            {
                "click " + Bot + "BetPlusButton/BlusBetBonusButton", "show " + Bot + "BetPanel",
                "click " + Bot + "BetMinusButton", "show " + Bot + "BetPanel",
                "click " + Bot + "BetPlusButton/BlusBetBonusButton", "show " + Bot + "BetPlusButton",
                "click " + Top + "BackButton", "wait 3",
            }, Open.Skip(1).ToArray(), new[] { "show " + Bot + "BetPanel" });

            // Only the BetPanel shows print BetText: after plus, after minus, and after leaving
            // and reopening the slot, so the third value checks that 10,000 was kept across the
            // reopen.
            var bets = Regex.Matches(output, "BetText \"([0-9,]+)\"").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "10,000", "5,000", "10,000" }, bets);
            // At 10,000, the highest bet at level 3, the plus button is shown locked.
            Assert.Contains("BlusBetBonusButton [plus] (button, locked)", output);
        }

        [Fact]
        public void HoldingSpinAutospinsUntilTapped()
        {
            // Holding Spin for 2 seconds starts autospin, and the button reads STOP until the tap.
            var output = Run(Open, new[]
            {
                "hold " + Bot + "SpinButton 2", "show " + Bot + "SpinButton", "wait 6", "show " + Experience,
                "click " + Bot + "SpinButton", "wait 10", "show " + Bot + "SpinButton", "show " + Experience, "wait 10", "show " + Experience,
            });

            Assert.Contains("BigText \"STOP\"", output);
            // Nothing after the tap may read STOP, and the two experience reads taken 10 seconds
            // apart must match and be above zero: at least one spin ran before the stop and none
            // ran after it.
            var tapped = After(output, "click " + Bot + "SpinButton");
            Assert.DoesNotContain("STOP", tapped);
            var experience = Regex.Matches(tapped, "ExperienceText \"([0-9.]+)%\"").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(2, experience.Length);
            Assert.Equal(experience[0], experience[1]);
            Assert.NotEqual("0.00", experience[0]);
        }

        [Fact]
        public void WithTooLittleBalanceTheSpinIsRefusedAndAnOfferShown()
        {
            // setcoins 1000 leaves less than the 5,000 bet, so Spin opens Choose3Popup instead of
            // spinning.
            var output = Run(Open, Code("LevelScreen(Clone)", "setcoins 1000"), new[]
            {
                "click " + Bot + "SpinButton", "wait 3", "show " + Screens + "Choose3Popup(Clone)/Panel/CloseButton",
                "click " + Screens + "Choose3Popup(Clone)/Panel/CloseButton", "wait 2", "show " + Balance, "show " + Experience,
            });

            Assert.Contains("CloseButton [close] (button)", output);
            // Nothing was taken or earned, so the balance stays 1,000 and experience stays at
            // 0.00%.
            Assert.Contains("VirtualCurrencyText \"1,000\"", output);
            Assert.Contains("ExperienceText \"0.00%\"", output);
        }

        [Fact]
        public void RiskOpensTheGambleARightGuessDoublesAndTakeCollectsIt()
        {
            // RISK_ALWAYS_WIN is set only after the first WinCreditText show, so the gamble opens
            // with the plain 15,000 and the red guess after it then wins.
            var output = Run(Open, Force(3), new[]
            {
                "wait 8", "click " + Bot + "RiskButton", "wait 2", "show " + Screens + "DoubleWinCardsPopup(Clone)/Panel/WinCreditText",
                Boss + "RISK_ALWAYS_WIN true", "click " + Screens + "DoubleWinCardsPopup(Clone)/Panel/RedButton", "wait 2",
                "show " + Screens + "DoubleWinCardsPopup(Clone)/Panel/WinCreditText", "click " + Screens + "DoubleWinCardsPopup(Clone)/Panel/CollectButton",
                "wait 5", "show " + Balance,
            });

            // $15,000 doubles to $30,000; Take adds it to 95,000, giving 125,000.
            var wins = Regex.Matches(output, "WinCreditText \"([$0-9,]+)\"").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "$15,000", "$30,000" }, wins);
            Assert.Contains("VirtualCurrencyText \"125,000\"", output);
        }

        [Fact]
        public void TenAndTwentyTimesTheBetShowTheBigAndMegaWinPopups()
        {
            // 10 × 5,000 = 50,000 brings up BigWinPopup, and the later Force(20) gives 20 × 5,000
            // = 100,000 and MegaWinPopup.
            var output = Run(Open, Force(10), new[]
            {
                "wait 10", "show " + Screens + "BigWinPopup(Clone)/Panel", "click " + Screens + "BigWinPopup(Clone)/Panel/CollectButton", "wait 4",
                "show " + Bot + "WiningPanel", "click " + Bot + "SpinButton", "wait 3",
            }, Force(20), new[]
            {
                "wait 12", "show " + Screens + "MegaWinPopup(Clone)/Panel", "click " + Screens + "MegaWinPopup(Clone)/Panel/CollectButton", "wait 4",
                "show " + Bot + "WiningPanel",
            });

            // After picks the last show of each popup, so each block's checks read only that
            // popup's panel and what followed it.
            var big = After(output, "show " + Screens + "BigWinPopup");
            Assert.Contains("Title [bigWin]", big);
            Assert.Contains("CoinsText \"$50,000\"", big);
            Assert.Contains("WinText \"$50,000\"", big);
            var mega = After(output, "show " + Screens + "MegaWinPopup");
            Assert.Contains("Title [megaWin]", mega);
            Assert.Contains("CoinsText \"$100,000\"", mega);
            Assert.Contains("WinText \"$100,000\"", mega);
        }

        [Fact]
        public void EnoughExperienceShowsTheLevelUpAndThenTheUnlockPopup()
        {
            // Sixty rounds of a 4-second wait plus a look at LevelUpPopup's level text watch about
            // 240 seconds of autospin.
            var watch = Enumerable.Range(0, 60).SelectMany(_ => new[] { "wait 4", "show " + Screens + "LevelUpPopup(Clone)/Panel/LevelText" });
            var output = Run(Open, new[] { "hold " + Bot + "SpinButton 2" }, watch.ToArray(), new[] { "show " + Screens + "LevelUpUnlockSlotPopup(Clone)" });

            // Distinct keeps first-seen order, so this checks that levels 2 to 6 came up in turn,
            // each at least once; a poll that misses a popup adds nothing.
            var levels = Regex.Matches(output, "LevelText \"([0-9]+)\"").Select(m => m.Groups[1].Value).Distinct().ToArray();
            Assert.Equal(new[] { "2", "3", "4", "5", "6" }, levels);
            // Reaching level 6 is followed by the unlock popup, whose image is MultiJokerIcon.
            Assert.Contains("PrefabImage(Clone) [MultiJokerIcon]", After(output, "show " + Screens + "LevelUpUnlockSlotPopup"));
        }

        [Fact]
        public void ThePaytableShowsEachPayAtTheCurrentBet()
        {
            // At level 3 the slot opens at the 5,000 bet. The paytable is seen first inside the
            // slot, then again from the menu tile's MoreInfoButton.
            var output = Run(Open.Take(1).ToArray(), Code("MainMenuScreen(Clone)", "setlevel 3"), Open.Skip(1).ToArray(), new[]
            {
                "click " + Bot + "InfoButton", "wait 1", "show " + Screens + "PayTablePopup(Clone)", "click " + Screens + "PayTablePopup(Clone)/Panel/BackButton",
                "wait 1", "click " + Top + "BackButton", "wait 3", "click " + Tiles + "ItemBig(Clone)/MoreInfoButton", "wait 1", "show " + Screens + "PayTablePopup(Clone)",
            });

            // IndexOf takes the first paytable show, the one inside the slot, while After below
            // takes the last. Pays in the slot are at 5,000, so Sedma3 at 100 times the bet is
            // 500,000.
            var inSlot = output.Substring(output.IndexOf("> show " + Screens + "PayTablePopup"));
            Assert.Contains("Ceresna1 \"$5,000\"", inSlot);
            Assert.Contains("Sedma3 \"$500,000\"", inSlot);
            Assert.Contains("Scatter2 \"$50,000\"", inSlot);
            // From the menu no slot runs: the pays are at the level's max bet (10,000 at level 3).
            Assert.Contains("Sedma3 \"$1,000,000\"", After(output, "show " + Screens + "PayTablePopup"));
        }

        [Fact]
        public void TheGeneratorWritesWinDataHoldingEveryExpectedMultiplier()
        {
            var (data, output) = Generate(Open, Screens + "LevelScreen(Clone)/Sizzling(Clone)", "SizzlingEngine");

            // Both the win file and the lose file must be written and nonempty.
            Assert.True(new FileInfo(Path.Combine(data, "Assets", "Resources", "SizzlingWinData.txt")).Length > 0);
            Assert.True(new FileInfo(Path.Combine(data, "Assets", "Resources", "SizzlingLoseData.txt")).Length > 0);
            // Each multiplier must start a line, followed by " -  " and a number that doesn't
            // begin with 0.
            foreach (var multiplier in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 30, 40, 100 })
                Assert.Matches("\n" + multiplier + " -  [1-9]", output);
        }
    }
}
