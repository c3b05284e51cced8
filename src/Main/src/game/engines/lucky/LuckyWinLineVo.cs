/*
 * Holds one winning line: its line number, the winning symbol, the bet multiplier, the number of
 * wilds it starts with, and the reel cells that make it up.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.src.game.engines.lucky
{
    [Serializable]
    public class LuckyWinLineVo
    {
        public int _lineNumber;
        public int _symbolType;
        public float _betWinMultiplier;
        public int _wildCountFromStart;

        public List<LuckyValecItemScript> _items = new List<LuckyValecItemScript>();
    }
}
