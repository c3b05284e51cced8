// Stand-in for UnityEngine's Renderer, SpriteRenderer and LineRenderer (Unity is not available here): they hold what they would draw; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SpriteDrawMode
    {
        Simple = 0,
        Sliced = 1,
        Tiled = 2,
    }

    public class Renderer : Component
    {
        private bool m_Enabled = true;
        private Material[] m_Materials = new Material[0];
        private bool m_Instanced;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        public bool isVisible => m_Enabled && gameObject != null && gameObject.activeInHierarchy;

        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }

        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
                m_Instanced = false;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])m_Materials.Clone();
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); m_Instanced = false; }
        }

        // As in Unity: the first access gives this renderer its own copies of the shared materials.
        public Material material
        {
            get
            {
                Instance();
                return m_Materials.Length > 0 ? m_Materials[0] : null;
            }
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return (Material[])m_Materials.Clone();
            }
            set => sharedMaterials = value;
        }

        private void Instance()
        {
            if (m_Instanced) return;
            m_Instanced = true;
            if (m_Materials.Length == 0) m_Materials = new[] { DefaultMaterial() };
            for (int i = 0; i < m_Materials.Length; i++)
            {
                var source = m_Materials[i];
                if ((object)source == null) continue;
                var copy = new Material(source);
                copy.name = source.name + " (Instance)";
                m_Materials[i] = copy;
            }
        }

        internal virtual Material DefaultMaterial() => new Material(Shader.Find("Standard")) { name = "Default-Material" };
    }

    public sealed class SpriteRenderer : Renderer
    {
        private static Material s_SpritesDefault;

        public SpriteRenderer()
        {
            sharedMaterial = SpritesDefault();
        }

        private static Material SpritesDefault()
        {
            if ((object)s_SpritesDefault == null)
                s_SpritesDefault = new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" };
            return s_SpritesDefault;
        }

        internal override Material DefaultMaterial() => SpritesDefault();

        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public SpriteDrawMode drawMode { get; set; }

        private Vector2 m_Size;
        private bool m_SizeSet;
        public Vector2 size
        {
            get
            {
                if (m_SizeSet || sprite == null) return m_Size;
                return new Vector2(sprite.rect.width / sprite.pixelsPerUnit, sprite.rect.height / sprite.pixelsPerUnit);
            }
            set { m_Size = value; m_SizeSet = true; }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        private readonly List<Vector3> m_Positions = new List<Vector3>();

        public LineRenderer()
        {
            m_Positions.Add(Vector3.zero);
            m_Positions.Add(new Vector3(0f, 0f, 1f));
        }

        public int positionCount
        {
            get => m_Positions.Count;
            set
            {
                if (value < 0) value = 0;
                while (m_Positions.Count < value) m_Positions.Add(Vector3.zero);
                if (m_Positions.Count > value) m_Positions.RemoveRange(value, m_Positions.Count - value);
            }
        }

        [System.Obsolete("Use positionCount instead.")]
        public void SetVertexCount(int count) { positionCount = count; }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Count) return;
            m_Positions[index] = position;
        }

        public Vector3 GetPosition(int index) => index >= 0 && index < m_Positions.Count ? m_Positions[index] : Vector3.zero;

        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < positions.Length && i < m_Positions.Count; i++) m_Positions[i] = positions[i];
        }

        public int GetPositions(Vector3[] positions)
        {
            int n = System.Math.Min(positions.Length, m_Positions.Count);
            for (int i = 0; i < n; i++) positions[i] = m_Positions[i];
            return n;
        }

        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }

        [System.Obsolete("Use startColor and endColor instead.")]
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }

        [System.Obsolete("Use startWidth and endWidth instead.")]
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }
}
