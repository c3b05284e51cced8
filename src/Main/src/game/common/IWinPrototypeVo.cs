namespace Assets.Main.src.game.common
{
    /// <summary>
    /// One planned spin outcome as the brain, the pools and the engines see it, whatever the game.
    /// </summary>
    public interface IWinPrototypeVo
    {
        bool IsWin { get; set; }
        float BetWinMultiplier { get; set; }
    }
}
