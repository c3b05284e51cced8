/*
 * Serializable record of one win: its line number, or LINE_NUMBER_SCATTER (-1) for a scatter win,
 * the symbol type, the winning cells and a bet multiplier.
 */
using System.Collections.Generic;

namespace Assets.Main.src.game.engines.megaJoker
{
    [System.Serializable]
    public class MegaJokerWinLineVo
    {
        public const int LINE_NUMBER_SCATTER = -1;

        public int _lineNumber;
        public int _symbolType;
        public List<MegaJokerValecItemScript> _items = new List<MegaJokerValecItemScript>();
        public float _betWinMultiplier;
        public int _wildCountFromStart;
    }
}
