/*
 * Serializable record of one winning line: its number, symbol type, items on it, and bet and joker
 * multipliers.
 */
using System.Collections.Generic;

namespace Assets.Main.src.game.engines.multiplay81 {
    [System.Serializable]
	public class Multiplay81WinLineVo {

	    public int _lineNumber;
        public int _symbolType;
        public List<Multiplay81ValecItemScript> _items = new List<Multiplay81ValecItemScript>();
        public float _betWinMultiplier;
        public float _jokerMultiplier = 1;
	}
}
