/*
 * Serializable result of one bet: the bet, the win multiplier, credits won and balance change. The
 * constructor stores them as given and does not check that they agree with each other.
 */
using System;

namespace Assets.Main.src.app.model
{
    [Serializable]
    public class BetWinStatVO
    {
        public long Bet;
        public float WinMultiplier;
        public long CreditsWin;
        public long CreditsBallanceChange;

        public BetWinStatVO(long bet, float winMultiplier, long creditsWin, long creditsBallanceChange)
        {
            Bet = bet;
            WinMultiplier = winMultiplier;
            CreditsWin = creditsWin;
            CreditsBallanceChange = creditsBallanceChange;
        }
    }
}
