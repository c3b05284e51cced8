/*
 * Fills the Books slot's pay table with payouts for the current bet. Init picks one bet and hands
 * it, with a fixed factor per entry, to every pay-line text, grouped by symbol. The bet defaults
 * to the player's maximum bet for their level on the current slot. It is replaced by the bet of
 * the level engine whenever a level is loaded. Every field must be assigned in the scene before
 * Init runs.
 */
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game;
using UnityEngine;

namespace Assets.Main.src.app.screens.paytablePopup {
  public class PayTableBooks : MonoBehaviour, IPayTable {
    public PayTableWinText JQDesina1;
    public PayTableWinText JQDesina2;
    public PayTableWinText JQDesina3;

    public PayTableWinText AK1;
    public PayTableWinText AK2;
    public PayTableWinText AK3;

    public PayTableWinText Scarabeus1;
    public PayTableWinText Scarabeus2;
    public PayTableWinText Scarabeus3;
    public PayTableWinText Scarabeus4;

    public PayTableWinText Vtak1;
    public PayTableWinText Vtak2;
    public PayTableWinText Vtak3;
    public PayTableWinText Vtak4;

    public PayTableWinText Sfinga1;
    public PayTableWinText Sfinga2;
    public PayTableWinText Sfinga3;
    public PayTableWinText Sfinga4;

    public PayTableWinText Typek1;
    public PayTableWinText Typek2;
    public PayTableWinText Typek3;
    public PayTableWinText Typek4;

    public PayTableWinText Kniha1;
    public PayTableWinText Kniha2;
    public PayTableWinText Kniha3;

    private void Awake() {
    }

    #region IPayTable

    public virtual void Init() {
      // This is the fallback bet, looked up from the player's level and the slot id of the current
      // slot definition.
      long bet = ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel(), LevelScreenView.Instance._CurrentSlotsDefinition._SlotId);
      if (LevelScreenView.Instance._currentLevel != null) {
        // When a level is open, the pay table shows the bet actually chosen in that level, not the
        // maximum allowed.
        bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._bet;
      }

      // In each symbol group the numeric suffix orders the entries, and the factor rises with it,
      // here 0.5, 1 and 3.
      JQDesina1.SetValues( bet, 0.5f );
      JQDesina2.SetValues( bet, 1 );
      JQDesina3.SetValues( bet, 3 );

      AK1.SetValues( bet, 0.5f );
      AK2.SetValues( bet, 2 );
      AK3.SetValues( bet, 5 );

      // Four-entry groups get a fourth, higher factor, here 10.
      Scarabeus1.SetValues( bet, 0.5f );
      Scarabeus2.SetValues( bet, 1 );
      Scarabeus3.SetValues( bet, 3 );
      Scarabeus4.SetValues( bet, 10 );

      Vtak1.SetValues( bet, 0.5f );
      Vtak2.SetValues( bet, 1 );
      Vtak3.SetValues( bet, 3 );
      Vtak4.SetValues( bet, 10 );

      Sfinga1.SetValues( bet, 0.5f );
      Sfinga2.SetValues( bet, 2 );
      Sfinga3.SetValues( bet, 5 );
      Sfinga4.SetValues( bet, 15 );

      Typek1.SetValues( bet, 1 );
      Typek2.SetValues( bet, 3 );
      Typek3.SetValues( bet, 10 );
      Typek4.SetValues( bet, 20 );

      // This group has the largest factors in this table, 2, 20 and 50, so its entries show the
      // biggest payouts for any bet.
      Kniha1.SetValues( bet, 2 );
      Kniha2.SetValues( bet, 20 );
      Kniha3.SetValues( bet, 50 );
    }

    #endregion
  }
}
