using Assets.Main.src.game.components;

namespace Assets.Main.src.app.model
{
    /// <summary>
    /// What screens, popups and the bottom bar call on the slot engine of the open level
    /// (found on the level prefab's root with GetComponent).
    /// </summary>
    public interface ILevelEngine
    {
        ListaBotScript ListaBot { get; set; }

        long _bet { get; set; }
        long _currentWin { get; set; }
        long _totalWin { get; set; }
        bool _isWaitingToStartAutoSpin { get; set; }

        void Init();
        void SpinButtonClick();
        void StartAutoSpin();
        void StopAutoSpin(bool autoStartAfterAction = false);
        void SetMaxBet();
        void BigWinComplete();
        void DoubleUpComplete();
        void ShowWinAnimationComplete(long lastWinCredits);
        void RateUsComplete();
        void PiggyClosedComplete();
        void LevelUpComplete();
        void LevelUpUnlockSlotComplete();
        void RefreshButtons();
        void RefreshTimeScale(bool isFastMode = false);
    }
}
