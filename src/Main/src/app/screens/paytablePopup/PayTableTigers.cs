/*
 * Fills a pay table of twenty-four bet-scaled labels and also shows a jackpot and its progress
 * counter. Init picks the bet from the player's level maximum, or from the loaded level engine's
 * bet when a level exists. Groups 1–4 have three labels and groups 5–7 have four. Each label gets
 * the bet and a fixed multiplier, some of them fractional. The jackpot amount and the counter are
 * read from UserModel's profile rather than computed from the bet.
 */
using UnityEngine;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game;
using DG.Tweening;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.paytablePopup
{
    public class PayTableTigers : MonoBehaviour, IPayTable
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
        public PayTableWinText Kategoria5_4;
        public PayTableWinText Kategoria6_1;
        public PayTableWinText Kategoria6_2;
        public PayTableWinText Kategoria6_3;
        public PayTableWinText Kategoria6_4;
        public PayTableWinText Kategoria7_1;
        public PayTableWinText Kategoria7_2;
        public PayTableWinText Kategoria7_3;
        public PayTableWinText Kategoria7_4;

        public Text JackPotText;
        public Text JackPotCounterText;


        public virtual void Init()
        {

            // This is the level-based default, replaced below when a level is loaded.
            long bet = ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel(), LevelScreenView.Instance._CurrentSlotsDefinition._SlotId);
            if (LevelScreenView.Instance._currentLevel != null)
            {
                bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._bet;
            }

            // Half-bet multipliers truncate in SetValues: a bet of 333 shows $166, $333 and $666
            // here.
            this.Kategoria1_1.SetValues(bet, 0.5f);
            this.Kategoria1_2.SetValues(bet, 1f);
            this.Kategoria1_3.SetValues(bet, 2f);

            this.Kategoria2_1.SetValues(bet, 0.5f);
            this.Kategoria2_2.SetValues(bet, 1f);
            this.Kategoria2_3.SetValues(bet, 2f);

            this.Kategoria3_1.SetValues(bet, 1f);
            this.Kategoria3_2.SetValues(bet, 2f);
            this.Kategoria3_3.SetValues(bet, 3f);

            this.Kategoria4_1.SetValues(bet, 1f);
            this.Kategoria4_2.SetValues(bet, 2f);
            this.Kategoria4_3.SetValues(bet, 3f);

            // From this group onward each row has a fourth label.
            this.Kategoria5_1.SetValues(bet, 1f);
            this.Kategoria5_2.SetValues(bet, 2f);
            this.Kategoria5_3.SetValues(bet, 3f);
            this.Kategoria5_4.SetValues(bet, 4f);

            this.Kategoria6_1.SetValues(bet, 1f);
            // With a bet of 1000, 2.5 gives $2,500, while a bet of 333 gives 832.5, shown as $832.
            this.Kategoria6_2.SetValues(bet, 2.5f);
            this.Kategoria6_3.SetValues(bet, 4f);
            this.Kategoria6_4.SetValues(bet, 6f);


            this.Kategoria7_1.SetValues(bet, 1f);
            this.Kategoria7_2.SetValues(bet, 3f);
            this.Kategoria7_3.SetValues(bet, 6f);
            this.Kategoria7_4.SetValues(bet, 8f);

            // The "#,##0" format groups thousands and drops decimals, so 1234567 shows as
            // $1,234,567 with the current culture's group separator.
            JackPotText.text = string.Format("${0:#,##0}", UserModel.Instance.UserProfileVo.TigersJackpot);
            // The 20 is fixed text, so a counter of 7 reads "7/20" whatever the stored value is.
            JackPotCounterText.text = UserModel.Instance.UserProfileVo.TigersJackpotCounter + "/20";
        }



    }
}
