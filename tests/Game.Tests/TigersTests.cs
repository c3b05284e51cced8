using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Main.src.game;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines;
using Assets.Main.src.game.engines.tigers;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    [Collection("In-process game")]
    public class TigersScoringTests
    {
        readonly ITestOutputHelper log;
        public TigersScoringTests(ITestOutputHelper log) { this.log = log; }

        [Fact]
        public void Explore()
        {
            var store = new GameObject("WinPrototypes").AddComponent<WinPrototypes>();
            var wins = store.BinaryDeserialize<List<TigersWinPrototypeVo>>("TigersWinData");
            var losses = store.BinaryDeserialize<List<TigersWinPrototypeVo>>("TigersLoseData");
            var all = wins.Concat(losses).ToList();
            log.WriteLine($"{wins.Count} {losses.Count}");
            foreach (var (lo, hi, f) in new (float, float, Func<TigersWinPrototypeVo, float>)[] { (1, 3, p => p.Fg1X), (7, 10, p => p.Fg1X), (2, 4, p => p.Fg2X), (10, 15, p => p.Fg2X), (3, 7.5f, p => p.Fg3X), (12, 20, p => p.Fg3X) })
                log.WriteLine($"{lo}-{hi}: {all.Count(p => f(p) >= lo && f(p) <= hi)}");
            log.WriteLine("lose fg0: " + losses.Count(p => p.Fg1X == 0) + " " + losses.Count(p => p.Fg2X == 0) + " " + losses.Count(p => p.Fg3X == 0));
            log.WriteLine("bonus mults: " + string.Join(",", wins.Where(p => p.IsBonusGame).Select(p => p.BetWinMultiplier)));
        }
    }
}
