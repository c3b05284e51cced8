/*
 * Shared colours parsed once from hex strings when the class initialises, so callers never parse
 * them again.
 */
using Assets.External_Assets.Utils;
using UnityEngine;

namespace Assets.Main.src.app.components
{
    public static class ColorDef
    {
        public static Color COLOR_DISABLED = ColorHelper.HexToColor("80808080");
        public static Color COLOR_DISABLED2 = ColorHelper.HexToColor("C8C8C880");
        public static Color COLOR_WHITE = ColorHelper.HexToColor("FFFFFFFF");
    }
}
