/*
 * Integer ids 1 to 9 for the reel symbols, with Scatter as 8 and Joker as 9. These ids are shared
 * by item sprites, win lines and sounds, and can be turned into a readable name.
 */
namespace Assets.Main.src.game.engines.jokerStrong
{
    public static class JokerStrongSymbols
    {

        public  const  int Symbol1 = 1;
        public  const  int Symbol2 = 2;
        public  const  int Symbol3 = 3;
        public  const  int Symbol4 = 4;
        public  const  int Symbol5 = 5;

        public  const  int Symbol6 = 6;

        public  const  int Symbol7 = 7;

        public  const  int Scatter = 8;

        public  const  int Joker = 9;


        /// <summary>
        /// Returns the constant's own name for ids 1–9. Any other value, such as 0 or 10, gives
        /// "invalid symbol".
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

                case Scatter:
                    return "Scatter";

                case Joker:
                    return "Joker";


                default:
                    return "invalid symbol";
            }

        }

    }

}
