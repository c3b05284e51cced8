using Xunit;

namespace Game.Tests
{
    // The top bar's back through the phone's back key: ignored while a tutorial overlay is up, in a slot it
    // first collects a waiting win, then returns to the menu; on the menu it asks to exit.
    public class TopBarTests
    {
        const string Tutorial = "CanvasMain/Tutorial/";
        const string Holder = "CanvasMain/ScreenHolder";

        [Fact]
        public void Escape_InASlotCollectsThenReturnsToTheMenu_AndOnTheMenuOpensTheExitPopup()
        {
            var output = HostRun.Run(HostRun.NewDataFolder(), "wait 10",
                "click " + Tutorial + "TutorialSelectGame(Clone)/ClickAbleArea", "wait 3", "key Escape", "wait 1",
                "click " + Tutorial + "TutorialFirstSpin(Clone)/ClickAbleArea", "wait 8", "key Escape", "wait 3", "key Escape", "wait 3",
                "click " + Tutorial + "TutorialCollect(Clone)/ClickAbleArea", "wait 5", "key Escape", "wait 1", "show " + Holder);

            var presses = output.Split("> key Escape");
            Assert.DoesNotContain("BackButtonClick", presses[1]); // the first-spin overlay holds the back key
            Assert.Contains("BackButtonClick", presses[2]); // Back is locked by the win: the press collects it
            Assert.DoesNotContain("screen_id=MainMenuScreen", presses[2]);
            Assert.Contains("screen_id=MainMenuScreen", presses[3]);
            Assert.Contains("screen_id=ExitGamePopup", presses[4]);
            Assert.Contains("YesButton (button)", presses[4]);
        }
    }
}
