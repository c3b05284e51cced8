/*
 * Integer codes 1 to 9 for the reel symbols, a second set of alias names bound to the same values,
 * and GetSymbolString to turn a code into the first set's name.
 */
namespace Assets.Main.src.game.engines.chipRunner
{
    public static class ChipRunnerSymbols
    {
        public const int Ceresna = 1;
        public const int Slivka = 2;
        public const int Hruska = 3;
        public const int Zvonec = 4;
        public const int Melon = 5;
        public const int Bar = 6;
        public const int Sedma = 7;
        public const int BlueChip = 8;
        public const int RedChip = 9;
        /// <summary>
        /// Aliases share values, not meanings by name: CHERY is Zvonec (4), BAR1 is Ceresna (1),
        /// and GetSymbolString returns the first-set name for either.
        /// </summary>
        public const int BAR1 = Ceresna, BAR2 = Slivka, BELL = Hruska, CHERY = Zvonec, BUD1 = Melon, BUD2 = Bar, WILD = Sedma, CHIP = BlueChip, CHIP_FEATURE = RedChip;

        public static string GetSymbolString(int symbol)
        {
            switch (symbol)
            {
                case Ceresna:
                    return "Ceresna";
                case Slivka:
                    return "Slivka";
                case Hruska:
                    return "Hruska";
                case Zvonec:
                    return "Zvonec";
                case Melon:
                    return "Melon";
                case Bar:
                    return "Bar";
                case Sedma:
                    return "Sedma";
                case BlueChip:
                    return "BlueChip";
                case RedChip:
                    return "RedChip";
                // Any code outside 1..9, including 0, falls through to this text.
                default:
                    return "invalid symbol";
            }
        }
    }
}
