/*
 * Obsolete serializable level record kept for GameStateVO.CurrentLevel, whose default uses the
 * parameterless constructor and so holds zeros and false. The other constructor stores each value
 * as given, with isMaxLevel false unless it is passed.
 */
using System;

namespace Assets.Main.src.app.model
{
    [Serializable]
    [Obsolete("PlayerLevelVO NEPOUZIVAT!! sluzi iba na prechod zo starej verzie 3.9 a mladsej")]
    public class PlayerLevelVO
    {
        public int LevelID;
        public int NeedXp;
        public int RewardCoins;
        public int UnlockTableId;
        public int MaxBet;
        public bool IsMaxLevel;

        public PlayerLevelVO() { }

        public PlayerLevelVO(int levelId, int needXp, int rewardCoins, int unlockTableId, int maxBet, bool isMaxLevel = false)
        {
            LevelID = levelId;
            NeedXp = needXp;
            RewardCoins = rewardCoins;
            UnlockTableId = unlockTableId;
            MaxBet = maxBet;
            IsMaxLevel = isMaxLevel;
        }
    }
}
