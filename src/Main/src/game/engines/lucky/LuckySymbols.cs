/*
 * Defines the integer ids of the ten Lucky reel symbols: eight plain symbols numbered 1 to 8, then
 * Wild as 9 and Scatter as 10. GetSymbolString turns an id back into its name for text output.
 */
namespace Assets.Main.src.game.engines.lucky
{
    public static class LuckySymbols
    {
        public const int Symbol1 = 1;
        public const int Symbol2 = 2;
        public const int Symbol3 = 3;
        public const int Symbol4 = 4;
        public const int Symbol5 = 5;
        public const int Symbol6 = 6;
        public const int Symbol7 = 7;
        public const int Symbol8 = 8;
        /// <summary>
        /// Ids run without gaps from 1 to 10, so 0 or any value above 10 is not a symbol, and
        /// LuckyValecItemScript.SetType shows no sprite for it.
        /// </summary>
        public const int Wild = 9;
        public const int Scatter = 10;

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
                case Wild:
                    return "Wild";
                case Scatter:
                    return "Scatter";
                default:
                    // Any id that is not one of the ten constants returns this text rather than
                    // throwing.
                    return "invalid symbol";
            }
        }
    }
}
