using UnityEngine;

namespace Assets.External_Assets.DORDELIX.core
{
    /// <summary>
    /// Materials shared by many objects, made once. Created on first use of Instance.
    /// </summary>
    public class SharedMST
    {
        private static SharedMST m_Instance;

        public static SharedMST Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new SharedMST();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Tints by the image or sprite color (used for the dimmed screenshot backgrounds).
        /// </summary>
        public Material MATERIAL_BASIC_TINT = new Material(Shader.Find("ts/fast/ColorizeBasic"));

        /// <summary>
        /// Plain alpha sprite material (used for the letterbox bars).
        /// </summary>
        public Material MATERIAL_NON_RENDER = new Material(Shader.Find("ts/fast/SpriteAlpha"));
    }
}
