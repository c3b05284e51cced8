/*
 * Serializable current game state that GameModel loads and saves under the key "NewGameState"; a
 * fresh instance uses the defaults below.
 */
using System;

namespace Assets.Main.src.app.model
{
    [Serializable]
    public class NewGameStateVo
    {
        public long CurrentSelectedBet = 0;
        public int LastNotificationLuckySpinBonusId = 300000;
        public int LastNotificationDailyBonusId = 0;
        
        public bool IsSoundEnabled = true;
        public bool IsMusicEnabled = true;
        public bool IsNotificationsEnabled = true;
        public int AdsMetagameIndex= 0;
        public bool CanAutoSetbetOnStart = true;
        public int DoubleUpCounter = 0;
        public int TrackCounter = 0;
        public int ReadySpinCounter = 0;
        public int FreeDoubleUsed = 0;
        public int FreeQuadUsed = 0;
        /// <summary>
        /// Stays 0 until it is set; GameModel copies the old state's settings only while this is 0
        /// or less.
        /// </summary>
        public int SessionCounter = 0;
    }
}
