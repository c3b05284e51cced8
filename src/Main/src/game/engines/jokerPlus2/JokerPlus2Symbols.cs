/*
 * Holds the symbol ids the engine compares against: 1–8 are regular symbols and 9 is the joker. It
 * also gives a readable name for each id.
 */
namespace Assets.Main.src.game.engines.jokerPlus2
{
    public static class JokerPlus2Symbols
    {
        public const int Symbol1 = 1;
        public const int Symbol2 = 2;
        public const int Symbol3 = 3;
        public const int Symbol4 = 4;
        public const int Symbol5 = 5;
        public const int Symbol6 = 6;
        public const int Symbol7 = 7;
        public const int Symbol8 = 8;
        public const int Joker = 9;

        /// <summary>
        /// Maps each id from 1 to 9 to the name of its constant.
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
                case Symbol7:
                    return "Symbol7";
                case Symbol8:
                    return "Symbol8";
                case Joker:
                    return "Joker";
            }
            // Any value outside 1–9, including 0, falls through to this text and does not throw.
            return "invalid symbol";
        }
    }
}
