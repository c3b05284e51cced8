/*
 * Level-up popup that shows the new level, the reward, the doubled reward and the max bet, then
 * pays the reward once. The close button pays the normal amount directly. The double button plays
 * a rewarded ad and pays the doubled amount in its callback. GetReward animates coins to the top
 * bar and slides the panel away. After 1.5 s it closes all popups and reports LevelUpComplete to
 * LevelEngine. In auto-test mode, or while an auto spin is waiting, Init schedules an automatic
 * close click.
 */
namespace Assets.Main.src.app.screens.levleUpPopup
{
    using Assets.External_Assets.Utils;
    using Assets.External_Assets.Utils.time;
    using Assets.Main.src.app.components;
    using Assets.Main.src.app.components.ads;
    using Assets.Main.src.app.definitions;
    using Assets.Main.src.app.model;
    using Assets.Main.src.app.screens.components;
    using Assets.Main.src.app.screens.levelScreen;
    using Assets.Main.src.game;
    using Assets.Main.src.game.components.simulator;
    using DG.Tweening;
    using System.Reflection;
    using UnityEngine;
    using UnityEngine.UI;

    public class LevelUpPopupView : ScreenView {
        public GameObject DoubleButtonSipka;
        public GameObject Panel;

        public Button CloseButton;
        public Button DoubleButton;

        public Text LevelText;
        public Text CreditsText;
        public Text MaxBetText;
        public Text DoubleText;

        public GameObject PositionNormalCoin;
        public GameObject PositionDoubleCoin;

        public AnimationBasic AnimationBasic;

        /// <summary>
        /// False from Init until a reward is granted. It is both the one-shot payout guard and the
        /// value CanClose returns.
        /// </summary>
        private bool m_CanClose;

        protected override void Awake() {
            base.Awake();
            CloseButton.onClick.AddListener(NormalButtonClick);
            DoubleButton.onClick.AddListener(DoubleButtonClick);
        }

        private void NormalButtonClick() {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            AnalyticsWrapper.TrackButtonClick(this.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);

            // Cancels the automatic click scheduled in Init so it cannot fire later.
            CallBackManager.Instance.RemoveCallBack(NormalButtonClick);

            CloseButton.interactable = false;
            GetReward(false);
        }

        private void DoubleButtonClick() {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            AnalyticsWrapper.TrackButtonClick(this.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);

            // The pending auto-close is cancelled here too, so it cannot pay the normal reward
            // while the ad is playing.
            CallBackManager.Instance.RemoveCallBack(NormalButtonClick);

            DoubleButton.interactable = false;
            AdsController.Instance.ShowRewarded(() => GetReward(true));
        }

        private void GetReward(bool doubleReward) {
            // Any later call, such as an auto-close after a manual click, returns without paying
            // again.
            if(this.m_CanClose) {
                return;
            }
            this.m_CanClose = true;
            this.CloseButton.interactable = false;
            this.DoubleButton.interactable = false;

            if(LevelScreenView.Instance != null && LevelScreenView.Instance._currentLevel != null) {
                // The max bet in the running level is refreshed, because Init shows it as a value
                // that depends on player level.
                LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>().SetMaxBet();
            }

            if(doubleReward) {
                // The reward is multiplied by LEVEL_UP_DOUBLE and truncated to long, which is the
                // same amount Init shows in DoubleText.
                AnalyticsWrapper.ReportLevelUpReward((long)(ProfileHelper.LastLevelUpInfo.LevelUpReward * AllDefinitions.LEVEL_UP_DOUBLE));

                EffectHelper.Instance.AddSoftCurrencyAnimated((long)(ProfileHelper.LastLevelUpInfo.LevelUpReward * AllDefinitions.LEVEL_UP_DOUBLE), PositionDoubleCoin.transform.position, ListaTopScript.Instace.GetCoinPosition(), "DEFAULT", 1f);

            } else {
                AnalyticsWrapper.ReportLevelUpReward(ProfileHelper.LastLevelUpInfo.LevelUpReward);

                EffectHelper.Instance.AddSoftCurrencyAnimated(ProfileHelper.LastLevelUpInfo.LevelUpReward, PositionNormalCoin.transform.position, ListaTopScript.Instace.GetCoinPosition(), "DEFAULT", 1f);
            }

            Sequence seq = DOTween.Sequence();

            // The panel stays in place for 1 s, then slides up 800 units over 0.5 s. The callback
            // at 1.5 s runs as the slide ends.
            seq.Insert(1f, Panel.transform.DOLocalMoveY(800f, 0.5f).SetEase(Ease.Linear));
            seq.InsertCallback(1.5f, () => {
                ScreenHolder.Instance.CloseAllPopups();

                if(!doubleReward) {
                    // An interstitial is shown only when the player did not just watch the
                    // rewarded ad.
                    AdsController.Instance.ShowIntersticial("ZONE_DEFAULT");
                }

                LevelEngine.Instance.LevelUpComplete();
            });
        }

        public override void NavigationBackClicked() {
            // Back acts as the close button only while that button is visible and still
            // interactable.
            if(this.CloseButton.gameObject.activeSelf) {
                if(!this.CloseButton.interactable) {
                    return;
                }
                NormalButtonClick();
            }
        }

        public override bool CanClose() {
            return m_CanClose;
        }

        public override void FadeIn() {
            SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);

            Panel.transform.localPosition = new Vector3(0, 0, 0);
            Panel.transform.localScale = new Vector3(0f, 0f, 0f);

            Panel.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).OnComplete(FadeInComplete).SetEase(Ease.OutBack);

        }

        private void FadeInComplete() {

        }

        public override void Init(params object[] initParams) {
            base.Init();

            AnalyticsWrapper.TrackLevelUp();

            this.m_CanClose = false;

            this.LevelText.text = ProfileHelper.GetPlayerLevel().ToString();
            this.CreditsText.text = StringHelper.FormatCurrency(ProfileHelper.LastLevelUpInfo.LevelUpReward);
            this.DoubleText.text = StringHelper.FormatCurrency((long)(ProfileHelper.LastLevelUpInfo.LevelUpReward * AllDefinitions.LEVEL_UP_DOUBLE));
            // Max bet for the current player level on the slot currently open in LevelScreenView.
            this.MaxBetText.text = StringHelper.FormatCurrency(ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel(), LevelScreenView.Instance._CurrentSlotsDefinition._SlotId));

            this.CloseButton.gameObject.SetActive(true);
            this.CloseButton.interactable = true;
            this.DoubleButton.interactable = true;
            // The double button is shown only when a rewarded ad is ready.
            this.DoubleButton.gameObject.SetActive(AdsController.Instance.IsReadyAny(EAdType.Rewarded));
            this.AnimationBasic.PlayOnIndex(0);

            // Auto-closes after 2 s in auto-test mode, or after 8 s when the level is waiting to
            // start an auto spin.
            if(LevelEngineBoss.Instance.IS_AUTO_TEST_MODE) {
                CallBackManager.Instance.AddCallBack(2f, NormalButtonClick);
            } else if(LevelEngine.Instance._isWaitingToStartAutoSpin) {
                CallBackManager.Instance.AddCallBack(8f, NormalButtonClick);
            }
        }
    }
}
