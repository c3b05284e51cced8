// Stand-in for UnityEngine's Input (Unity is not available here): keys and mouse as the host sets them for the frame.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.s_KeysDown.Contains(key);

        public static bool GetMouseButtonDown(int button) => Engine.s_MouseDown.Contains(button);

        public static bool GetMouseButtonUp(int button) => Engine.s_MouseUp.Contains(button);

        public static Vector3 mousePosition => Engine.MousePosition;
    }

    public enum KeyCode
    {
        Escape = 27,
    }
}
