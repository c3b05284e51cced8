using System.Linq;
using Assets.Main.src.game.common;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
namespace Game.Tests
{
    [Collection("In-process game")]
    public class LuckyScratch
    {
        readonly ITestOutputHelper o; public LuckyScratch(ITestOutputHelper o) { this.o = o; }
        [Fact]
        public void Explore()
        {
            var p = new GameObject("WinPrototypes").AddComponent<WinPrototypes>();
            p.InitWinData("Levels/Lucky");
            foreach (var g in p.LuckyWinPrototypesList.GroupBy(x => (x.BetWinMultiplier, x.IsFeature, string.Join("", x.ReelsToRespin))).OrderBy(g => g.Key.BetWinMultiplier))
                o.WriteLine($"{g.Key} {g.Count()}");
            o.WriteLine("lose respin " + p.LuckyLosePrototypesList.Count(x => x.ReelsToRespin.Count > 0) + " of " + p.LuckyLosePrototypesList.Count);
            foreach (var x in p.LuckyWinPrototypesList.Where(x => x.BetWinMultiplier == 40).Take(3)) o.WriteLine(string.Join(",", x.SymbolTypes));
        }
    }
}
