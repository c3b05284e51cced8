/*
 * Defines the integer codes of the book game's ten symbols and turns a code into its name string.
 */
namespace Assets.Main.src.game.engines.books
{
    public static class BooksSymbols
    {
        /// <summary>
        /// Values 1 to 9 are the symbols the feature windows can draw; Kniha, code 10, has no
        /// feature-window sprite.
        /// </summary>
        public const int Acko = 1;
        public const int Kacko = 2;
        public const int Qcko = 3;
        public const int Jecko = 4;
        public const int Desina = 5;
        public const int Vtak = 6;
        public const int Scarabeus = 7;
        public const int Typek = 8;
        public const int Sfinga = 9;
        public const int Kniha = 10;

        public static string GetSymbolString(int symbol)
        {
            // Any code outside 1 to 10 matches no case and gets "invalid symbol".
            switch (symbol)
            {
                case Acko:
                    return "Acko";
                case Kacko:
                    return "Kacko";
                case Qcko:
                    return "Qcko";
                case Jecko:
                    return "Jecko";
                case Desina:
                    return "Desina";
                case Vtak:
                    return "Vtak";
                case Scarabeus:
                    return "Scarabeus";
                case Typek:
                    return "Typek";
                case Sfinga:
                    return "Sfinga";
                case Kniha:
                    return "Kniha";
            }

            return "invalid symbol";
        }
    }
}
