using UnityEngine;
using UnityEngine.UI;

namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// Scrolls this object's texture sideways without end (e.g. the striped banner strips): the x
    /// texture offset moves by _OffsetXSpeed per second, and _Brightness goes to the shader. Works
    /// on a SpriteRenderer or a UI Image, each with its own material copy so that strips moving
    /// in opposite directions do not share one offset.
    /// </summary>
    public class InfiniteMove : UpdateInEditor
    {
        public const string MAIN_TEX = "_MainTex";
        public const string BRIGHTNESS = "_Brightness";

        public float _OffsetX;
        public float _OffsetXSpeed;
        public float _Brightness = 1f;

        private Material m_Material;

        private void Start()
        {
            var ownRenderer = GetComponent<Renderer>();
            if (ownRenderer != null)
            {
                m_Material = ownRenderer.material;
            }
            else
            {
                var image = GetComponent<Image>();
                m_Material = new Material(image.material);
                image.material = m_Material;
            }
        }

        protected override void Update2()
        {
            // Nothing moves until Start has taken the material.
            if (m_Material == null) return;

            // A still offset is left as set, so a tween can slide it (e.g. from -1.25 to -0.11);
            // a moving one wraps within one texture width.
            if (_OffsetXSpeed != 0f)
            {
                _OffsetX = Mathf.Repeat(_OffsetX + _OffsetXSpeed * GetDeltaTime(), 1f);
            }

            m_Material.SetTextureOffset(MAIN_TEX, new Vector2(_OffsetX, 0f));
            m_Material.SetFloat(BRIGHTNESS, _Brightness);
        }
    }
}
