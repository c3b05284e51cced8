// Stand-in for UnityEngine's Sprite (Unity is not available here): a region of a texture.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;

        // Blank placeholder (Resources.Load of art): a 1x1 texture.
        private Sprite()
        {
            m_Rect = new Rect(0f, 0f, 1f, 1f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if ((object)texture == null) return null;
            return new Sprite { m_Texture = texture, m_Rect = rect };
        }

        public Texture2D texture
        {
            get
            {
                if ((object)m_Texture == null)
                {
                    m_Texture = new Texture2D((int)m_Rect.width, (int)m_Rect.height);
                    m_Texture.name = name;
                }
                return m_Texture;
            }
        }

        public Rect rect => m_Rect;

        // Not packed in an atlas: the same as rect.
        public Rect textureRect => m_Rect;
        public bool packed => false;
    }
}
