/*
 * Defines the integer ids used for the slot symbols: ten regular symbols (1 to 10), then Wild (11)
 * and Scatter (12). GetSymbolString turns an id back into a readable name.
 */
namespace Assets.Main.src.game.engines.megaJoker {
    public static class MegaJokerSymbols {
        public const int Symbol1 = 1;
        public const int Symbol2 = 2;
        public const int Symbol3 = 3;
        public const int Symbol4 = 4;
        public const int Symbol5 = 5;
        public const int Symbol6 = 6;
        public const int Symbol7 = 7;
        public const int Symbol8 = 8;
        public const int Symbol9 = 9;
        public const int Symbol10 = 10;
        /// <summary>
        /// Wild and Scatter come right after the ten regular ids; the item script compares _type
        /// against these two to choose a different scale and a shine effect.
        /// </summary>
        public const int Wild = 11;
        public const int Scatter = 12;

        /// <summary>
        /// A plain switch over the same ids as the constants, so 11 gives "Wild" and 12 gives
        /// "Scatter". Any id outside 1..12, including 0 or a negative number, returns "invalid
        /// symbol" instead of throwing.
        /// </summary>
        public static string GetSymbolString( int symbol )
        {
            string result;
            switch( symbol )
            {
                case 1:
                    result = "Symbol1";
                    break;
                case 2:
                    result = "Symbol2";
                    break;
                case 3:
                    result = "Symbol3";
                    break;
                case 4:
                    result = "Symbol4";
                    break;
                case 5:
                    result = "Symbol5";
                    break;
                case 6:
                    result = "Symbol6";
                    break;
                case 7:
                    result = "Symbol7";
                    break;
                case 8:
                    result = "Symbol8";
                    break;
                case 9:
                    result = "Symbol9";
                    break;
                case 10:
                    result = "Symbol10";
                    break;
                case 11:
                    result = "Wild";
                    break;
                case 12:
                    result = "Scatter";
                    break;
                default:
                    result = "invalid symbol";
                    break;
            }

            return result;
        }
    }
}
