/*
 * Serializable settings for one level of a piggy product: the start and cap credits, the saving
 * percent at each end, and the wait before the next level once the bank is capped. PiggyBankHelper
 * multiplies both credit amounts by a level multiplier before using them.
 */
using System;

namespace Assets.Main.src.app.definitions
{
    [System.Serializable]
    public class PiggyDefinition
    {
        public string GameProductId;
        public int PiggyLevel;
        public long StartCredits; //v nasobkoch betu
        public long CapCredits; //v nasobkoch betu
        public float StartPercent;
        public float CapPercent;
        /// <summary>
        /// Zero or less means PiggyBankHelper starts no level-up timer when the bank is full.
        /// </summary>
        public int TimeToLevelUpAfterCapSecs;

        public PiggyDefinition(string gameProductId, int piggyLevel, long startCredits, long capCredits, float startPercent, float capPercent, int timeToLevelUpAfterCapSecs)
        {
            GameProductId = gameProductId;
            PiggyLevel = piggyLevel;
            StartCredits = startCredits;
            CapCredits = capCredits;
            StartPercent = startPercent;
            CapPercent = capPercent;
            TimeToLevelUpAfterCapSecs = timeToLevelUpAfterCapSecs;
        }

        /// <summary>
        /// Checks only three things: a non-empty id, a positive level, and a cap above both zero
        /// and StartCredits. The percents and the timer are not checked, and PiggyBankHelper
        /// regenerates any definition that fails.
        /// </summary>
        public bool IsDefinedCorrectly()
        {
            if (String.IsNullOrEmpty(GameProductId))
            {
                return false;
            }
            if (PiggyLevel <= 0)
            {
                return false;
            }
            if (CapCredits <= 0 || CapCredits <= StartCredits)
            {
                return false;
            }
            return true;
        }
    }
}
