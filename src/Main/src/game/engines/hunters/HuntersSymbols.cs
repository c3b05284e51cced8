/*
 * Integer ids 1 to 12 for the Hunters reel symbols, matched by the item script's sprite and sound
 * switches.
 */
namespace Assets.Main.src.game.engines.hunters
{
	public static class HuntersSymbols
	{
		public const int Symbol1 = 1;
		public const int Symbol2 = 2;
		public const int Symbol3 = 3;
		public const int Symbol4 = 4;
		public const int Symbol5 = 5;
		public const int Symbol6 = 6;
		public const int Vtak = 7;
		public const int Byvol = 8;
		public const int Pes = 9;
		public const int Pistolnik = 10;
		public const int Wild = 11;
		public const int Scatter = 12;
				
		/// <summary>
		/// Returns the constant's own name for ids 1 to 12, so 9 gives "Pes". Any other value, such
		/// as 0 or 13, gives "invalid symbol".
		/// </summary>
		public static string GetSymbolString(int symbol)
		{
			switch (symbol)
			{
				case Symbol1:
					return "Symbol1";
				case Symbol2:
					return "Symbol2";
				case Symbol3:
					return "Symbol3";
				case Symbol4:
					return "Symbol4";
				case Symbol5:
					return "Symbol5";
				case Symbol6:
					return "Symbol6";
				case Vtak:
					return "Vtak";
				case Byvol:
					return "Byvol";
				case Pes:
					return "Pes";
				case Pistolnik:
					return "Pistolnik";
				case Wild:
					return "Wild";
				case Scatter:
					return "Scatter";
				default:
					return "invalid symbol";
			}
		}
	}
}
