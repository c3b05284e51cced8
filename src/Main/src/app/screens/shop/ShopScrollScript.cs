/*
 * Pages a Scrollbar between ScreenSize evenly spaced stops from 0 to 1. Next, Prev and
 * ScrollToPage clamp the page index and tween the scrollbar value to that stop over 0.3 seconds,
 * keeping the tween in _mTweenSequence. Each frame, Update toggles the navigation buttons and
 * kills the tween when the mouse is pressed. Once the mouse is up and the content has stopped
 * moving fast, ScreenSnap tweens to the nearest stop. _mTweenSequence also acts as a lock:
 * ScreenSnap does nothing while it is non-null, and only a mouse press sets it back to null.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.model;
using Assets.Main.src.app.components;


namespace Assets.Main.src.app.screens.shop
{
    public class ShopScrollScript : MonoBehaviour
    {

        public Scrollbar MainScrollbar;
        /// <summary>
        /// Number of snap stops. With the default of 9, the step is 1/8 = 0.125 and the stops are
        /// 0, 0.125, 0.25 and so on up to 1.
        /// </summary>
        public int ScreenSize = 9;
        /// <summary>
        /// Used twice: the snap window around each stop is step/SnapValue wide on each side, and
        /// the "still moving" threshold is SnapValue*10 = 20 local units per frame.
        /// </summary>
        private const int SnapValue = 2;
        private float _screenSteps;
        private float[] _screenScrollValue;
        public GameObject SelectorContent;
        private bool _mIsMouseDown;
        private Vector3 _mPrevPosition;
        private Sequence _mTweenSequence;

        private int _currentPage;

        public Button NextButton;
        public Button PrewButton;

        void Awake()
        {
            NextButton.onClick.AddListener(NextButtonClick);
            PrewButton.onClick.AddListener(PrewButtonClick);

            _mPrevPosition = SelectorContent.transform.localPosition;
            // The stops divide the range into ScreenSize - 1 intervals, so the first stop is
            // exactly 0 and the last is exactly 1.
            _screenSteps = 1 / ((float)ScreenSize - 1);
            _screenScrollValue = new float[ScreenSize];
            for (int i = 0; i < _screenScrollValue.Length; i++)
            {
                _screenScrollValue[i] = i * _screenSteps;
            }

            _currentPage = 0;
        }

        private void PrewButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            ScrollPrewPage();
        }

        private void NextButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            ScrollNextPage();
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

            UpdateButtons();

            if (Input.GetMouseButtonDown(0))
            {
                _mIsMouseDown = true;
                // Killing the running tween stops it from fighting the drag, and setting it to
                // null lets ScreenSnap run again once the content settles.
                if (_mTweenSequence != null)
                {
                    _mTweenSequence.Kill();
                    _mTweenSequence = null;
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                _mIsMouseDown = false;
            }
            if (_mIsMouseDown)
            {
                return;
            }
            bool snap = false;

            // More than 20 units of movement since the last frame means the content is still
            // coasting, so snapping waits. The position is recorded either way, so the next frame
            // compares against this one.
            if ((_mPrevPosition - SelectorContent.transform.localPosition).magnitude > (SnapValue * 10))
            {
                snap = true;
            }


            _mPrevPosition = SelectorContent.transform.localPosition;
            if (snap)
            {
                return;
            }

            ScreenSnap();

        }

        private void UpdateButtons()
        {
            // Prev shows on every page after the first; Next shows on every page before the last.
            PrewButton.gameObject.SetActive(_currentPage > 0);
            NextButton.gameObject.SetActive(_currentPage < _screenScrollValue.Length - 1);
        }

        public void ScrollToPage(int page)
        {
            _currentPage = page;
            // Clamps the requested page into the range 0 to Length-1 before it is used as an array
            // index.
            if (_currentPage >= _screenScrollValue.Length - 1)
            {
                _currentPage = _screenScrollValue.Length - 1;
            }

            if (_currentPage <= 0)
            {
                _currentPage = 0;
            }

            _mTweenSequence = DOTween.Sequence();
            _mTweenSequence.Append(DOTween.To(() => MainScrollbar.value, x => MainScrollbar.value = x,
                _screenScrollValue[_currentPage], 0.3f).SetEase(Ease.Linear));
        }

        public void ScrollNextPage()
        {
            // Only the upper bound needs clamping after an increment; ScrollPrewPage clamps only
            // the lower bound for the same reason.
            _currentPage++;
            if (_currentPage >= _screenScrollValue.Length - 1)
            {
                _currentPage = _screenScrollValue.Length - 1;
            }

            _mTweenSequence = DOTween.Sequence();
            _mTweenSequence.Append(DOTween.To(() => MainScrollbar.value, x => MainScrollbar.value = x,
                _screenScrollValue[_currentPage], 0.3f).SetEase(Ease.Linear));
        }        
        
        public void ScrollPrewPage()
        {
            _currentPage--;
            if (_currentPage <= 0)
            {
                _currentPage = 0;
            }

            _mTweenSequence = DOTween.Sequence();
            _mTweenSequence.Append(DOTween.To(() => MainScrollbar.value, x => MainScrollbar.value = x,
                _screenScrollValue[_currentPage], 0.3f).SetEase(Ease.Linear));
        }

        public void ScreenSnap()
        {
            if (_mTweenSequence != null)
            {
                return;
            }


            // Each stop claims the values within half a step of it. With step 0.125, a value of
            // 0.3 lies within 0.25 ± 0.0625, so the target is page 2. At an exact boundary such as
            // 0.3125, both stops match and the loop keeps the later one, page 3, as the tween
            // target and as _currentPage.
            for (int i = 0; i < _screenScrollValue.Length; i++)
            {
                if (MainScrollbar.value <= _screenScrollValue[i] + _screenSteps / SnapValue &&
                    MainScrollbar.value >= _screenScrollValue[i] - _screenSteps / SnapValue)
                {

                    _mTweenSequence = DOTween.Sequence();
                    _mTweenSequence.Append(DOTween.To(() => MainScrollbar.value, x => MainScrollbar.value = x,
                        _screenScrollValue[i], 0.3f).SetEase(Ease.Linear));
                    _currentPage = i;
                }
            }

        }
    }

}
