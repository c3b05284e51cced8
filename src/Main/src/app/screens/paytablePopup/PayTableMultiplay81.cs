/*
 * Shows seven symbol payouts, two labels each, as the current bet times a fixed multiplier. Init
 * chooses the bet the same way as the other pay tables: the level-based maximum, replaced by the
 * loaded level engine's bet when there is one.
 */
using UnityEngine;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game;
using DG.Tweening;

namespace Assets.Main.src.app.screens.paytablePopup
{
    public class PayTableMultiplay81 : MonoBehaviour, IPayTable
    {
        public PayTableWinText Ceresna1;
        public PayTableWinText Ceresna2;
        public PayTableWinText Citron1;
        public PayTableWinText Citron2;
        public PayTableWinText Pomaranc1;
        public PayTableWinText Pomaranc2;
        public PayTableWinText Slivka1;
        public PayTableWinText Slivka2;
        public PayTableWinText Hrozno1;
        public PayTableWinText Hrozno2;
        public PayTableWinText Melon1;
        public PayTableWinText Melon2;
        public PayTableWinText Sedma1;
        public PayTableWinText Sedma2;

        public virtual void Init()
        {

            // The level engine's _bet overrides this value whenever a level object exists.
            long bet = ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel(), LevelScreenView.Instance._CurrentSlotsDefinition._SlotId);
            if (LevelScreenView.Instance._currentLevel != null)
            {
                bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._bet;
            }


            // Every pair here uses doubling multipliers: 1/2, 2/4 or 5/10. With a bet of 250,
            // Sedma shows $1,250 and $2,500.
            this.Ceresna1.SetValues(bet, 1f);
            this.Ceresna2.SetValues(bet, 2f);

            this.Citron1.SetValues(bet, 1f);
            this.Citron2.SetValues(bet, 2f);

            this.Pomaranc1.SetValues(bet, 1f);
            this.Pomaranc2.SetValues(bet, 2f);

            this.Slivka1.SetValues(bet, 1f);
            this.Slivka2.SetValues(bet, 2f);


            this.Hrozno1.SetValues(bet, 2f);
            this.Hrozno2.SetValues(bet, 4f);

            this.Melon1.SetValues(bet, 2f);
            this.Melon2.SetValues(bet, 4f);

            this.Sedma1.SetValues(bet, 5f);
            this.Sedma2.SetValues(bet, 10f);


        }



    }
}
