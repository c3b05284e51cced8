// Stand-in for TextMeshPro's TMP_Text/TextMeshProUGUI/TextMeshPro (TextMeshPro is not available here): holds text, colour and size limit; nothing is drawn.
// Serialized names accepted: m_text, m_fontColor, m_fontSizeMax, and Graphic's m_Material, m_RaycastTarget.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;
        [SerializeField] protected Color m_fontColor = Color.white;
        [SerializeField] protected float m_fontSizeMax = 72f;

        public virtual string text { get => m_text; set => m_text = value; }
        public override Color color { get => m_fontColor; set => m_fontColor = value; }
        public float fontSizeMax { get => m_fontSizeMax; set => m_fontSizeMax = value; }

        public void SetText(string text) { this.text = text; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
