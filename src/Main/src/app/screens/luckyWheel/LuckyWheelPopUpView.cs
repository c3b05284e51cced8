/*
 * Drives a lucky-wheel popup that shows the wheel next to a table of prize rows, in either a free
 * or a paid mode. Init calls SetSettings to choose the mode. It then resets the buttons and
 * lights, starts the wheel's opening animation and flies the rows in through RefreshPositions. A
 * click either buys the fixed product and then spins, or spins directly. StartSpin locks further
 * clicks and calls the wheel's Spin. The wheel's completion signal, wired in Awake, reaches
 * SpinCompleted. SpinCompleted highlights the winning row, counts and saves the spin, sends
 * analytics and opens the win popup 2.5 s later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.extensions;
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.Main.src.app.components;
using Assets.Main.src.app.definitions;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.payments;
using Assets.Main.src.app.screens.kolesoStastia;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.luckyWheel {
    public class LuckyWheelPopUpView : ScreenView {
        /// <summary>
        /// Wheel types; SPIN keeps the default value 0, so the three types are 0, 1 and 2.
        /// </summary>
        public static int SPIN;
        public static int RESPIN = 1;
        public static int DEAL_OF_FUN = 2;
        protected int m_TypeOfWheel;
        
        public GameObject Panel;
        public GameObject Selector;
        public Button    CloseButton;
        public Button   SpinButton;
        public LuckyWheel _WheelEngine;
        public WheelTableItem[] _Items;
        
        public GameObject _LightInSpinning;
        public GameObject _LightOnEndSpin;
        
        public GameObject _SpinButton;
        public Text          _SpinText;
        
        public GameObject _ArrowAnimation;
        
        /// <summary>
        /// Read by FadeInComplete to decide whether the hint arrow appears.
        /// </summary>
        private Boolean m_AllowedArrow = true;
        
        private long    _WinCredits;
        protected bool  m_PaidMode;
        protected string   m_GameProductId;
        
        /// <summary>
        /// Set when a purchase starts or a spin starts, and cleared only by a failed purchase or
        /// the next Init.
        /// </summary>
        private bool m_LockedClick;

        protected override void Awake() {
            base.Awake();

            CloseButton.onClick.AddListener(CloseButtonClick);
            SpinButton.onClick.AddListener(SpinButtonClick);
            // Subscribed once in Awake, so every completed spin of this wheel reaches
            // SpinCompleted.
            _WheelEngine._SIGNAL_COMPLETED.AddListener(SpinCompleted);
            

        }

        private void SpinButtonClick() {
            if(m_LockedClick) {
                return;
            }
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
            if(m_PaidMode) {
                AnalyticsWrapper.TrackOfferConversion(GetTypeAnalyticsString(), m_GameProductId, "click");
                // The lock is taken before the purchase call, so extra clicks while the purchase
                // is pending do nothing; a failed purchase releases it.
                m_LockedClick = true;
                PurchaseScript.Instance.BuyProductById(m_GameProductId, delegate(string gameProcutId, bool success) {
                    if(success) {
                        // Both paid types restart the same timer key, with the duration taken from
                        // LuckyWheelButtonScript.
                        if(m_TypeOfWheel == RESPIN) {
                            TimeManager.Instance.CreateTimer("DealOfFunTimerId", LuckyWheelButtonScript.GetLuckyTimerFloat());
                        }
                        if(m_TypeOfWheel == DEAL_OF_FUN) {
                            TimeManager.Instance.CreateTimer("DealOfFunTimerId", LuckyWheelButtonScript.GetLuckyTimerFloat());
                        }
                        StartSpin();
                    } else {
                        m_LockedClick = false;
                    }
                    
                });
            } else {
                // The free path checks the wheel's spinning flag in addition to the lock.
                if(_WheelEngine._isSpining) {
                    return;
                }
                StartSpin();

            }
        }

        private  string GetTypeAnalyticsString() {
            // Any type other than DEAL_OF_FUN, including SPIN, reports as the respin offer.
            return m_TypeOfWheel == DEAL_OF_FUN ? "DealOfFunPopUpView" : "LuckyWheelPopUpView_Respin" ;
        }

        public void CloseButtonClick() {
            // Closing is ignored while the wheel turns.
            if(_WheelEngine._isSpining) {
                return;
            }
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
            ScreenHolder.Instance.CloseLastPopup();
        }

        /// <summary>
        /// Pairs row i with the i-th definition from SortedIdsByMultyplicator, so the top row gets
        /// the largest multiplier. Each row starts tiny at (20, -500) and moves to x = 0, stacking
        /// downward from y = -30 by each row's _height. itemCount counts down, so top rows get the
        /// longest delays. With ten rows, row 0 has spinTime 2.0 and starts moving after 0.6 s; row
        /// 9 has spinTime 0.2 and starts after 0.06 s.
        /// </summary>
        private void RefreshPositions() {
            const int fontSizeMin = 30;
            const int fontSizeMax = 50;
            
            int itemCount = _Items.Length;
            
            float yCoordinate = -30;

            // Must hold at least as many definitions as there are rows, since it is indexed by
            // row.
            List<WheelDefinition> listOfDefinition = SortedIdsByMultyplicator();
            
            for(int i = 0; i < _Items.Length; i++) {
                WheelTableItem tableItem = _Items[i];
                int currencyId = listOfDefinition[i]._Id;
                
                float spinTime = 0.4f * itemCount * 0.5f;
                

                // Moving each row to the end of its parent's children draws later rows above
                // earlier ones.
                tableItem.gameObject.transform.SetAsLastSibling();
                tableItem.gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 1);
                tableItem.gameObject.transform.localPosition = new Vector3(20f, -500f, 0f);
                
                tableItem._TextHelper.SetPrefix("$");
                // Text and counter are cleared so the count-up animation starts from zero.
                tableItem._TextHelper.TextMestMeshProUgui.text = String.Empty;
                tableItem._TextHelper._currentNumber = 0;
                tableItem._Id = currencyId;

                tableItem._TextHelper.SetNumberWithAnimation(GetCurrencyById(currencyId), spinTime * 0.5f, (itemCount / 10f) + 0.35f);
                // Stored so SpinCompleted can read the shown amount back through
                // GetCurrencyFromTableById.
                tableItem._Currency = GetCurrencyById(currencyId);

                tableItem._IconDynamicMaterialAnimator.ResetBrightnessAnimation();
                tableItem._IconDynamicMaterialAnimator._FirstDelayBrightness = (itemCount / 10f);
                tableItem._IconDynamicMaterialAnimator._SpeedBrightness = (itemCount / 10f);

                // Font cap shrinks down the table: 20*(10-i)/Length + 30 gives 50 for row 0 and 32
                // for row 9 of ten.
                tableItem._TextHelper.TextMestMeshProUgui.fontSizeMax = ((fontSizeMax - fontSizeMin) * ((float) (10 - i) / _Items.Length) + fontSizeMin);
                tableItem._TextHelper.TextMestMeshProUgui.color = (new Color(1f, 1f, 1f, 1f));

                tableItem._TextHelper.TextMestMeshProUgui.DOColor(tableItem._EndColor, 1.5f).SetDelay(spinTime * 0.6f + 0.15f);

                tableItem.gameObject.transform.DOScale(1, 0.6f).SetDelay(spinTime * 0.3f + 0.15f);
                tableItem.gameObject.transform.DOLocalMoveX(0, 0.7f).SetDelay(spinTime * 0.3f);
                tableItem.gameObject.transform.DOLocalMoveY(yCoordinate, .5f).SetDelay(spinTime * 0.3f);
                
                itemCount--;
                yCoordinate -= tableItem._height;
                
            }
        }

        protected virtual long GetCurrencyById(int id) {
            return ProfileHelper.GetIncomeCreditsLuckyWheelById(id);
        }

        protected virtual List<WheelDefinition> SortedIdsByMultyplicator() {
            // The definition list depends on how many spins the profile has already collected.
            var dict =AllDefinitions.GetLuckyWheelDefinitionList(UserModel.Instance.UserProfileVo.SpinCollected);
            return new List<WheelDefinition>(dict.OrderByDescending(x => x._BaseCreditsMultiplicator));
        }

        public override void RenderBackground(bool normal = false) {
            base.RenderBackground(normal);
            BackgroundImage.color = ColorHelper.UIntToColor(0x5A3838CE);
        }

        /// <summary>
        /// Restacks the rows from y = -30. Losing rows shrink to 0.7 and sit 40 apart. The winner
        /// grows to 1.5, sits 40 below its slot and takes 115. If the winner is the third row, the
        /// rows land at -30, -70, -150 (winner), -225, -265 and so on. The id must match one row's
        /// _Id, since mainGameObject is used without a check afterwards.
        /// </summary>
        protected virtual void SpinCompleted(int id) {

            GameObject mainGameObject = null;

            int currYsin = -30 ;
            
            Vector3 newSelectorPooss = new Vector3();
            
            foreach(WheelTableItem tableItem in _Items) {
                tableItem.gameObject.transform.SetAsLastSibling();
                tableItem._TextHelper.TextMestMeshProUgui.fontSizeMax = 35;
                if(id == tableItem._Id) {
                    
                    // X and Y scale use different durations, so the elastic wobble is out of
                    // phase.
                    tableItem.gameObject.transform.DOScaleX(1.5f, 1.35f).SetEase(Ease.OutElastic);
                    tableItem.gameObject.transform.DOScaleY(1.5f, 1f).SetEase(Ease.OutElastic);
                    
                    
                    
                    mainGameObject = tableItem.gameObject;
                    
                    newSelectorPooss = new Vector3(tableItem.gameObject.transform.localPosition.x, currYsin-40, 0);
                    
                    tableItem.gameObject.transform.DOLocalMoveY(newSelectorPooss.y, .5f);

                    currYsin -= 115;

                } else {
                    tableItem.gameObject.transform.DOScale(0.7f, 0.5f);
                    tableItem.gameObject.transform.DOLocalMoveY(currYsin, .5f);
                    currYsin -= 40;
                }


            }


            Selector.SetActive(true);
            Selector.transform.SetAsLastSibling();
            // The selector uses the winner's target position, not its current one, because the
            // move tween has only just started; it is shifted 50 units right.
            Selector.transform.localPosition = newSelectorPooss;
            Selector.transform.localPosition += new Vector3(50,0);


            // Put last after the loop so the winning row draws above all other rows.
            mainGameObject.transform.SetAsLastSibling();

            if(_LightInSpinning != null) {
                _LightInSpinning.SetActive(false);
            }
            if(_LightOnEndSpin != null) {
                _LightOnEndSpin.SetActive(true);
            }

            // Read from the table so the award equals the amount the row displayed.
            _WinCredits = GetCurrencyFromTableById(id);

            // Saved at once. The count feeds the next definition list and, in free mode, whether
            // the arrow appears.
            UserModel.Instance.UserProfileVo.SpinCollected++;
            UserModel.Instance.UserProfileVo.Save();
                        
            if(m_PaidMode) {
                // Win data is merged into the last payment record before the paid conversion event
                // is sent.
                if(AnalyticsWrapper._LastRealPaymentData != null) {
                    
                    Dictionary<string, object> data  = new Dictionary<string, object>()
                    {
                        {"win_credit", _WinCredits},
                        {"win_id", id}
                    };
                    
                    AnalyticsWrapper._LastRealPaymentData.Merge(data);
                    
                }

                AnalyticsWrapper.TrackOfferConversion(GetTypeAnalyticsString(), m_GameProductId, "buy");
            } else {
                AnalyticsWrapper.TrackSpinCompleted(_WinCredits,id);
            }
            
            // The click lock stays set, so the spin button stays dead until the next Init; the win
            // popup receives the credits and the wheel type.
            CallBackManager.Instance.AddCallBack(2.5f, (() => {
                                                                                 ScreenHolder.Instance.ShowScreen("WheelWinPopUp", _WinCredits, m_TypeOfWheel);
            }), 0);

           




        }

        /// <summary>
        /// Linear search over rows; an unknown id yields 0 credits.
        /// </summary>
        private long GetCurrencyFromTableById(int id) {
            for(int i = 0; i < _Items.Length; i++) {
                WheelTableItem tableItem = _Items[i];
                if(id == tableItem._Id) {
                   return tableItem._Currency;
                }
            }
            return 0L;
        }

        /// <summary>
        /// Takes the lock before starting the wheel, then switches the lights to their spinning
        /// state and hides the selector, arrow and spin button.
        /// </summary>
        protected virtual void StartSpin() {
            m_LockedClick = true;
            _WheelEngine.Spin();

            if(_LightInSpinning != null) {
                _LightInSpinning.SetActive(true);
            }
            if(_LightOnEndSpin != null) {
                _LightOnEndSpin.SetActive(false);
            }

            Selector.SetActive(false);
            _ArrowAnimation.SetActive(false);
            _SpinButton.SetActive(false);
        }

        public override void Init(params object[] initParams) {
            // Must run first: the paid flag and product id it sets are read by the rest of Init.
            SetSettings();
            m_LockedClick = false;
            _WinCredits = 0;
            if(m_PaidMode) {
                ProfileHelper.AddImpressionBuySomething();
                
                string price = ProfileHelper.GetLocalizedPriceStringByGameProcutId(m_GameProductId);
                // Rich-text size tag keeps SPIN large with the localized price underneath.
                _SpinText.text = String.Format("<size=50>SPIN</size>\n{0}", price);

                m_AllowedArrow = true;
                CloseButton.gameObject.SetActive(true);
                
            } else {
                _SpinText.text = "<size=50>SPIN</size>";
                // In free mode the arrow appears only before the first collected spin, and the
                // close button is hidden, so the player must spin.
                m_AllowedArrow = UserModel.Instance.UserProfileVo.SpinCollected == 0;
                CloseButton.gameObject.SetActive(false);
            }

            _SpinButton.SetActive(true);
            
            _ArrowAnimation.SetActive(false);
            if(_LightInSpinning != null) {
                _LightInSpinning.SetActive(false);
            }
            if(_LightOnEndSpin != null) {
                _LightOnEndSpin.SetActive(false);
            }

            Selector.SetActive(false);
            
            _WheelEngine.OpenAnimation();
            
            RefreshPositions();
            
            // Called last and without the init parameters.
            base.Init();

        }

        protected virtual void SetSettings() {
            // Paid when the button is in either the respin or deal-of-fun state; both map to
            // RESPIN, so this method never yields DEAL_OF_FUN.
            m_PaidMode = LuckyWheelButtonScript.Instance.GetState() == LuckyWheelButtonScript.STATE_RESPIN || LuckyWheelButtonScript.Instance.GetState() == LuckyWheelButtonScript.STATE_DEAL_OF_FUN;
            m_TypeOfWheel = m_PaidMode ? RESPIN : SPIN;
            m_GameProductId = "LUCKY_WHEEL_RESPIN_1";
            if(m_PaidMode) {
                AnalyticsWrapper.TrackOfferConversion("LuckyWheelPopUpView_Respin", m_GameProductId, "show");
            } else {
                AnalyticsWrapper.TrackOfferConversion("LuckyWheelPopUpView", m_GameProductId, "show");
            }
        }
        
        public override Boolean CanClose() {
            // A free wheel never reports closable; a paid one reports closable only when not
            // spinning.
            return m_TypeOfWheel != SPIN && !_WheelEngine._isSpining;
        }
        
        public override void FadeIn() {
           
            Panel.transform.localPosition = Vector3.zero;
            
            // From() makes the panel rise from y = -600 to zero after 0.2 s, overshooting
            // slightly, then FadeInComplete runs.
            Panel.transform
                 .DOLocalMoveY(-600, 0.65f)
                 .From()
                 .SetEase(Ease.OutBack)
                 .SetDelay(0.2f)
                 .OnComplete(FadeInComplete);
        }

        private void FadeInComplete() {
            if(m_AllowedArrow) {
                _ArrowAnimation.SetActive(true);    
            }
        }
    }
}
