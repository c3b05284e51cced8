/*
 * Serializable record of one winning line, holding its number, symbol code, float bet multiplier
 * and the reel cells that form it.
 */
using System.Collections.Generic;

namespace Assets.Main.src.game.engines.chipRunner
{
    [System.Serializable]
    public class ChipRunnerWinLineVo
    {
        public int _lineNumber;
        public int _symbolType;
        public float _betWinMultiplier;
        public List<ChipRunnerValecItemScript> _items = new List<ChipRunnerValecItemScript>();
    }
}
