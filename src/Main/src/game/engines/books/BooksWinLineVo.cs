/*
 * Serializable record of one winning line: line number, symbol code, book count, bet multiplier
 * and the reel items forming it.
 */
using System.Collections.Generic;

namespace Assets.Main.src.game.engines.books
{
    [System.Serializable]
    public class BooksWinLineVo
    {
        public int _lineNumber;
        public int _symbolType;
        public int _bookCountFromStart;
        public float _betWinMultiplier;

        public List<BooksValecItemScript> _items = new List<BooksValecItemScript>();
    }
}
