/*
 * Fills the Hunters slot's pay table for the current bet. Init takes the player's maximum bet for
 * their level on the current slot, or the loaded level engine's bet when a level is open. It then
 * hands that bet with a fixed factor to each entry of seven categories. The first five categories
 * have three entries and the last two have four. All fields must be assigned in the scene.
 */
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game;
using UnityEngine;

namespace Assets.Main.src.app.screens.paytablePopup {
  public class PayTableHunters : MonoBehaviour, IPayTable {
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

    public PayTableWinText Kategoria6_1;
    public PayTableWinText Kategoria6_2;
    public PayTableWinText Kategoria6_3;
    public PayTableWinText Kategoria6_4;

    public PayTableWinText Kategoria7_1;
    public PayTableWinText Kategoria7_2;
    public PayTableWinText Kategoria7_3;
    public PayTableWinText Kategoria7_4;

    #region IPayTable

    public virtual void Init() {
      // This is the fallback bet for when no level object is loaded, based on player level and
      // slot id.
      long bet = ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel(), LevelScreenView.Instance._CurrentSlotsDefinition._SlotId);
      if (LevelScreenView.Instance._currentLevel != null) {
        // An open level overrides the fallback, so the table reflects the bet currently in use.
        bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._bet;
      }

      // Within a category the suffix orders the entries from the lowest factor to the highest.
      // Categories 1 and 2 share the factors 0.5, 1 and 2.
      Kategoria1_1.SetValues(bet, 0.5f);
      Kategoria1_2.SetValues(bet, 1);
      Kategoria1_3.SetValues(bet, 2);

      Kategoria2_1.SetValues(bet, 0.5f);
      Kategoria2_2.SetValues(bet, 1);
      Kategoria2_3.SetValues(bet, 2);

      Kategoria3_1.SetValues(bet, 1);
      Kategoria3_2.SetValues(bet, 2);
      Kategoria3_3.SetValues(bet, 3);

      Kategoria4_1.SetValues(bet, 2);
      Kategoria4_2.SetValues(bet, 3);
      Kategoria4_3.SetValues(bet, 4);

      Kategoria5_1.SetValues(bet, 3);
      Kategoria5_2.SetValues(bet, 5);
      Kategoria5_3.SetValues(bet, 6);

      // Categories 6 and 7 have a fourth entry. Category 7 tops the table with factors from 5 up
      // to 20.
      Kategoria6_1.SetValues(bet, 3);
      Kategoria6_2.SetValues(bet, 4);
      Kategoria6_3.SetValues(bet, 6);
      Kategoria6_4.SetValues(bet, 8);

      Kategoria7_1.SetValues(bet, 5);
      Kategoria7_2.SetValues(bet, 10);
      Kategoria7_3.SetValues(bet, 15);
      Kategoria7_4.SetValues(bet, 20);
    }

    #endregion
  }
}
