// Stand-in for UnityEngine's immediate-mode GUI (Unity is not available here): calls are accepted, nothing is drawn and no button is ever pressed.
namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color color { get; set; } = Color.white;

        public static bool Button(Rect position, string text) => false;
        public static void Label(Rect position, string text) { }
    }

    public sealed class GUISkin
    {
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle button { get; set; } = new GUIStyle();
    }

    public sealed class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public sealed class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }
}
