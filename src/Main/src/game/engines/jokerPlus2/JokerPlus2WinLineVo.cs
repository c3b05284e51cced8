/*
 * Holds one winning line's data: its line number, symbol type, bet multiplier, joker count and the
 * item scripts on it.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.src.game.engines.jokerPlus2
{
    [Serializable]
    public class JokerPlus2WinLineVo
    {
        public int _lineNumber;

        public int _symbolType;

        public float _betWinMultiplier;

        public int _jokerCount;

        public List<JokerPlus2ValecItemScript> _items = new List<JokerPlus2ValecItemScript>();
    }
}
