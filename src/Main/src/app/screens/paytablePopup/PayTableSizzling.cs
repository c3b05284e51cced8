/*
 * Shows the payout labels for eight symbols: Ceresna has four, and the other seven have three
 * each. Init picks the bet from the player's level maximum, or from the loaded level engine's bet
 * when a level exists, and passes it with an integer multiplier to every label. The integers
 * convert to float for PayTableWinText.SetValues, so each label shows the bet times a whole
 * number. The empty Awake does nothing.
 */
using UnityEngine;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game;
using DG.Tweening;

namespace Assets.Main.src.app.screens.paytablePopup
{
    public class PayTableSizzling : MonoBehaviour, IPayTable
    {
        public PayTableWinText Ceresna1;
        public PayTableWinText Ceresna2;
        public PayTableWinText Ceresna3;
        public PayTableWinText Ceresna4;

        public PayTableWinText Hrozno1;
        public PayTableWinText Hrozno2;
        public PayTableWinText Hrozno3;

        public PayTableWinText Pomaranc1;
        public PayTableWinText Pomaranc2;
        public PayTableWinText Pomaranc3;

        public PayTableWinText Scatter1;
        public PayTableWinText Scatter2;
        public PayTableWinText Scatter3;

        public PayTableWinText Sedma1;
        public PayTableWinText Sedma2;
        public PayTableWinText Sedma3;

        public PayTableWinText Citron1;
        public PayTableWinText Citron2;
        public PayTableWinText Citron3;

        public PayTableWinText Slivka1;
        public PayTableWinText Slivka2;
        public PayTableWinText Slivka3;

        public PayTableWinText Melon1;
        public PayTableWinText Melon2;
        public PayTableWinText Melon3;


        private void Awake()
        {
        
        }

        public virtual void Init()
        {

            // This is the fallback value, used only when no level object is loaded.
            long bet = ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel(), LevelScreenView.Instance._CurrentSlotsDefinition._SlotId);
            if (LevelScreenView.Instance._currentLevel != null)
            {
                bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._bet;
            }

            // Ceresna is the only symbol with a fourth label. With a bet of 500 its labels read
            // $500, $1,000, $2,500 and $5,000.
            this.Ceresna1.SetValues(bet, 1);
            this.Ceresna2.SetValues(bet, 2);
            this.Ceresna3.SetValues(bet, 5);
            this.Ceresna4.SetValues(bet, 10);

            this.Hrozno1.SetValues(bet, 5);
            this.Hrozno2.SetValues(bet, 10);
            this.Hrozno3.SetValues(bet, 20);

            this.Pomaranc1.SetValues(bet, 2);
            this.Pomaranc2.SetValues(bet, 5);
            this.Pomaranc3.SetValues(bet, 10);

            // Scatter is filled in the same way as the other symbols, as a plain multiple of the
            // bet.
            this.Scatter1.SetValues(bet, 2);
            this.Scatter2.SetValues(bet, 10);
            this.Scatter3.SetValues(bet, 20);

            // Sedma carries the largest multipliers in this table. A bet of 500 gives $5,000,
            // $20,000 and $50,000.
            this.Sedma1.SetValues(bet, 10);
            this.Sedma2.SetValues(bet, 40);
            this.Sedma3.SetValues(bet, 100);

            this.Citron1.SetValues(bet, 2);
            this.Citron2.SetValues(bet, 5);
            this.Citron3.SetValues(bet, 10);

            this.Slivka1.SetValues(bet, 2);
            this.Slivka2.SetValues(bet, 5);
            this.Slivka3.SetValues(bet, 10);

            this.Melon1.SetValues(bet, 5);
            this.Melon2.SetValues(bet, 10);
            this.Melon3.SetValues(bet, 20);

        }



    }
}
