/*
 * Blur switches between two arrays of the same size through BlurPass, which reads one and writes
 * the other, so no pixel is averaged from values already changed in the same pass.
 */
using UnityEngine;

namespace Assets.External_Assets.Utils.screenshot
{
    /// <summary>
    /// Box blur of a readable texture: each iteration averages every pixel with its neighbours
    /// within radius, first along rows, then along columns. Works in place and returns the texture.
    /// </summary>
    public class LinearBlur
    {
        public Texture2D Blur(Texture2D image, int radius, int iterations)
        {
            // A radius or iteration count below 1 leaves the texture untouched, without reading or
            // applying its pixels.
            if (radius < 1 || iterations < 1)
            {
                return image;
            }

            int width = image.width;
            int height = image.height;
            Color[] pixels = image.GetPixels();
            Color[] buffer = new Color[pixels.Length];

            for (int i = 0; i < iterations; i++)
            {
                // Rows are read from pixels into buffer, then columns are read back into pixels,
                // so after every iteration the result sits in pixels, ready for SetPixels.
                BlurPass(pixels, buffer, width, height, radius, true);
                BlurPass(buffer, pixels, width, height, radius, false);
            }

            image.SetPixels(pixels);
            image.Apply();
            return image;
        }

        private static void BlurPass(Color[] source, Color[] target, int width, int height, int radius, bool horizontal)
        {
            int lines = horizontal ? height : width;
            int length = horizontal ? width : height;

            for (int line = 0; line < lines; line++)
            {
                for (int pos = 0; pos < length; pos++)
                {
                    float r = 0, g = 0, b = 0, a = 0;
                    int count = 0;
                    for (int k = pos - radius; k <= pos + radius; k++)
                    {
                        // Neighbours past the edge are skipped and count shrinks, so edge pixels
                        // average fewer values: with radius 2, position 0 averages positions 0 to
                        // 2, three pixels.
                        if (k < 0 || k >= length) continue;
                        Color c = horizontal ? source[line * width + k] : source[k * width + line];
                        r += c.r; g += c.g; b += c.b; a += c.a;
                        count++;
                    }
                    int index = horizontal ? line * width + pos : pos * width + line;
                    target[index] = new Color(r / count, g / count, b / count, a / count);
                }
            }
        }
    }
}
