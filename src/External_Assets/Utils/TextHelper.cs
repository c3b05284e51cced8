/*
 * Writes a number or string to whichever of a legacy Text, a TextMeshProUGUI and a TextMeshPro are
 * set or found on the object, and can count up to a number with a DOTween tween. Prefix and suffix
 * wrap the grouped number. With _clearZero set, zero shows as empty text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

namespace Assets.External_Assets.Utils
{
    public class TextHelper : MonoBehaviour
    {
        public long _currentNumber;
        public bool _clearZero;
        public Text Text;
        public TextMeshProUGUI TextMestMeshProUgui;
        public TextMeshPro TextMeshPro;

        private string _suffix = string.Empty;
        private string _prefix = string.Empty;

        void Awake()
        {
            TryToInicialize();
        }

        void TryToInicialize()
        {
            // Fields set in the inspector are kept; only empty ones are looked up on this object.
            Text = Text ?? gameObject.GetComponent<Text>();
            TextMestMeshProUgui = TextMestMeshProUgui ?? gameObject.GetComponent<TextMeshProUGUI>();
            TextMeshPro = TextMeshPro ?? gameObject.GetComponent<TextMeshPro>();
        }

        bool isInicialized()
        {
            return (Text != null) || (TextMestMeshProUgui != null) || (TextMeshPro != null);
        }

        public void SetNumberWithAnimation(long number, float animationTime = 0.4f, float delay = 0.0f)
        {
            // Tweens are targeted at this component, so killing by target stops a running count
            // before a new one starts, and again in OnDestroy.
            DOTween.Kill(this, false);
            if (animationTime > 0)
            {
                // Tweens the stored number linearly from its current value, and each update
                // reformats the text, so 0 to 1000 shows intermediate counts.
                DOTween.To(() => _currentNumber, x => _currentNumber = x, number, animationTime).SetEase(Ease.Linear).OnUpdate(SetNumberWithAnimationUpdate).SetTarget(this).SetDelay(delay);
            }
            else
            {
                // A zero or negative duration writes plain digits without prefix, suffix or
                // grouping, and leaves _currentNumber unchanged.
                SetText(number.ToString());
            }
        }

        private void SetText(string text)
        {
            // Lets SetText work even when it is called before Awake.
            if (!isInicialized())
            {
                TryToInicialize();
            }

            if (Text != null)
            {
                Text.text = text;
            }

            if (TextMestMeshProUgui != null)
            {
                TextMestMeshProUgui.SetText(text);
            }
            if (TextMeshPro != null)
            {
                TextMeshPro.SetText(text);
            }
        }

        public void SetNumber(long number)
        {
            _currentNumber = number;
            if (_clearZero && _currentNumber == 0L)
            {
                SetText(string.Empty);
            }
            else
            {
                // Example: prefix "x", 1234567 and an empty suffix give "x1,234,567", using the
                // current culture's group separator.
                SetText(string.Format("{0}{1}{2}", _prefix, string.Format("{0:#,##0}", _currentNumber), _suffix));
            }
        }

        /// <summary>
        /// Prefix and suffix take effect on the next SetNumber or tween update.
        /// </summary>
        public void SetSuffix(string suffix)
        {
            _suffix = suffix;
        }

        public void SetPrefix(string prefix)
        {
            _prefix = prefix;
        }

        private void SetNumberWithAnimationUpdate()
        {
            if (_clearZero && _currentNumber == 0L)
            {
                SetText(string.Empty);
            }
            else
            {
                SetText(string.Format("{0}{1}{2}", _prefix, string.Format("{0:#,##0}", _currentNumber), _suffix));
            }
        }

        void OnDestroy()
        {
            DOTween.Kill(this, false);
        }

        public void StopTweeen()
        {
            DOTween.Kill(this, false);
        }
    }
}
