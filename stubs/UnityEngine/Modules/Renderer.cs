// Stand-in for UnityEngine's Renderer, SpriteRenderer and LineRenderer (Unity is not available here): they hold what they would draw; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];
        [System.NonSerialized] private bool m_Instanced;

        public bool enabled { get; set; } = true;

        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }

        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set
            {
                m_Materials = new[] { value };
                m_Instanced = false;
            }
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
                m_Materials[i] = new Material(source) { name = source.name + " (Instance)" };
            }
        }

        internal virtual Material DefaultMaterial() => new Material(Shader.Find("Standard")) { name = "Default-Material" };
    }

    public sealed class SpriteRenderer : Renderer
    {
        private static Material s_SpritesDefault;

        // A new sprite renderer draws with Unity's shared Sprites-Default material.
        public SpriteRenderer()
        {
            sharedMaterial = DefaultMaterial();
        }

        internal override Material DefaultMaterial()
        {
            if ((object)s_SpritesDefault == null)
                s_SpritesDefault = new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" };
            return s_SpritesDefault;
        }

        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class LineRenderer : Renderer
    {
        private List<Vector3> m_Positions = new List<Vector3> { Vector3.zero, new Vector3(0f, 0f, 1f) };
        private Color m_StartColor = Color.white;
        private Color m_EndColor = Color.white;

        [System.Obsolete("Use positionCount instead.")]
        public void SetVertexCount(int count)
        {
            if (count < 0) count = 0;
            while (m_Positions.Count < count) m_Positions.Add(Vector3.zero);
            if (m_Positions.Count > count) m_Positions.RemoveRange(count, m_Positions.Count - count);
        }

        /// <summary>
        /// An out-of-range index is silently ignored here, while Unity logs an error.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Count) return;
            m_Positions[index] = position;
        }

        [System.Obsolete("Use startColor and endColor instead.")]
        public void SetColors(Color start, Color end)
        {
            m_StartColor = start;
            m_EndColor = end;
        }
    }
}
