using UnityEngine;

namespace Assets.External_Assets.Utils.screenshot
{
    /// <summary>
    /// Captures of the current screen, used as dimmed popup backgrounds.
    /// Nothing is rendered here (no renderer), so a capture is a blank texture of the right size:
    /// the small one is blurred like a real capture would be, then made into a sprite.
    /// </summary>
    public static class ScreenshotHelper
    {
        /// <summary>
        /// A small capture, width pixels wide with the screen's aspect, blurred.
        /// </summary>
        public static Sprite TakeScreenshot(int width = 200, int blurRadius = 2, int iterations = 2)
        {
            int height = Mathf.Max(1, (int)(width * (Screen.height / (float)Screen.width)));

            Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
            texture = new LinearBlur().Blur(texture, blurRadius, iterations);

            return Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
        }

        /// <summary>
        /// A capture at full screen size, not blurred.
        /// </summary>
        public static Sprite TakeScreenshotFullScreen()
        {
            Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            texture.Apply();

            return Sprite.Create(texture, new Rect(0, 0, Screen.width, Screen.height), new Vector2(0.5f, 0.5f));
        }
    }
}
