using UnityEngine;
using UnityEngine.UI;

namespace Assets.External_Assets.DORDELIX.core
{
    /// <summary>
    /// One way to set the sprite and material of an object, whether it draws with a
    /// SpriteRenderer or a UI Image.
    /// </summary>
    public class RendererWrapper
    {
        private SpriteRenderer m_SpriteRenderer;
        private Image m_Image;

        public void SetGameObject(GameObject gameObject)
        {
            m_SpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            m_Image = gameObject.GetComponent<Image>();
        }

        /// <summary>
        /// True when the object has a SpriteRenderer or an Image.
        /// </summary>
        public bool IsRendererSupport()
        {
            return m_SpriteRenderer != null || m_Image != null;
        }

        public void SetSprite(Sprite sprite)
        {
            if (m_SpriteRenderer != null) m_SpriteRenderer.sprite = sprite;
            if (m_Image != null) m_Image.sprite = sprite;
        }

        public void SetMaterial(Material material)
        {
            if (m_SpriteRenderer != null) m_SpriteRenderer.material = material;
            if (m_Image != null) m_Image.material = material;
        }
    }
}
