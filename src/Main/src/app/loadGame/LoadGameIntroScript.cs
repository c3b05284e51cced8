/*
 * Plays the intro: the logo scales to full size over 1.2 s starting at 0.1 s, the loading
 * indicator appears at 1 s, and when the sequence ends MainContextBootstrap is told that initial
 * loading is complete.
 */
namespace Assets.Main.src.app.loadGame
{
    using Assets.Main.src.app.screens;

    using DG.Tweening;

    using UnityEngine;

    public class LoadGameIntroScript : ScreenView {
        public GameObject IntroLogo;
        public GameObject IntroLoading;

        protected override void Start() {
            // Hidden first, so the sequence's 1-second callback is what reveals it.
            this.IntroLoading.SetActive(false);
            this.LoadIntro();
        }

        public void LoadIntro() {
            Sequence sequen = DOTween.Sequence();
            sequen.Insert(0.1f, this.IntroLogo.transform.DOScale(Vector3.one, 1.2f).SetEase(Ease.OutSine));
            sequen.InsertCallback(1f, () => { this.IntroLoading.SetActive(true); });
            sequen.OnComplete(this.LoadIntroComplete);
        }

        private void LoadIntroComplete() {
            MainContextBootstrap.Instance.InitLoadingComplete();
        }
    }
}
