/*
 * Cross-promotion popup. Init asks CrossPromo for the active local promo, records that it was
 * shown, and fills the reward text and remote picture from it. Install marks the promo as
 * accepted, saves the user profile, opens the store or custom link, and cancels pending
 * special-offer continue actions before closing; Later only closes.
 */
using Assets.Main.src.app.model;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.specialOffer;

using Assets.External_Assets.Utils;



using DG.Tweening;

using TMPro;
using UnityEngine.UI;
using UnityEngine;

using Assets.External_Assets.Utils.extensions;


namespace Assets.Main.src.app.screens
{
    public class CrossPromoPopupView : ScreenView
    {

        public GameObject Panel;

        public Button Install;
        public Button Later;

        public TextMeshProUGUI RewardText;

        public LoadExternalTexture _LoadExternalTexture; 
        
		private CrossPromoAppVO m_CrossPromoApp;
        
        public CrossPromoPopupView()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            Later.onClick.AddListener(LaterClick);
            Install.onClick.AddListener(InstallAppClick);
        }

        private void InstallAppClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            m_CrossPromoApp._InstallAccepted = true;
            // Saved before the link is opened, so the accepted flag is stored even if the app is
            // then left.
            UserModel.Instance.UserProfileVo.Save();
            
            // Without a custom link, the Google Play details page for the promo's package name is
            // opened.
            if (m_CrossPromoApp._UrlCustomLink == string.Empty)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=" + m_CrossPromoApp._PackageName);
			}
			else
			{
				Application.OpenURL(m_CrossPromoApp._UrlCustomLink);
			}
            
            SpecialOfferManager.Instance.CancelAllContinueActions();
            
            ScreenHolder.Instance.CloseLastPopup();
        }

        public void LaterClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            ScreenHolder.Instance.CloseLastPopup();
        }
        
        #region ScreenView

        public override void Init(params object[] initParams)
        {
			CrossPromoAppVO crossApp = CrossPromo.Instance.GetActiveLocalPromo();
			
			CrossPromo.Instance.TrackShowCross(crossApp);

			if(crossApp != null)
			{
				m_CrossPromoApp = crossApp;
				
				// The reward scales with the player's basic hourly income; for example, a server
				// reward of 3 and 1,000 credits per hour shows 3,000.
				long _reward = m_CrossPromoApp._LastServerReward * ProfileHelper.GetIncomecHourlyCreditsBasic();
				RewardText.text = StringHelper.FormatCurrency(_reward);
				
				// The picture loads asynchronously from the server URL, so it may appear after the
				// popup does.
				_LoadExternalTexture.SetTextureAsych(m_CrossPromoApp._LastServerPictureURL);
			}

            base.Init();
        }

        public override void FadeIn()
        {
            Panel.transform.localPosition = new Vector3(0, 0, 0);
            Panel.transform.localScale = new Vector3(0, 0, 0);

            Panel.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);
        }

        private void FadeInComplete()
        {
        }


        #endregion
    }
}
