using System.Globalization;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    public static class ColorHelper
    {
        /// <summary>
        /// "RRGGBB" or "RRGGBBAA" (either case) to a color; alpha is 1 when not given.
        /// </summary>
        public static Color HexToColor(string hex)
        {
            byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
            byte a = hex.Length >= 8 ? byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) : (byte)255;
            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        /// <summary>
        /// 0xRRGGBBAA to a color.
        /// </summary>
        public static Color UIntToColor(uint color)
        {
            return new Color(((color >> 24) & 0xFF) / 255f, ((color >> 16) & 0xFF) / 255f,
                ((color >> 8) & 0xFF) / 255f, (color & 0xFF) / 255f);
        }
    }
}
