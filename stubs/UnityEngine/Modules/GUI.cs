// Stand-in for UnityEngine's immediate-mode GUI (Unity is not available here): calls are accepted, nothing is drawn and no button is ever pressed.
namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
        public static Color backgroundColor { get; set; } = Color.white;

        public static bool Button(Rect position, string text) => false;
        public static void Label(Rect position, string text) { }
    }

    public sealed class GUISkin
    {
        public GUIStyle label { get; } = new GUIStyle();
        public GUIStyle button { get; } = new GUIStyle();
    }

    public sealed class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public sealed class GUIStyleState
    {
        public Texture2D background { get; set; }
    }
}
