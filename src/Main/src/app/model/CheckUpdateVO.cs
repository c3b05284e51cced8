/*
 * Serializable pair with no constructor, so a new instance holds false and 0.
 */
using System;

namespace Assets.Main.src.app.model
{
    [Serializable]
    public class CheckUpdateVO
    {
        public bool _RewardedUpdate;
        public int _OldVersion;
    }
}
