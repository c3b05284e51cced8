using UnityEngine;

namespace Assets.Main.src.game.engines
{
    /// <summary>
    /// One pooled reel tile as ValecScript and the engines handle it, whatever the game.
    /// </summary>
    public interface IValecItemScript
    {
        GameObject Item { get; }
        int _type { get; }

        void SetType(int type, params object[] initParams);
        void SetIsStatic(bool isStatic);
    }
}
