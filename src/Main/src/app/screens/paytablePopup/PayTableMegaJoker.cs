/*
 * Fills a pay-table prefab's fifteen payout labels with coin amounts scaled from one bet. Init
 * first takes the maximum bet allowed for the player's level on the current slot. If a level is
 * loaded, it uses that level engine's bet instead. It then hands each PayTableWinText that bet and
 * a fixed multiplier. The labels form five groups of three, and the multipliers rise within each
 * group. PayTablePopupView calls Init through IPayTable right after it creates the prefab.
 */
using UnityEngine;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game;
using DG.Tweening;

namespace Assets.Main.src.app.screens.paytablePopup
{
    public class PayTableMegaJoker : MonoBehaviour, IPayTable
    {
        public PayTableWinText Kategoria1_1;
        public PayTableWinText Kategoria1_2;
        public PayTableWinText Kategoria1_3;
        public PayTableWinText Kategoria2_1;
        public PayTableWinText Kategoria2_2;
        public PayTableWinText Kategoria2_3;
        public PayTableWinText Kategoria3_1;
        public PayTableWinText Kategoria3_2;
        public PayTableWinText Kategoria3_3;
        public PayTableWinText Kategoria4_1;
        public PayTableWinText Kategoria4_2;
        public PayTableWinText Kategoria4_3;
        public PayTableWinText Kategoria5_1;
        public PayTableWinText Kategoria5_2;
        public PayTableWinText Kategoria5_3;


        public virtual void Init()
        {

            // This is the fallback when no level is loaded, so the table still shows amounts when
            // opened outside a running level.
            long bet = ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel(), LevelScreenView.Instance._CurrentSlotsDefinition._SlotId);
            if (LevelScreenView.Instance._currentLevel != null)
            {
                bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._bet;
            }

            // Worked example: with a bet of 1000, this group shows 100, 200 and 500.
            this.Kategoria1_1.SetValues(bet, 0.1f);
            this.Kategoria1_2.SetValues(bet, 0.2f);
            this.Kategoria1_3.SetValues(bet, 0.5f);


            this.Kategoria2_1.SetValues(bet, 0.2f);
            this.Kategoria2_2.SetValues(bet, 0.5f);
            this.Kategoria2_3.SetValues(bet, 1f);


            this.Kategoria3_1.SetValues(bet, 0.4f);
            this.Kategoria3_2.SetValues(bet, 1f);
            this.Kategoria3_3.SetValues(bet, 2f);

            this.Kategoria4_1.SetValues(bet, 1f);
            this.Kategoria4_2.SetValues(bet, 2f);
            this.Kategoria4_3.SetValues(bet, 4f);

            this.Kategoria5_1.SetValues(bet, 2f);
            this.Kategoria5_2.SetValues(bet, 3f);
            this.Kategoria5_3.SetValues(bet, 5f);

        }



    }
}
