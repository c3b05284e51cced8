// Stand-in for UnityEngine's Texture, Texture2D, RenderTexture and their format enums (Unity is not available here): pixel buffers in memory, nothing is drawn.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        RGBA4444 = 13,
    }

    public enum RenderTextureFormat
    {
        Default = 7,
    }

    public class Texture : Object
    {
        protected int m_Width = 1;
        protected int m_Height = 1;

        protected Texture() { }

        public int width => m_Width;
        public int height => m_Height;
    }

    public class Texture2D : Texture
    {
        private Color[] m_Pixels;

        // Blank placeholder (Resources.Load of art): 1x1.
        private Texture2D() : this(1, 1) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = Math.Max(1, width);
            m_Height = Math.Max(1, height);
            m_Pixels = NewPixels(m_Width, m_Height);
        }

        private static Color[] NewPixels(int w, int h)
        {
            var p = new Color[w * h];
            // A new texture is white until written.
            for (int i = 0; i < p.Length; i++) p[i] = new Color(1f, 1f, 1f, 1f);
            return p;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            m_Pixels[y * m_Width + x] = color;
        }

        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length));
        }

        public Color[] GetPixels() => (Color[])m_Pixels.Clone();

        // Uploading to the GPU: nothing to do here.
        public void Apply() { }

        // Copies from the active RenderTexture (what the last Camera.Render left there).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            var rt = RenderTexture.active;
            int sx = (int)source.x, sy = (int)source.y, w = (int)source.width, h = (int)source.height;
            for (int j = 0; j < h; j++)
                for (int i = 0; i < w; i++)
                {
                    Color c = rt != null ? rt.GetPixel(sx + i, sy + j) : Color.black;
                    SetPixel(destX + i, destY + j, c);
                }
        }

        // Reads the size from a PNG or JPEG header; pixel data is not decoded (left white).
        // Bytes that are neither leave the texture 1x1.
        internal bool LoadImage(byte[] data)
        {
            if (data == null) return false;
            if (TryReadImageSize(data, out int w, out int h))
            {
                m_Width = w;
                m_Height = h;
                m_Pixels = NewPixels(w, h);
                return true;
            }
            m_Width = 1;
            m_Height = 1;
            m_Pixels = NewPixels(1, 1);
            return false;
        }

        private static bool TryReadImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            // PNG: signature then the IHDR chunk with big-endian width and height.
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            // JPEG: walk the markers to a start-of-frame.
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte marker = d[i + 1];
                    if (marker == 0xFF) { i++; continue; }
                    int len = (d[i + 2] << 8) | d[i + 3];
                    bool sof = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                    if (sof)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public class RenderTexture : Texture
    {
        private Color[] m_Pixels;

        private RenderTexture() : this(1, 1, 0, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_Width = Math.Max(1, width);
            m_Height = Math.Max(1, height);
        }

        public static RenderTexture active { get; set; }

        // What a camera render leaves: the whole target cleared to the camera's background colour.
        internal void Fill(Color c)
        {
            m_Pixels = new Color[m_Width * m_Height];
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = c;
        }

        internal Color GetPixel(int x, int y)
        {
            if (m_Pixels == null || x < 0 || y < 0 || x >= m_Width || y >= m_Height) return Color.black;
            return m_Pixels[y * m_Width + x];
        }
    }
}
