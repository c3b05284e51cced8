using Assets.Main.src.game.engines.multiplay81;

namespace SampleClassLibrary.data
{
    /// <summary>
    /// The basic fruit-machine symbol ids, the same as Multiplay81Symbols (Multiplay81ValecItemScript
    /// reads them as (int) values).
    /// </summary>
    public enum BaseSymbolTypes
    {
        CERESNA = Multiplay81Symbols.Ceresna,
        CITRON = Multiplay81Symbols.Citron,
        POMARANC = Multiplay81Symbols.Pomaranc,
        SLIVKA = Multiplay81Symbols.Slivka,
        HROZNO = Multiplay81Symbols.Hrozno,
        MELON = Multiplay81Symbols.Melon,
        SEDMA = Multiplay81Symbols.Sedma,
        JOKER = Multiplay81Symbols.Joker
    }
}
