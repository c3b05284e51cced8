// Stand-in for UnityEngine's Material and Shader (Unity is not available here): named shaders and stored material properties, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> s_PropertyIds = new Dictionary<string, int>();
        private static readonly List<string> s_PropertyNames = new List<string>();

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

        public static int PropertyToID(string name)
        {
            if (!s_PropertyIds.TryGetValue(name, out int id))
            {
                id = s_PropertyNames.Count;
                s_PropertyNames.Add(name);
                s_PropertyIds[name] = id;
            }
            return id;
        }

        internal static string IdToName(int id) => id >= 0 && id < s_PropertyNames.Count ? s_PropertyNames[id] : "";

        public bool isSupported => true;
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();
        private readonly HashSet<string> m_Keywords = new HashSet<string>();
        private int m_RenderQueue = -1;

        // Blank placeholder (Resources.Load of art).
        private Material() : this(Shader.Find("Sprites/Default")) { }

        public Material(Shader shader)
        {
            this.shader = shader;
            m_Colors["_Color"] = Color.white;
            m_Textures["_MainTex"] = null;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
            m_Scales = new Dictionary<string, Vector2>(source.m_Scales);
            m_Keywords = new HashSet<string>(source.m_Keywords);
            m_RenderQueue = source.m_RenderQueue;
        }

        public Shader shader { get; set; }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }

        public int renderQueue { get => m_RenderQueue < 0 ? 3000 : m_RenderQueue; set => m_RenderQueue = value; }

        public string[] shaderKeywords
        {
            get { var a = new string[m_Keywords.Count]; m_Keywords.CopyTo(a); return a; }
            set { m_Keywords.Clear(); if (value != null) foreach (var k in value) m_Keywords.Add(k); }
        }

        public bool HasProperty(string name) =>
            m_Floats.ContainsKey(name) || m_Colors.ContainsKey(name) || m_Vectors.ContainsKey(name) || m_Textures.ContainsKey(name);
        public bool HasProperty(int nameID) => HasProperty(Shader.IdToName(nameID));

        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public void SetFloat(int nameID, float value) => SetFloat(Shader.IdToName(nameID), value);
        public float GetFloat(string name) => m_Floats.TryGetValue(name, out var v) ? v : 0f;
        public float GetFloat(int nameID) => GetFloat(Shader.IdToName(nameID));

        public void SetInt(string name, int value) { m_Floats[name] = value; }
        public void SetInt(int nameID, int value) => SetInt(Shader.IdToName(nameID), value);
        public int GetInt(string name) => (int)GetFloat(name);
        public int GetInt(int nameID) => GetInt(Shader.IdToName(nameID));

        public void SetColor(string name, Color value) { m_Colors[name] = value; }
        public void SetColor(int nameID, Color value) => SetColor(Shader.IdToName(nameID), value);
        public Color GetColor(string name)
        {
            if (m_Colors.TryGetValue(name, out var c)) return c;
            if (m_Vectors.TryGetValue(name, out var v)) return v;
            return new Color(0f, 0f, 0f, 0f);
        }
        public Color GetColor(int nameID) => GetColor(Shader.IdToName(nameID));

        public void SetVector(string name, Vector4 value) { m_Vectors[name] = value; }
        public void SetVector(int nameID, Vector4 value) => SetVector(Shader.IdToName(nameID), value);
        public Vector4 GetVector(string name)
        {
            if (m_Vectors.TryGetValue(name, out var v)) return v;
            if (m_Colors.TryGetValue(name, out var c)) return c;
            return Vector4.zero;
        }
        public Vector4 GetVector(int nameID) => GetVector(Shader.IdToName(nameID));

        public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
        public void SetTexture(int nameID, Texture value) => SetTexture(Shader.IdToName(nameID), value);
        public Texture GetTexture(string name) => m_Textures.TryGetValue(name, out var t) ? t : null;
        public Texture GetTexture(int nameID) => GetTexture(Shader.IdToName(nameID));

        public void SetTextureOffset(string name, Vector2 value) { m_Offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) => m_Offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
        public void SetTextureScale(string name, Vector2 value) { m_Scales[name] = value; }
        public Vector2 GetTextureScale(string name) => m_Scales.TryGetValue(name, out var v) ? v : Vector2.one;

        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) => m_Keywords.Contains(keyword);

        public void CopyPropertiesFromMaterial(Material mat)
        {
            foreach (var p in mat.m_Floats) m_Floats[p.Key] = p.Value;
            foreach (var p in mat.m_Colors) m_Colors[p.Key] = p.Value;
            foreach (var p in mat.m_Vectors) m_Vectors[p.Key] = p.Value;
            foreach (var p in mat.m_Textures) m_Textures[p.Key] = p.Value;
            foreach (var p in mat.m_Offsets) m_Offsets[p.Key] = p.Value;
            foreach (var p in mat.m_Scales) m_Scales[p.Key] = p.Value;
            m_Keywords.Clear();
            foreach (var k in mat.m_Keywords) m_Keywords.Add(k);
        }
    }
}
