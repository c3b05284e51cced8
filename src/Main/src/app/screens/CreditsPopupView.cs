/*
 * Credits popup that waits briefly, then scrolls a container of credits upward in a loop. It
 * closes through the screen holder when the close button is pressed.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace Assets.Main.src.app.screens
{
    public class CreditsPopupView : ScreenView
    {

        public GameObject Panel;
        public Button CloseButton;
		public RectTransform _ScrollerContainer;
		public List<RectTransform> _RectTransformRandom;

		private float m_StartDelay;
		
		public CreditsPopupView()
		{
		}

		protected override void Awake()
        {
            base.Awake();

            CloseButton.onClick.AddListener(CloseButtonClick);
        }
		
 		public void CloseButtonClick()
 		{
 				
 			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
 			
 			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
 			ScreenHolder.Instance.CloseLastPopup();
 		}
		
		public override void Init(params object[] initParams)
		{
			// Each Init restarts the 1.5 second pause and puts the container back at y = -360
			// before scrolling starts.
			m_StartDelay = 1.5f;
			_ScrollerContainer.position = new Vector3(_ScrollerContainer.position.x, -360);
			
			base.Init();
		}
		
		protected override void Update()
		{
			m_StartDelay -= Time.deltaTime;
			
			if(m_StartDelay <= 0)
			{
				// Moves up 50 units per second, so going from -360 to the 900 limit takes (900 +
				// 360) / 50 = 25.2 seconds.
				_ScrollerContainer.position = new Vector3(_ScrollerContainer.position.x, _ScrollerContainer.position.y + Time.deltaTime * 50);
				if (_ScrollerContainer.position.y > 900)
				{
					// Wraps back to -300.15 once the credits pass the top, so each later pass
					// takes about 1200 / 50 = 24 seconds.
					_ScrollerContainer.position = new Vector3(_ScrollerContainer.position.x, -300.15f);
				}
				if (_ScrollerContainer.position.y < -360)
				{
					// A position below the start is reset to the same wrap point.
					_ScrollerContainer.position = new Vector3(_ScrollerContainer.position.x, -300.15f);
				}
			}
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
    }
}
