/*
 * Fills the JokerStrong slot's pay table for the current bet. Init resolves the bet from the
 * player's maximum for their level on the current slot, and uses the loaded level engine's bet
 * instead when a level is open. Each entry of eight categories then gets that bet and a fixed
 * factor. Category 1 has four entries and the rest have three. Every field has to be assigned in
 * the scene for Init to complete.
 */
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game;
using UnityEngine;

namespace Assets.Main.src.app.screens.paytablePopup {
  public class PayTableJokerStrong : MonoBehaviour, IPayTable {
    public PayTableWinText Kategoria1_1;
    public PayTableWinText Kategoria1_2;
    public PayTableWinText Kategoria1_3;
    public PayTableWinText Kategoria1_4;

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

    public PayTableWinText Kategoria7_1;
    public PayTableWinText Kategoria7_2;
    public PayTableWinText Kategoria7_3;

    public PayTableWinText Kategoria8_1;
    public PayTableWinText Kategoria8_2;
    public PayTableWinText Kategoria8_3;

    #region IPayTable

    public virtual void Init() {
      // The fallback bet comes from the player's level and the current slot id.
      long bet = ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel(), LevelScreenView.Instance._CurrentSlotsDefinition._SlotId);
      if (LevelScreenView.Instance._currentLevel != null) {
        // A loaded level replaces the fallback with its engine's current bet.
        bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._bet;
      }

      // Only category 1 has a fourth entry. Its factors run 1, 2, 5 and 10.
      Kategoria1_1.SetValues(bet, 1);
      Kategoria1_2.SetValues(bet, 2);
      Kategoria1_3.SetValues(bet, 5);
      Kategoria1_4.SetValues(bet, 10);

      // Categories 2 to 4 share the factors 2, 5 and 10, so their entries show equal amounts for a
      // given bet.
      Kategoria2_1.SetValues(bet, 2);
      Kategoria2_2.SetValues(bet, 5);
      Kategoria2_3.SetValues(bet, 10);

      Kategoria3_1.SetValues(bet, 2);
      Kategoria3_2.SetValues(bet, 5);
      Kategoria3_3.SetValues(bet, 10);

      Kategoria4_1.SetValues(bet, 2);
      Kategoria4_2.SetValues(bet, 5);
      Kategoria4_3.SetValues(bet, 10);

      Kategoria5_1.SetValues(bet, 5);
      Kategoria5_2.SetValues(bet, 10);
      Kategoria5_3.SetValues(bet, 20);

      Kategoria6_1.SetValues(bet, 5);
      Kategoria6_2.SetValues(bet, 10);
      Kategoria6_3.SetValues(bet, 20);

      // Category 7 has the highest factors here, reaching 100 times the bet factor scale at its
      // third entry.
      Kategoria7_1.SetValues(bet, 10);
      Kategoria7_2.SetValues(bet, 40);
      Kategoria7_3.SetValues(bet, 100);

      // Category 8 uses 2, 10 and 20, a different curve from categories 5 and 6, which use 5, 10
      // and 20.
      Kategoria8_1.SetValues(bet, 2);
      Kategoria8_2.SetValues(bet, 10);
      Kategoria8_3.SetValues(bet, 20);
    }

    #endregion
  }
}
