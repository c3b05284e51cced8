/*
 * Serializable data for one win: line number (with -1 named LINE_NUMBER_SCATTER), symbol id, bet
 * multiplier, the items involved and a joker multiplier that starts at 1.
 */
using System.Collections.Generic;
using Assets.Main.src.core.utils;
using UnityEngine;

namespace Assets.Main.src.game.engines.sizzling
{
    [System.Serializable]
    public class SizzlingWinLineVo
    {
        public const int LINE_NUMBER_SCATTER = -1;
        public int _lineNumber;
        public int _symbolType;
        public int _betWinMultiplier;
        public List<SizzlingValecItemScript> _items = new List<SizzlingValecItemScript>();
        public int _jokerMultiplier = 1;
    }
}
