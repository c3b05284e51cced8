// Stand-in for UnityEngine.UI's Image (Unity is not available here): sprite, fill amount and native size; nothing is drawn.
// Serialized names accepted: m_Sprite, m_FillAmount, and Graphic's m_Color, m_Material, m_RaycastTarget.
using System;

namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Math.Clamp(value, 0f, 1f); }

        // The sprite's pixel size becomes the rect's size (one canvas unit per sprite pixel).
        public void SetNativeSize()
        {
            if (m_Sprite == null) return;
            var rt = rectTransform;
            if (rt == null) return;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
        }
    }
}
