/*
 * Fills the ChipRunner pay table for the current bet. Init picks the bet the same way as the other
 * pay tables and passes it, with a fixed factor, to each symbol's text. It then writes wheel prize
 * texts by multiplying the bet by a fixed list of factors and formatting each result as a short
 * dollar amount.
 */
using System.Collections.Generic;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.paytablePopup {
  public class PayTableChipRunner : MonoBehaviour, IPayTable {
    /// <summary>
    /// The 12 wheel factors match KolesoTexts by index, so that list must hold at least 12 texts or
    /// the loop below runs out of range.
    /// </summary>
    private readonly List<int> _multipliers = new List<int>() {
      40, 10, 20, 30,
      5, 15, 30, 15, 5,
      30, 20, 10
    };

    public PayTableWinText Ceresna;
    public PayTableWinText Hruska;
    public PayTableWinText Zvonec;
    public PayTableWinText Sedma;
    public PayTableWinText BlueChip;
    public PayTableWinText RedChip;
    public PayTableWinText Slivka;
    public PayTableWinText Melon;
    public PayTableWinText Bar;

    public List<Text> KolesoTexts = new List<Text>();

    #region IPayTable

    public virtual void Init() {
      long bet = ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel(), LevelScreenView.Instance._CurrentSlotsDefinition._SlotId);
      if (LevelScreenView.Instance._currentLevel != null) {
        // When a level is loaded, its engine's chosen bet replaces the maximum bet looked up for
        // the player's level.
        bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._bet;
      }

      Ceresna.SetValues(bet, 8);
      Hruska.SetValues(bet, 12);
      Zvonec.SetValues(bet, 16);
      Sedma.SetValues(bet, 60);

      BlueChip.SetValues(bet, 2);
      RedChip.SetValues(bet, 2);

      Slivka.SetValues(bet, 8);
      Melon.SetValues(bet, 20);

      Bar.SetValues(bet, 40);

      for (var i = 0; i < _multipliers.Count; i++) {
        // The product is a long. For example, a bet of 500 and a factor of 40 give 20000, which is
        // then shortened for display.
        long mult = bet * _multipliers[i];
        // Every wheel text gets a "$" prefix before the shortened number.
        KolesoTexts[i].text = string.Format("${0}", StringHelper.FormatNumberToShortString(mult));
      }
    }

    #endregion
  }
}
