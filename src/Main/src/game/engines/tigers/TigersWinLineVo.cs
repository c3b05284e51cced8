/*
 * Serializable record of one winning line: its line number, its symbol, a bet multiplier and the
 * reel cells that formed it.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.src.game.engines.tigers
{
	[Serializable]
	public class TigersWinLineVo
	{
		/// <summary>
		/// Negative values stored in _lineNumber in place of a real line number.
		/// </summary>
		public const int LINE_NUMBER_TIGER_EYE 	  = -1;
		public const int LINE_NUMBER_BONUS 	  	  = -2;
		public const int ALL_LINES 			  	  = -3;

		public int _lineNumber;
		public int _symbolType;
		public float _betWinMultiplier;

		public List<TigersValecItemScript> _items = new List<TigersValecItemScript>();
	}
}
