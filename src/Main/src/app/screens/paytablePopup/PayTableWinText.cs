/*
 * Formats one pay-table payout label from a bet and a multiplier.
 */
using UnityEngine;
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.paytablePopup
{
    public class PayTableWinText : MonoBehaviour
    {
        public Text CoinsText;

        public void SetValues(long bet, float multiplier)
        {
            // Converting through decimal turns 0.7f into 0.7, so a bet of 10 gives 7. The raw
            // float is about 0.69999999, which would truncate to 6.
            long koeficient = (long) (bet * (double) (decimal) multiplier);
            this.CoinsText.text = string.Format("${0:#,##0}", koeficient);

            
        }


    }
}
