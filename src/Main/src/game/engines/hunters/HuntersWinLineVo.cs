/*
 * Holds one win: its line number (-1 marks a scatter win), the items involved, symbol, bet
 * multiplier and wild count.
 */
using System.Collections.Generic;

namespace Assets.Main.src.game.engines.hunters
{
	[System.Serializable]
	public class HuntersWinLineVo
	{
		public const int LINE_NUMBER_SCATTER = -1;
	
		public int _lineNumber = 0;
		
		public List<HuntersValecItemScript> _items = new List<HuntersValecItemScript>();
		
		public int _symbolType = 0;
		
		public float _betWinMultiplier = 0f;
		
		public int _wildCount = 0;
	}
}
