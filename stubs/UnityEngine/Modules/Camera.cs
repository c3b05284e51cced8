// Stand-in for UnityEngine's Camera (Unity is not available here): orthographic screen/world mapping; Render only clears its target.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4,
    }

    public sealed class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        // The enabled camera tagged MainCamera (or named "Main Camera"), else the first enabled camera in the scene.
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (var cam in SceneCameras())
                {
                    if (!cam.isActiveAndEnabled) continue;
                    if (cam.gameObject.tag == "MainCamera" || cam.gameObject.name == "Main Camera") return cam;
                    if (any == null) any = cam;
                }
                return any;
            }
        }

        public static Camera current => main;

        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (var cam in SceneCameras()) if (cam.isActiveAndEnabled) list.Add(cam);
                return list.ToArray();
            }
        }

        public static int allCamerasCount => allCameras.Length;

        private static List<Camera> SceneCameras()
        {
            var list = new List<Camera>();
            foreach (var root in Engine.Roots.ToArray())
                if (root != null) list.AddRange(root.GetComponentsInChildren<Camera>(true));
            return list;
        }

        public int pixelWidth => (object)targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width);
        public int pixelHeight => (object)targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height);
        public Rect pixelRect => new Rect(0f, 0f, pixelWidth, pixelHeight);

        private float m_Aspect = -1f;
        public float aspect
        {
            get => m_Aspect > 0f ? m_Aspect : (pixelHeight > 0 ? pixelWidth / (float)pixelHeight : 1f);
            set => m_Aspect = value;
        }
        public void ResetAspect() { m_Aspect = -1f; }

        // Screen pixels (origin bottom-left) to world, with the plain orthographic projection; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = pixelHeight, w = pixelWidth;
            float vx = w > 0 ? position.x / w : 0f, vy = h > 0 ? position.y / h : 0f;
            return ViewportToWorldPoint(new Vector3(vx, vy, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfH = orthographicSize, halfW = orthographicSize * aspect;
            var local = new Vector3((position.x * 2f - 1f) * halfW, (position.y * 2f - 1f) * halfH, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfH = orthographicSize, halfW = orthographicSize * aspect;
            return new Vector3(halfW != 0f ? (local.x / halfW + 1f) / 2f : 0f, halfH != 0f ? (local.y / halfH + 1f) / 2f : 0f, local.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position) =>
            new Vector3(pixelWidth > 0 ? position.x / pixelWidth : 0f, pixelHeight > 0 ? position.y / pixelHeight : 0f, position.z);

        public Vector3 ViewportToScreenPoint(Vector3 position) => new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);

        // Nothing is drawn: the target (or the screen) is cleared to the background colour.
        public void Render()
        {
            if ((object)targetTexture != null) targetTexture.Fill(backgroundColor);
        }
    }
}
