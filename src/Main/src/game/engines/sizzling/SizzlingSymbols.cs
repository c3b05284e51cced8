/*
 * Defines the nine symbol ids 1 to 9 used by the sizzling engine, a second set of named aliases
 * mapped onto those same ids, a lookup from id to lowercase name, and a cyclic step to the next
 * id.
 */
namespace Assets.Main.src.game.engines.sizzling
{
    public static class SizzlingSymbols
    {
        public const int
            Citron  =   1;
        public const int
            Pomaranc    =   2;
        public const int
            Ceresna =   3;
        public const int
            Melon   =   4;
        public const int
            Hrozno  =   5;
        public const int
            Slivka  =   6;
        public const int
            Sedma   =   7;
        public const int
            Joker   =   8;
        public const int
            Scatter =   9;
        public const int SCATTER_TYPE = Scatter, MULTIPLIER_TYPE = Joker, ZAGO_TYPE = Ceresna, ICE_TYPE = Citron, DRAGON_TYPE = Pomaranc, SPHINX_TYPE = Slivka, FIRE_TYPE = Melon, SKIRIT_TYPE = Hrozno, JOKER_TYPE = Sedma;

        /// <summary>
        /// Returns the lowercase name for a symbol id; any id outside 1 to 9, including 0 or a
        /// negative, yields "invalid symbol".
        /// </summary>
        public static string GetSymbolString(int symbol)
        {
            switch (symbol)
            {
                case SizzlingSymbols.Citron:
                    return "citron";
                case SizzlingSymbols.Pomaranc:
                    return "pomaranc";
                case SizzlingSymbols.Ceresna:
                    return "ceresna";
                case SizzlingSymbols.Melon:
                    return "melon";
                case SizzlingSymbols.Hrozno:
                    return "hrozno";
                case SizzlingSymbols.Slivka:
                    return "slivka";
                case SizzlingSymbols.Sedma:
                    return "sedma";
                case SizzlingSymbols.Joker:
                    return "joker";
                case SizzlingSymbols.Scatter:
                    return "scatter";
            }

            return "invalid symbol";
        }

        /// <summary>
        /// Steps to the following id and wraps past Scatter back to Citron: 4 gives 5, and 9 gives
        /// 10, which exceeds Scatter, so 1. Ids above 9 also return 1, 0 gives 1, and negatives
        /// just gain one, e.g. -3 gives -2.
        /// </summary>
        public static int GetNextSymbol(int symbol)
        {
            int nextSymbol = symbol + 1;
            if(nextSymbol > SizzlingSymbols.Scatter)
            {
                nextSymbol = SizzlingSymbols.Citron;
            }

            return nextSymbol;
        }
    }
}
