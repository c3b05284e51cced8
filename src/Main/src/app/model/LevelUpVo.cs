/*
 * Serializable result of a level-up check: the flags, the levels reached and the reward.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.src.app.model
{
    [Serializable]
    public class LevelUpVo
    {
        public bool IsLevelUp;
        public List<int> Levels = new List<int>();
        public long LevelUpReward;
        public bool IsQuietLevelUp;
        public bool IsFirstLevelUpThisSession;

        public LevelUpVo()
        {
        }

        /// <summary>
        /// Stores the passed list itself, so later changes to it show in Levels, and a null
        /// argument leaves Levels null. The parameterless constructor keeps an empty list and false
        /// flags.
        /// </summary>
        public LevelUpVo(bool isLevelUp, List<int> levels, long levelUpReward, bool isQuietLevelUp, bool isFirstLevelUpThisSession)
        {
            IsLevelUp = isLevelUp;
            Levels = levels;
            LevelUpReward = levelUpReward;
            IsQuietLevelUp = isQuietLevelUp;
            IsFirstLevelUpThisSession = isFirstLevelUpThisSession;
        }
    }
}
