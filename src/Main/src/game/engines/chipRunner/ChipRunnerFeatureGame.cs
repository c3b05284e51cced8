/*
 * Runs a bonus wheel round. StartFeatureGame takes a screenshot for the backdrop, activates the
 * object, resets it through Init and slides the wheel in; FadeInComplete then enables the button.
 * A click locks the button, and Spin picks a random sector and rotates KolesoBot. SpinComplete
 * plays a timed win display that ends in WinAnimationComplete, which adds the win to the engine,
 * restores the hidden objects and frees the screenshot, and then in FeatureGameComplete on the
 * engine. Every tween is tagged "LevelEngineTweensId", and the sector index in _vylosovanePolicko
 * is shared from Spin through both completion steps.
 */
using System;
using System.Collections.Generic;
using Assets.External_Assets.Utils.screenshot;
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.time;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game.components.simulator;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.chipRunner
{
    public class ChipRunnerFeatureGame : MonoBehaviour
    {
        public Image Background;

        private Material m_ShaderedMaterial;
        public GameObject Koleso;
        public GameObject KolesoBot;
        public Button SpinButton;
        public Text WinText;
        public GameObject WinZiara;

        public List<Text> ItemList = new List<Text>();
        /// <summary>
        /// Twelve sector multipliers, so each sector spans 30 degrees (360/12), which matches the
        /// 30 used in Spin. InitTexts writes ItemList[i] for every index here, so ItemList needs at
        /// least 12 entries.
        /// </summary>
        private List<int> _multipliers = new List<int> { 40, 10, 20, 30, 5, 15, 30, 15, 5, 30, 20, 10};
        /// <summary>
        /// Set by Spin to 48..59, which is four full turns plus a sector index. The value modulo 12
        /// selects the multiplier in both SpinComplete and WinAnimationComplete.
        /// </summary>
        private int _vylosovanePolicko = 0;
        private long _bet;
        public GameObject Mat;

        // Use this for initialization
        void Start()
        {
            SpinButton.onClick.AddListener(SpinButtonClick);
        }

        private void SpinButtonClick()
        {
            // Rejects repeat clicks, and the scheduled auto-test call, once a spin has started;
            // the button stays locked until the next FadeInComplete.
            if (!SpinButton.interactable) return;
            SpinButton.interactable = false;
            Spin();
        }

        public void StartFeatureGame()
        {
            RenderBackground();

            gameObject.SetActive(true);
            Init();

            this.Koleso.transform.localPosition = new Vector3(130, 0, 0);
            // From() makes the wheel travel from world y -880 to the local position set on the
            // line above, over 0.4 s; only then does FadeInComplete enable spinning.
            this.Koleso.transform.DOMoveY(-880, 0.4f).From().SetEase(Ease.Linear).OnComplete(FadeInComplete);
        }

        private void FadeInComplete()
        {
            SpinButton.interactable = true;

            // In auto-test mode the click is scheduled through CallBackManager with argument 1, so
            // a spin happens without input.
            if (LevelEngineBoss.Instance.IS_AUTO_TEST_MODE)
            {
                CallBackManager.Instance.AddCallBack(1, SpinButtonClick);
            }
        }

        //funkcia nafosti background pozadie chip runner feature hry. Defaultne je Main level kamera v pozadi.
        public virtual void RenderBackground()
        {
            if (Background != null)
            {
                // The screenshot sprite and its texture are created here and destroyed in
                // WinAnimationComplete, so each feature game makes a new one.
                Background.sprite = ScreenshotHelper.TakeScreenshot(200, 2, 2);
                if (m_ShaderedMaterial == null)
                {
                    m_ShaderedMaterial = SharedMST.Instance.MATERIAL_BASIC_TINT;
                }

                Background.material = m_ShaderedMaterial;
                ((ChipRunnerEngine)LevelEngine.Instance).ListaBot.gameObject.SetActive(false);
                // These objects stay hidden only when a Background is assigned;
                // WinAnimationComplete shows them again regardless.
                Mat.SetActive(false);
            }
        }

        private void Spin()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ChipChanceFeatureGame);
            // Random.Range(int,int) excludes the upper bound, giving 0..11. Example: 5 gives 53, a
            // rotation of 1590 degrees (4 turns + 150) over 5.3 s, and index 53 % 12 = 5, which is
            // multiplier 15.
            _vylosovanePolicko = 48 + UnityEngine.Random.Range(0, 12);

            int vytocColesa = 30 * _vylosovanePolicko;

            Sequence seqenquenc = DOTween.Sequence();
            seqenquenc.SetId("LevelEngineTweensId");

            seqenquenc.SetDelay(0.5f);

            seqenquenc.AppendCallback(() =>
            {
                SoundManager.PlaySFX(Koleso, SoundModel.Instance.LuckyWheelSpin);
            });

            // FastBeyond360 rotates the full angle rather than the shortest path. The negative z
            // spins the wheel one way, and the duration grows by 0.1 s per sector.
            seqenquenc.Append(this.KolesoBot.transform.DORotate(new Vector3(0, 0, -vytocColesa), 0.1f * _vylosovanePolicko, RotateMode.FastBeyond360).SetEase(Ease.OutCubic).OnComplete(this.SpinComplete));
        }

        private void SpinComplete()
        {
            SoundManager.StopSFXObject(Koleso);
            SoundManager.PlaySFX(Koleso, SoundModel.Instance.LuckyWheelSpinStop);
            int vylosovanyMultiplier = _multipliers[_vylosovanePolicko % _multipliers.Count];
            WinText.gameObject.transform.localScale = Vector3.zero;
            WinText.gameObject.SetActive(true);

            // Star flare
            WinZiara.gameObject.transform.localScale = Vector3.zero;
            WinZiara.gameObject.SetActive(true);
            
            // Timeline: 0-0.3 the button shrinks; 0.3-0.7 the text and flare grow; 0.7 the
            // count-up starts; 2.7 they shrink as the button regrows over 0.6; 3.3 the wheel drops
            // to y -800; 3.9 WinAnimationComplete; 4.0 the engine is notified.
            float insertTime = 0;

            Sequence seqenquenc = DOTween.Sequence();
            seqenquenc.SetId("LevelEngineTweensId");

            seqenquenc.Insert(insertTime, SpinButton.gameObject.transform.DOScale(new Vector3(0f, 0f, 0f), 0.3f));
            insertTime += 0.3f;

            seqenquenc.Insert(insertTime, this.WinText.gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.4f));
            seqenquenc.Insert(insertTime, WinZiara.gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.4f));
            insertTime += 0.4f;

            seqenquenc.InsertCallback(insertTime, delegate
            {
                // Counts the label up to bet times multiplier; with a bet of 100 and sector 5 that
                // is 1500.
                WinText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(_bet * vylosovanyMultiplier, 1);
            });

            insertTime += 2f;

            seqenquenc.Insert(insertTime, WinZiara.gameObject.transform.DOScale(new Vector3(0f, 0f, 0f), 0.3f));
            seqenquenc.Insert(insertTime, WinText.transform.DOScale(new Vector3(0f, 0f, 0f), 0.3f));

            // Restores the button's scale for the next round; interactable stays false until
            // FadeInComplete.
            seqenquenc.Insert(insertTime, SpinButton.gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.6f));
            insertTime += 0.6f;

            seqenquenc.Insert(insertTime, this.Koleso.transform.DOMoveY(-800f, 0.4f).SetEase(Ease.Linear));
            insertTime += 0.6f;

            // The win is credited 0.1 s before FeatureGameComplete, so the engine already holds
            // the new _currentWin when it is notified.
            seqenquenc.InsertCallback(insertTime, WinAnimationComplete);

            insertTime += 0.1f;

            seqenquenc.InsertCallback(insertTime, () =>
            {
                ((ChipRunnerEngine)LevelEngine.Instance).FeatureGameComplete();
            });
        }

        private void WinAnimationComplete()
        {
            // Recomputes the same multiplier SpinComplete showed and adds the long product to the
            // engine's running win.
            int vylosovanyMultiplier = _multipliers[_vylosovanePolicko % _multipliers.Count];
            ((ChipRunnerEngine)LevelEngine.Instance)._currentWin += _bet * vylosovanyMultiplier;
            WinText.gameObject.SetActive(false);
            WinZiara.gameObject.SetActive(false);
            gameObject.SetActive(false);
            ((ChipRunnerEngine)LevelEngine.Instance).ListaBot.gameObject.SetActive(true);
            Mat.SetActive(true);

            if (Background != null && Background.sprite != null)
            {
                // Frees the screenshot texture and sprite made in RenderBackground.
                Destroy(Background.sprite.texture);
                Destroy(Background.sprite);
            }
        }

        /// <summary>
        /// Called by StartFeatureGame after activation. It keeps the button locked until the
        /// slide-in ends and reads the bet from the current level's ILevelEngine before InitTexts
        /// uses it.
        /// </summary>
        public void Init()
        {
            SpinButton.interactable = false;

            KolesoBot.transform.localRotation = new Quaternion(0, 0, 0, 0);
            _bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._bet;
            WinText.GetComponent<TextHelper>().SetPrefix("$");
            WinText.GetComponent<TextHelper>()._clearZero = true;
            WinText.GetComponent<TextHelper>().SetNumber(0);
            InitTexts();
        }

        private void InitTexts()
        {
            for (int i = 0; i < _multipliers.Count; ++i)
            {
                long winValue = _bet * _multipliers[i];
                // Each label shows the possible win for its sector, bet times multiplier, in short
                // number form.
                ItemList[i].text = string.Format("{0}", StringHelper.FormatNumberToShortString(winValue));
            }
        }
    }
}
