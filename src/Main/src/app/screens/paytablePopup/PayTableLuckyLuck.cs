/*
 * Fills the LuckyLuck slot's pay table for the current bet. The bet is the player's maximum for
 * their level on the current slot, or the loaded level engine's bet when a level is open. Each
 * entry of four categories gets that bet and a fixed factor, and most factors are below 1.
 * Categories 1 and 2 have three entries, and categories 3 and 4 have four.
 */
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game;
using UnityEngine;

namespace Assets.Main.src.app.screens.paytablePopup {
  public class PayTableLuckyLuck : MonoBehaviour, IPayTable {
    public PayTableWinText Kategoria1_1;
    public PayTableWinText Kategoria1_2;
    public PayTableWinText Kategoria1_3;

    public PayTableWinText Kategoria2_1;
    public PayTableWinText Kategoria2_2;
    public PayTableWinText Kategoria2_3;

    public PayTableWinText Kategoria3_1;
    public PayTableWinText Kategoria3_2;
    public PayTableWinText Kategoria3_3;
    public PayTableWinText Kategoria3_4;

    public PayTableWinText Kategoria4_1;
    public PayTableWinText Kategoria4_2;
    public PayTableWinText Kategoria4_3;
    public PayTableWinText Kategoria4_4;

    #region IPayTable

    public virtual void Init() {
      // This fallback bet only applies while no level object is loaded.
      long bet = ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel(), LevelScreenView.Instance._CurrentSlotsDefinition._SlotId);
      if (LevelScreenView.Instance._currentLevel != null) {
        // When a level is open, its engine's bet replaces the fallback.
        bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._bet;
      }

      // These factors are fractions of the bet passed as floats. Category 2 doubles category 1 at
      // every step: 0.2, 0.4 and 0.8 against 0.1, 0.2 and 0.4.
      Kategoria1_1.SetValues(bet, 0.1f);
      Kategoria1_2.SetValues(bet, 0.2f);
      Kategoria1_3.SetValues(bet, 0.4f);

      Kategoria2_1.SetValues(bet, 0.2f);
      Kategoria2_2.SetValues(bet, 0.4f);
      Kategoria2_3.SetValues(bet, 0.8f);

      // The four-entry categories end above 1, at 1.5 and 2, the largest factors in this table.
      Kategoria3_1.SetValues(bet, 0.1f);
      Kategoria3_2.SetValues(bet, 0.3f);
      Kategoria3_3.SetValues(bet, 0.6f);
      Kategoria3_4.SetValues(bet, 1.5f);

      Kategoria4_1.SetValues(bet, 0.2f);
      Kategoria4_2.SetValues(bet, 0.5f);
      Kategoria4_3.SetValues(bet, 1);
      Kategoria4_4.SetValues(bet, 2);
    }

    #endregion
  }
}
