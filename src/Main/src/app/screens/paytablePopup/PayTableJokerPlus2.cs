/*
 * Fills the JokerPlus2 slot's pay table for the current bet. The bet is the player's maximum for
 * their level on this slot, replaced by the loaded level engine's bet when a level is open. Eight
 * categories each get two entries, and every entry receives that bet and a fixed factor.
 */
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game;
using UnityEngine;

namespace Assets.Main.src.app.screens.paytablePopup {
  public class PayTableJokerPlus2 : MonoBehaviour, IPayTable {
    public PayTableWinText Kategoria1_1;
    public PayTableWinText Kategoria1_2;

    public PayTableWinText Kategoria2_1;
    public PayTableWinText Kategoria2_2;

    public PayTableWinText Kategoria3_1;
    public PayTableWinText Kategoria3_2;

    public PayTableWinText Kategoria4_1;
    public PayTableWinText Kategoria4_2;

    public PayTableWinText Kategoria5_1;
    public PayTableWinText Kategoria5_2;

    public PayTableWinText Kategoria6_1;
    public PayTableWinText Kategoria6_2;

    public PayTableWinText Kategoria7_1;
    public PayTableWinText Kategoria7_2;

    public PayTableWinText Kategoria8_1;
    public PayTableWinText Kategoria8_2;

    #region IPayTable

    public virtual void Init() {
      // This fallback bet is only used when no level object is loaded.
      long bet = ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel(), LevelScreenView.Instance._CurrentSlotsDefinition._SlotId);
      if (LevelScreenView.Instance._currentLevel != null) {
        // The open level's own bet takes priority, so the shown payouts match what a spin would
        // use.
        bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._bet;
      }

      // In every category the second factor is 1.5 times the first, for example 1 and 1.5, or 20
      // and 30 in category 8.
      Kategoria1_1.SetValues(bet, 1);
      Kategoria1_2.SetValues(bet, 1.5f);

      Kategoria2_1.SetValues(bet, 1);
      Kategoria2_2.SetValues(bet, 1.5f);

      Kategoria3_1.SetValues(bet, 1);
      Kategoria3_2.SetValues(bet, 1.5f);

      Kategoria4_1.SetValues(bet, 1);
      Kategoria4_2.SetValues(bet, 1.5f);

      // Categories 5 to 8 step up from the first four: 4/6, 4/6, 6/9 and 20/30.
      Kategoria5_1.SetValues(bet, 4);
      Kategoria5_2.SetValues(bet, 6);

      Kategoria6_1.SetValues(bet, 4);
      Kategoria6_2.SetValues(bet, 6);

      Kategoria7_1.SetValues(bet, 6);
      Kategoria7_2.SetValues(bet, 9);

      Kategoria8_1.SetValues(bet, 20);
      Kategoria8_2.SetValues(bet, 30);
    }

    #endregion
  }
}
