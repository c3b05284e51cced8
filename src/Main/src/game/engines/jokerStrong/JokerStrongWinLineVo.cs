/*
 * Describes one win line: its line number or a negative special id, the winning symbol, the bet
 * multiplier, the number of jokers, the cells on the line and the joker's index.
 */
using System;
using System.Collections.Generic;


namespace Assets.Main.src.game.engines.jokerStrong
{

    [Serializable]
    public class JokerStrongWinLineVo
    {

        public   const  int LINE_NUMBER_PLNKA = -1;
        public   const  int LINE_NUMBER_SCATTER = -2;
        public   const  int LINE_NUMBER_JOKER = -3;

        public int _lineNumber;

        public int _symbolType;

        public float _betWinMultiplier;

        public int _jokerCount = 0;

        public List<JokerStrongValecItemScript> _items = new List<JokerStrongValecItemScript>();

        /// <summary>
        /// -1 means no joker index has been set.
        /// </summary>
        public int _jokerIndex = -1;


    }
}
