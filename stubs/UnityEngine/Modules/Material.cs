// Stand-in for UnityEngine's Material and Shader (Unity is not available here): named shaders and the material's colour, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        private Shader() { }

        // Any name is found: a placeholder shader of that name, the same object for the same name.
        public static Shader Find(string name)
        {
            if (name == null) return null;
            if (!s_Shaders.TryGetValue(name, out var shader))
            {
                shader = new Shader { name = name };
                s_Shaders[name] = shader;
            }
            return shader;
        }
    }

    // Only the main colour ("_Color", what color reads) is kept; the other properties are set but nothing here reads them back.
    public class Material : Object
    {
        private Color m_Color = Color.white;

        // Blank placeholder (Resources.Load of art).
        private Material() : this(Shader.Find("Sprites/Default")) { }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            m_Color = source.m_Color;
        }

        public Shader shader { get; set; }

        public Color color { get => m_Color; set => m_Color = value; }

        public void SetColor(string name, Color value)
        {
            if (name == "_Color") m_Color = value;
        }

        public void SetFloat(string name, float value) { }
        public void SetInt(string name, int value) { }
        public void SetTexture(string name, Texture value) { }
        public void SetTextureOffset(string name, Vector2 value) { }
        public void SetTextureScale(string name, Vector2 value) { }
    }
}
