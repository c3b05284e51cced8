using TMPro;

namespace Assets.External_Assets.DORDELIX.core
{
    public static class TextMeshProExtensions
    {
        /// <summary>
        /// Sets the text again so the label is rebuilt (on some Android devices TextMeshPro
        /// labels stay blank after their popup is shown until they are refreshed).
        /// </summary>
        public static void RefreshTextAndroidFix(this TextMeshProUGUI text)
        {
            text.SetText(text.text);
        }
    }
}
