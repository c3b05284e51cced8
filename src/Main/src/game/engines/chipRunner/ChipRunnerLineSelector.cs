/*
 * Plays a roughly seven-second intro banner. It resets the title and two scrolling strips, slows
 * the strips and dims them, slides and scales the title in, plays a sound, collapses the title,
 * fades everything, and deactivates itself at 7 s. Sequence tweens share TweenId, so a new
 * ShowAnimation kills the previous run, disabling pauses it and enabling resumes it.
 */
using Assets.External_Assets.Utils;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using DG.Tweening;
using Assets.Main.src.app.model;

namespace Assets.Main.src.game.engines.chipRunner
{
    public class ChipRunnerLineSelector : MonoBehaviour
    {
        public SpriteRenderer _Title;
        public InfiniteMove _InfiteMoveTitle;
        public SpriteRenderer _InfiniteMoveTop;
        public SpriteRenderer _InfiniteMoveBottom;
        private const string TweenId = "ChipRunnerLineSelector";

        private Sequence seq;

        public void ShowAnimation()
        {
            // Kills any unfinished run first so values from it do not fight the fresh reset below.
            DOTween.Kill(TweenId);
            gameObject.SetActive(true);

            _InfiteMoveTitle._OffsetX = -1.25f;
            _InfiteMoveTitle.transform.localScale = new Vector3(0.4985219f, 1, 1);
            _Title.color = new Color(1, 1, 1, 1);
            _InfiniteMoveTop.GetComponent<InfiniteMove>()._Brightness = _InfiniteMoveBottom.GetComponent<InfiniteMove>()._Brightness = 2f;

            _InfiniteMoveTop.GetComponent<InfiniteMove>()._OffsetXSpeed = 3;
            _InfiniteMoveBottom.GetComponent<InfiniteMove>()._OffsetXSpeed = -3;

            seq = DOTween.Sequence();
            seq.SetId(TweenId);

            // The strips decelerate from 3 and -3 to 0.3 and -0.3 over 5 s; opposite signs keep
            // them scrolling in opposite directions.
            seq.Insert(0, DOTween.To(() => _InfiniteMoveTop.GetComponent<InfiniteMove>()._OffsetXSpeed, x => _InfiniteMoveTop.GetComponent<InfiniteMove>()._OffsetXSpeed = x, 0.3f, 5).SetEase(Ease.OutExpo));
            seq.Insert(0, DOTween.To(() => _InfiniteMoveBottom.GetComponent<InfiniteMove>()._OffsetXSpeed, x => _InfiniteMoveBottom.GetComponent<InfiniteMove>()._OffsetXSpeed = x, -0.3f, 5).SetEase(Ease.OutExpo));

            // The getter assigns the bottom brightness to the top and returns it, so both strips
            // follow one value from 2 to 1 between 0.4 s and 1.0 s.
            seq.Insert(0.4f, DOTween.To(() => _InfiniteMoveTop.GetComponent<InfiniteMove>()._Brightness = _InfiniteMoveBottom.GetComponent<InfiniteMove>()._Brightness, x => _InfiniteMoveTop.GetComponent<InfiniteMove>()._Brightness = _InfiniteMoveBottom.GetComponent<InfiniteMove>()._Brightness = x, 1f, 0.6f));

            seq.Insert(2, DOTween.To(() => _InfiteMoveTitle._OffsetX, x => _InfiteMoveTitle._OffsetX = x, -0.11f, 1.5f).SetEase(Ease.OutBack));

            seq.InsertCallback(2.5f, () =>
            {
                SoundManager.PlaySFX(SoundModel.Instance.ChipRunnerClip);
            });

            seq.Insert(3.5f, _InfiteMoveTitle.transform.DOScaleX(0.54f, 1.5f));
            seq.Insert(3.5f, _InfiteMoveTitle.transform.DOScaleY(1.08f, 1.5f));

            seq.Insert(5, _InfiteMoveTitle.transform.DOScaleX(0f, 0.4f));
            seq.Insert(5, _InfiteMoveTitle.transform.DOScaleY(0f, 0.4f));

            // Finish deactivates the object, which triggers OnDisable and pauses anything still
            // tagged with TweenId.
            seq.InsertCallback(7, Finish);

            _InfiniteMoveTop.color = new Color(1, 1, 1, 1);
            // These fades are not in seq and carry no TweenId, so Kill and Pause above do not
            // affect them; they start after a 6 s delay.
            _InfiniteMoveTop.DOColor(new Color(1, 1, 1, 0), 0.5f).SetDelay(6);
            _InfiniteMoveBottom.color = new Color(1, 1, 1, 1);
            _InfiniteMoveBottom.DOColor(new Color(1, 1, 1, 0), 0.5f).SetDelay(6);
            _Title.DOColor(new Color(1, 1, 1, 0), 1).SetDelay(6);
        }

        private void Update()
        {
        }

        private void Finish()
        {
            gameObject.SetActive(false);
        }

        void OnEnable()
        {
            DOTween.Play(TweenId);
        }

        void OnDisable()
        {
            DOTween.Pause(TweenId);
        }
    }
}
