/*
 * Obsolete serializable shape of the old saved game state. GameModel reads it under the key
 * "GameState", copies SessionCounter, IsSoundEnabled and IsMusicEnabled into NewGameStateVo, and
 * sets IsGameStateMigrated; no other field is used by the code shown. The obsolete ABTestVO,
 * BoughtProductVO, CrossPromoItemVO and PlayerLevelVO types survive as members here.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.src.app.model
{
    [Serializable]
    [Obsolete("GameStateVO NEPOUZIVAT!! sluzi iba na prechod zo starej verzie 3.9 a mladsej")]
    public class GameStateVO
    {
        /// <summary>
        /// Each newly constructed instance gets a fresh GUID, including the empty fallback that
        /// GameModel builds when nothing is stored.
        /// </summary>
        public string UserId = Guid.NewGuid().ToString();
        /// <summary>
        /// GameModel treats a value above 0 as the sign that the old state was played and needs
        /// migrating.
        /// </summary>
        public int SessionCounter = 0;
        public int SoftCurrency = 0;
        public int ActionGames = 0;
        public int SuperGames = 0;
        public int HyperGames = 0;
        public int MegaGames = 0;
        public int LuckySpins = 0;
        public DateTime LastLuckyBonusGrabTime;
        public DateTime LastDailyBonusGrabTime;
        public int Experience = 0;
        public PlayerLevelVO CurrentLevel = new PlayerLevelVO();
        public int CurrentSelectedBet = 0;
        public bool FirstTimeDealServed = false;
        public bool FirstTimeDealExpired = false;
        public DateTime FirstTimeDealExpirationTime;
        public int LastNotificationId;
        public int RateUsDialogShowCount = 0;
        public bool RateUsDialogRated = false;
        public DateTime SpecialOfferExpirationTime;
        public DateTime SpecialOfferWaitTime;
        public DateTime ApplicationFirstTimeStart;
        public int AdsMetagameIndex;
        /// <summary>
        /// Slots 1 to 10 each have a separate total counter, and the CurrentSession block below
        /// repeats them per session.
        /// </summary>
        public long SpinsOnSlot1Count = 0;
        public long SpinsOnSlot2Count = 0;
        public long SpinsOnSlot3Count = 0;
        public long SpinsOnSlot4Count = 0;
        public long SpinsOnSlot5Count = 0;
        public long SpinsOnSlot6Count = 0;
        public long SpinsOnSlot7Count = 0;
        public long SpinsOnSlot8Count = 0;
        public long SpinsOnSlot9Count = 0;
        public long SpinsOnSlot10Count = 0;

        public long SpinsOnSlot1CountCurrentSession = 0;
        public long SpinsOnSlot2CountCurrentSession = 0;
        public long SpinsOnSlot3CountCurrentSession = 0;
        public long SpinsOnSlot4CountCurrentSession = 0;
        public long SpinsOnSlot5CountCurrentSession = 0;
        public long SpinsOnSlot6CountCurrentSession = 0;
        public long SpinsOnSlot7CountCurrentSession = 0;
        public long SpinsOnSlot8CountCurrentSession = 0;
        public long SpinsOnSlot9CountCurrentSession = 0;
        public long SpinsOnSlot10CountCurrentSession = 0;

        public int CrossPromoLastEndSession = 0;
        public bool NewUserTagForBanner = false;
        public int TigersJackpot;
        public int TigersJackpotCounter;
        public int TigersEyeNextCounter;

        public int DoubleUpCounter = 0;

        public int FreeDoubleUsed = 0;
        public int FreeQuadUsed = 0;

        public int DailyBonusIndex = 1;

        public bool IsSoundEnabled = true;
        public bool IsMusicEnabled = true;
        public bool IsNotificationsEnabled = true;

        public int LuckyWheelMultiplier = 1;

        public List<string> ProductOwnedIdList = new List<string>();
        public List<string> FreeProductOwnedIdList = new List<string>();
        public List<BoughtProductVO> ProductOwnedIdListAdvanced = new List<BoughtProductVO>();
        public List<CrossPromoItemVO> CrossPromoItems = new List<CrossPromoItemVO>();
        /// <summary>
        /// GameModel sets this to true and saves after migrating, so the copy runs only once.
        /// </summary>
        public bool IsGameStateMigrated = false;
        public bool IsUserProfileMigrated = false;

        public int NewUserTagForInfinario = -1;
        public List<ABTestVO> AbTestList = new List<ABTestVO>();
	}
}
