/*
 * Drives the top bar: the soft-currency counter with its coin pulse, the level number and level-up
 * header, the timed special-offer button, the piggy-bank icon, the daily gift marker and one-shot
 * tutorial hints. Awake publishes the static Instace and wires the buttons and manager signals.
 * Start fills in the initial values and subscribes to profile signals plus a recurring offer
 * refresh. Balance changes arrive through the balance signal or AddSoftVirutalCurrency and meet in
 * SetVirtualCurrency, which animates the text while Update eases the coin back after each pulse.
 * Tutorial progress lives in the saved profile's TutorialListaTopStep: a new offer moves it from 0
 * to 1, and closing a piggy popup moves it from 1 to 2.
 */
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.time;
using Assets.Main.src.app.components;
using Assets.Main.src.app.components.ads;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.app.specialOffer;
using Assets.Main.src.game;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.components
{
    public class ListaTopScript : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so each new instance overwrites it.
        /// </summary>
        public static ListaTopScript Instace;

        public LevelBarScript LevelBarScrip;
		
		public Button MenuButton;
		public Button BackButton;
        public DynamicMaterialAnimator CurrencyCoin;
        public Text _VirtualCurrencyText;
        public Button BuyCreditsButton;
        public Button BuyCredits2Button;
        public Button PigyButton;
        public Button SpecialOffer;
        public Text TimerTextButton;
        public GameObject _AletGlow;
        public InfiniteMove _SpecialOfferInfiniteMove;
        public GameObject _TutorialInfo;
        public GameObject _Gift;
        
        /// <summary>
        /// Value the counter currently shows. It can lag the profile balance while coin animations
        /// add to it piece by piece through AddSoftVirutalCurrency.
        /// </summary>
        private long m_VirtualCurrency = 0;

        /// <summary>
        /// Earliest Time.time at which the coin may pulse again. SetVirtualCurrency moves it 0.07
        /// later after each pulse, so rapid changes don't restart the pulse every frame.
        /// </summary>
        private float m_MinimalTimeUp;

        [Header("Skin")]
        public Image _BG;
        public Sprite _TexBGLevel;
        public Sprite _TexBGMenu;
        public Image _CoinInfoBar;
        public Sprite _TexCoinInfoBarLevel;
        public Sprite _TexCoinInfoBarMenu;
        public Image _LevelUpBar;
        public Sprite _TexLevelUpBarLevel;
        public Sprite _TexLevelUpBarMenu;

        [Header("Pigy")]
        public PiggyTopListaComponent _PiggyTopListaComponent;

        [Header("Level Up")]
        public GameObject LevelUpMask;
        public Text LevelUpCoinReward;
        public GameObject LevelUpCoinIcon;
        public GameObject LevelUpHeader;
        public GameObject LevelUpInfo;

        /// <summary>
        /// True from ShowLevelUpHeaderAnimation until HideLevelUpHeaderAnimation runs;
        /// RefreshLevelUp reads it to choose between the show path and the hide path.
        /// </summary>
        private bool _LevelUpHeaderActive = false;

        void Awake()
        {
            Instace = this;
             
            // Seeds the pulse gate so the first addition after load can pulse.
            m_MinimalTimeUp = Time.time;
            MenuButton.onClick.AddListener(MenuButtonClick);
            BackButton.onClick.AddListener(BackButtonClick);
            BuyCreditsButton.onClick.AddListener(BuyCreditsButtonClick);
            BuyCredits2Button.onClick.AddListener(BuyCreditsButtonClick);
            SpecialOffer.onClick.AddListener(SpecialOfferButtonClick);
            PigyButton.onClick.AddListener(PigyButtonClick);

            // The shown value starts equal to the profile balance, so AddSoftVirutalCurrency's cap
            // compares against a real total.
            m_VirtualCurrency = ProfileHelper.GetSoftCurrency();

            SpecialOfferManager.Instance.SIGNAL_NEW_TIME_OFFER_AFTER_CLOSE_POPUP.AddListener(CreateNewTimeSpecialOffer);
            
            ScreenHolder.Instance.SIGNAL_CLOSE_POPUP.AddListener(CloseLastPopUp);
            
            // Sets the offer button state right away, before Start registers the recurring
            // refresh.
            RefreshSpecialOffer();
        }

        private void MenuButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick,false);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            ScreenHolder.Instance.ShowScreen("OptionsPopup");
        }

        public void BackButtonClick()
        {
        
            AnalyticsWrapper.TrackSpinEnd("button_back");
        
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);

            StopAutoSpin();

            // When the Back button is not interactable, this handler forwards to
            // LevelEngine.SpinButtonClick instead of leaving for the main menu and showing the
            // interstitial.
            if (!BackButton.interactable)
            {
                LevelEngine.Instance.SpinButtonClick();
            }
            else
            {
                ScreenHolder.Instance.ShowScreen("MainMenuScreen");
                AdsController.Instance.ShowIntersticial("ZONE_BACKBUTTON");
            }
        }

        private void CloseLastPopUp(string screenId, bool actionCloseAll)
        {
            HideTutorialInfo();

            // The second tutorial step fires only when three things hold: the bank is full, the
            // popup just closed was a piggy popup, and step 1 was already reached through the
            // offer tutorial.
            if (PiggyBankHelper.IsPiggyBankFull())
            {
                if (screenId == "PiggyBankEmptyPopup" || screenId == "PiggyBankFullPopup")
                {
                    // tutorial PIGGY    segunda parte
                    if (UserModel.Instance.UserProfileVo.TutorialListaTopStep == 1)
                    {
                        // Arguments are the hint's local X and the time before it hides itself.
                        ShowTutorialInfo(396.92f, 20);
                        // Saving at once keeps this hint from showing again on later popup closes
                        // or sessions.
                        UserModel.Instance.UserProfileVo.TutorialListaTopStep = 2;
                        UserModel.Instance.UserProfileVo.Save();
                    }
                }
            }
        }

        private void CreateNewTimeSpecialOffer()
        {
            RefreshSpecialOffer();

            EffectHelper.Instance.ShowParticlesSpecialOfferActivated(SpecialOffer.transform.position);

            // TUTORIAL OFERTA
            if (UserModel.Instance.UserProfileVo.TutorialListaTopStep == 0)
            {
                // Step 0 runs once, the first time a timed offer appears after a popup closes, and
                // moves the tutorial to step 1.
                ShowTutorialInfo(-67.51f, 12);
                UserModel.Instance.UserProfileVo.TutorialListaTopStep = 1;
                UserModel.Instance.UserProfileVo.Save();
            }
        }

        void Start()
        {
            // The text is set directly and the number is also seeded into TextHelper, so later
            // SetNumberWithAnimation calls count from the real balance.
            _VirtualCurrencyText.text = string.Format("{0:#,##0}", ProfileHelper.GetSoftCurrency());
            _VirtualCurrencyText.gameObject.GetComponent<TextHelper>().SetNumber(ProfileHelper.GetSoftCurrency());
            ProfileHelper.SIGNAL_SOFTCURRENCY_BALANCE_CHANGED.AddListener(HandlerSignalSoftCurrencyBallanceChanged);
            ProfileHelper.SIGNAL_USER_PROFILE_CHANGED.AddListener(HandlerSignalUserProfileChanged);

            // Registers RefreshSpecialOffer with CallBackManager at 0.5 so the countdown text and
            // glow keep updating; OnDestroy removes it.
            CallBackManager.Instance.AddUpdate(RefreshSpecialOffer, 0.5f);

            RefreshSpecialOffer();

            // refresh level up
            RefreshLevelUp();

            // The icon state is chosen from whether the bank is full when the bar starts.
            if (PiggyBankHelper.IsPiggyBankFull())
            {
                AnimationPigyFull();
            }
            else
            {
                AnimationNormalStatePigy();
            }
        }

        public Vector3 GetCoinPosition()
        {
            return CurrencyCoin.gameObject.transform.position;
        }

        // refresca la información de la oferta especial
        private void RefreshSpecialOffer()
        {
            // A null id means no timed offer is running, and the button is hidden.
            string id = SpecialOfferManager.Instance.GetFirstIdOfTimeOffer();
            // se esta ejecutando la oferta
            if (id != null)
            {
                // se muestra el botón en el top
                SpecialOffer.gameObject.SetActive(true);

                // At 60 or less remaining, the alert glow turns on and the scroll speed rises from
                // -0.09 to -0.2. Above 60 both return to their calm values, which is why the check
                // runs on every refresh.
                if (SpecialOfferManager.Instance.GetTimeLeftTimeOfferFloat(id) <= 60)
                {
                    _AletGlow.SetActive(true);
                    _SpecialOfferInfiniteMove._OffsetXSpeed = -0.2f;
                }
                else
                {
                    _SpecialOfferInfiniteMove._OffsetXSpeed = -0.09f;

                    _AletGlow.SetActive(false);
                }
                TimerTextButton.text = SpecialOfferManager.Instance.GetTimeLeftTimeOffer(id);
            }
            else
            {
                // se esconde el botón en el top
                SpecialOffer.gameObject.SetActive(false);
            }
        }

        private void SpecialOfferButtonClick()
        {
            SpecialOfferManager.Instance.ShowOfferIfRuning();

            StopAutoSpin();

            // cosas comunes en estos popups.
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
        }

        private void PigyButtonClick()
        {
            StopAutoSpin();
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);

            if (PiggyBankHelper.IsPiggyBankFull())
            {
                ScreenHolder.Instance.ShowScreen("PiggyBankFullPopup");
            }
            else
            {
                ScreenHolder.Instance.ShowScreen("PiggyBankEmptyPopup");
            }
        }

        #region Handlers

        private void BuyCreditsButtonClick()
        {
            StopAutoSpin();
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            ScreenHolder.Instance.ShowScreen("ShopPopup");
        }

        #endregion

        private void StopAutoSpin()
        {
            // Menus have no level loaded, so _currentLevel is null there and there is nothing to
            // stop.
            if (LevelScreenView.Instance._currentLevel != null)
            {
                LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>().StopAutoSpin();
            }
        }

        /// <summary>
        /// Add virtual currency without server check
        /// </summary>
        public void AddSoftVirutalCurrency(long currency)
        {
            // Caps the shown value at the profile balance. With 100 shown and a balance of 150,
            // adding 30 shows 130; adding 80 would reach 180, so 150 is shown instead.
            if (m_VirtualCurrency + currency <= ProfileHelper.GetSoftCurrency())
            {
                m_VirtualCurrency += currency;
                SetVirtualCurrency(m_VirtualCurrency, true);
            }
            else
            {
                SetVirtualCurrency(ProfileHelper.GetSoftCurrency(), true);
            }
        }

        private void HandlerSignalSoftCurrencyBallanceChanged(long valueChange,string currencyDispatcher, bool onlyRealCurrency)
        {
            // Changes flagged as real-currency-only are ignored. A positive change also asks for
            // the coin pulse; a negative one does not.
            if (!onlyRealCurrency)
            {
                SetVirtualCurrency(ProfileHelper.GetSoftCurrency(), valueChange > 0);
            }
        }

        void SetVirtualCurrency(long currency, bool add = false)
        {
            // The coin pulses only for additions and at most once per 0.07: its scale jumps to
            // 1.35 and Update eases it back.
            if (m_MinimalTimeUp < Time.time && add == true)
            {
                CurrencyCoin.ResetBrightnessAnimation();
                CurrencyCoin.ResetShinyAnimation();
                CurrencyCoin.gameObject.transform.localScale = new Vector3(1.35f, 1.35f, 1.35f);
                m_MinimalTimeUp = Time.time + 0.07f;
            }

            // The target is stored at once even though the text takes 0.4 to count up, so the next
            // AddSoftVirutalCurrency call compares against the new value.
            m_VirtualCurrency = currency;
            _VirtualCurrencyText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(currency, 0.4f);
        }

        public void SetSkinMenu()
        {
            _BG.sprite = _TexBGMenu;
            _CoinInfoBar.sprite = _TexCoinInfoBarMenu;
            _LevelUpBar.sprite = _TexLevelUpBarMenu;
        }

        public void SetSkinLevel()
        {
            _BG.sprite = _TexBGLevel;
            _CoinInfoBar.sprite = _TexCoinInfoBarLevel;
            _LevelUpBar.sprite = _TexLevelUpBarLevel;
        }

        public void AnimationNormalStatePigy()
        {
            _PiggyTopListaComponent.AnimationNormalStatePigy();
        }

        public void AnimationAddCoinsToPigy()
        {
            _PiggyTopListaComponent.AnimationAddCoinsToPigy();
        }

        public void AnimationPigyFull()
        {
            _PiggyTopListaComponent.AnimationPigyFull();
        }

        //tutorial
        public void ShowTutorialInfo(float positionX, float duration)
        {
            // The tween below is given _TutorialInfo as its target, so this Kill cancels a
            // previous hint's timer before it can hide the new hint early.
            DOTween.Kill(_TutorialInfo, false);

            _TutorialInfo.SetActive(true);
            // reset position
            _TutorialInfo.transform.localPosition = new Vector3(positionX, _TutorialInfo.transform.localPosition.y, _TutorialInfo.transform.localPosition.z);
            // Start and end X are equal, so nothing moves; the tween only acts as a timer that
            // calls HideTutorialInfo after duration seconds.
            _TutorialInfo.transform.DOLocalMoveX(positionX, duration).SetTarget(_TutorialInfo).OnComplete(HideTutorialInfo);
        }

        //tutorial
        public void HideTutorialInfo()
        {
            // Also called whenever a popup closes, so any hint on screen disappears then.
            DOTween.Kill(_TutorialInfo, false);

            _TutorialInfo.SetActive(false);
        }


        private void HandlerSignalUserProfileChanged()
        {
            RefreshLevelUp();
        }

        private void RefreshLevelUp()
        {
            // The level number is always updated; the bar and header handling depends on
            // _LevelUpHeaderActive.
            LevelBarScrip.LevelText.text = ProfileHelper.GetPlayerLevel().ToString();

            if (_LevelUpHeaderActive)
            {
                // se termino el lvlUp.
                if (!ProfileHelper.LastLevelUpInfo.IsLevelUp)
                {
                    HideLevelUpHeaderAnimation();
                }
            }
            else
            {
                // Here the bar refreshes with false; after a level-up it refreshes with true from
                // the hide animation's completion callback.
                LevelBarScrip.Refresh(false);
                if (ProfileHelper.LastLevelUpInfo.IsLevelUp)
                {
                    ShowLevelUpHeaderAnimation();
                }
            }
        }

        private void ShowLevelUpHeaderAnimation()
        {
            _LevelUpHeaderActive = true;
            DOTween.Kill(LevelUpHeader, false);

            LevelUpHeader.SetActive(true);
            // reset position
            LevelUpHeader.transform.localPosition = new Vector3(-36, 0, 0);
            // The header starts at zero width at X -36. After a 0.8 delay it grows to full width
            // while sliding to X 40 over 0.5.
            LevelUpHeader.transform.localScale = new Vector3(0, 1, 1);

            LevelUpHeader.transform.DOScaleX(1, 0.5f).SetEase(Ease.InOutBack).SetDelay(0.8f);
            LevelUpHeader.transform.DOLocalMoveX(40, 0.5f).SetEase(Ease.InOutBack).SetDelay(0.8f);

        }

        private void HideLevelUpHeaderAnimation()
        {
            DOTween.Kill(LevelUpHeader, false);
            
            // The bar is emptied at once and only refilled by Refresh(true) after the header has
            // slid out.
            LevelBarScrip.ProgressBar.fillAmount = 0;
            LevelUpHeader.transform.DOScaleX(0, 0.5f).SetEase(Ease.InExpo);
            LevelUpHeader.transform.DOLocalMoveX(-44, 0.5f).SetEase(Ease.InExpo).OnComplete(()=>
            {
                LevelUpHeader.SetActive(false);
                LevelBarScrip.Refresh(true);
            });
            
            // Cleared while the 0.5 hide tween is still running, so the flag already reads hidden
            // while the header is sliding out.
            _LevelUpHeaderActive = false;
        }

        public void AnimateLevelUpReward()
        {
            DOTween.Kill(LevelUpMask, false);

            // The mask slides from Y 90 down to 36 over 0.6. The reward coins then fly to the
            // counter, and after 3.2 more the mask slides back to 90 and the info is hidden.
            float startY = 90f;
            LevelUpMask.transform.localPosition = new Vector3(0, startY, 0);
            LevelUpInfo.SetActive(true);

            LevelUpMask.transform.DOLocalMoveY(36, 0.6f).SetTarget(LevelUpMask).OnComplete(() =>
            {
                // Coins fly from the reward icon to GetCoinPosition; the amount is read when the
                // slide-in ends, not when the animation started.
                EffectHelper.Instance.AddSoftCurrencyAnimated(ProfileHelper.LastLevelUpInfo.LevelUpReward, LevelUpCoinIcon.transform.position, GetCoinPosition());
                LevelUpMask.transform.DOLocalMoveY(startY, 0.6f).SetDelay(3.2f).SetTarget(LevelUpMask).OnComplete(() =>
                {
                    LevelUpInfo.SetActive(false);
                });
            });
            // The reward text is filled in at once, while the mask is still out of view.
            LevelUpCoinReward.text = StringHelper.FormatCurrency(ProfileHelper.LastLevelUpInfo.LevelUpReward, false);
   
        }

        void Update()
        {
            // Each frame closes a Time.deltaTime*10 share of the gap to the rest scale, about 17%
            // per frame at 60 fps, so a 1.35 pulse mostly settles within half a second. X and Y
            // head to 0.7, while Z heads to 1.
            CurrencyCoin.gameObject.transform.localScale += (new Vector3(0.7f, 0.7f, 1f) - CurrencyCoin.gameObject.transform.localScale) * (Time.deltaTime * 10);

            // SetActive is called only when readiness changes, not on every frame.
            if (DailyShopBonusScript.IsReady())
            {
                if (!_Gift.activeSelf)
                {
                    _Gift.SetActive(true);
                }
            }
            else if (_Gift.activeSelf)
            {
                _Gift.SetActive(false);
            }
        }

        void OnDestroy()
        {
            // Unsubscribes from the static and singleton signals so they stop calling into this
            // destroyed object.
            BuyCreditsButton.onClick.RemoveListener(BuyCreditsButtonClick);
            ProfileHelper.SIGNAL_SOFTCURRENCY_BALANCE_CHANGED.RemoveListener(HandlerSignalSoftCurrencyBallanceChanged);
            CallBackManager.Instance.RemoveUpdate(RefreshSpecialOffer);
            ProfileHelper.SIGNAL_USER_PROFILE_CHANGED.RemoveListener(HandlerSignalUserProfileChanged);
            SpecialOfferManager.Instance.SIGNAL_NEW_TIME_OFFER_AFTER_CLOSE_POPUP.RemoveListener(CreateNewTimeSpecialOffer);
            ScreenHolder.Instance.SIGNAL_CLOSE_POPUP.RemoveListener(CloseLastPopUp);
        }
    }
}
