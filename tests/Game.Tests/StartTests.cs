using System.IO;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStart_SignsInAnonymouslyAndShowsLoading()
        {
            var data = HostRun.NewDataFolder();
            var output = HostRun.Run(data, "wait 10", "show CanvasMain/ScreenHolder");
            Assert.Contains("LoadGameLoading(Clone)", output);
            Assert.Contains("\"IsAnonymous\":true", File.ReadAllText(Path.Combine(data, "firebase_auth.json")));
        }
    }
}
