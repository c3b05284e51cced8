// Stand-in for UnityEngine's immediate-mode GUI (Unity is not available here): nothing is drawn; the OnGUI pass keeps each control's text for the host, and a button the host pressed returns true on the next pass.
namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
        public static Color backgroundColor { get; set; } = Color.white;

        public static bool Button(Rect position, string text)
        {
            Engine.GuiControls.Add((text, true));
            if (Engine.s_GuiPress != text) return false;
            Engine.s_GuiPress = null;
            return true;
        }

        public static void Label(Rect position, string text) { Engine.GuiControls.Add((text, false)); }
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
