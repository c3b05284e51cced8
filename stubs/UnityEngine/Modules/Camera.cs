// Stand-in for UnityEngine's Camera (Unity is not available here): orthographic screen-to-world mapping; Render only clears its target.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private static readonly Color s_Background = new Color(0.19f, 0.3f, 0.47f, 0f);

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public RenderTexture targetTexture { get; set; }

        // The enabled camera tagged MainCamera (or named "Main Camera"), else the first enabled camera in the scene.
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (var root in Engine.Roots.ToArray())
                {
                    if (root == null) continue;
                    foreach (var cam in root.GetComponentsInChildren<Camera>(true))
                    {
                        if (!cam.isActiveAndEnabled) continue;
                        if (cam.gameObject.tag == "MainCamera" || cam.gameObject.name == "Main Camera") return cam;
                        if (any == null) any = cam;
                    }
                }
                return any;
            }
        }

        private int PixelWidth => (object)targetTexture != null ? targetTexture.width : Screen.width;
        private int PixelHeight => (object)targetTexture != null ? targetTexture.height : Screen.height;

        // Screen pixels (origin bottom-left) to world: the orthographic view is 2 * orthographicSize high and
        // as wide as the aspect says, centred on the camera; z is the distance in front of it.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float w = PixelWidth, h = PixelHeight;
            float aspect = h > 0 ? w / h : 1f;
            float vx = w > 0 ? position.x / w : 0f, vy = h > 0 ? position.y / h : 0f;
            var local = new Vector3((vx * 2f - 1f) * orthographicSize * aspect, (vy * 2f - 1f) * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }

        // Nothing is drawn: the target is cleared to the background colour.
        public void Render()
        {
            if ((object)targetTexture != null) targetTexture.Fill(s_Background);
        }
    }
}
