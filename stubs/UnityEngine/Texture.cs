// Stand-in for Texture, Texture2D, RenderTexture, Sprite and WebCamTexture: real pixels and PNG (StbImageSharp,
// StbImageWriteSharp); a render target holds its camera's background colour; the one webcam shows the CC_WEBCAM image.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;

        static Texture2D()
        {
            // No per-row filter search: it doubled the time of a screen-sized PNG.
            StbImageWrite.stbi_write_force_png_filter = 0;
        }

        /// <summary>A blank placeholder texture.</summary>
        public Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            // mipChain is ignored and no mipmap levels exist. The format is only recorded, as
            // pixels are always held as Color32.
            format = textureFormat;
            Resize(width, height);
        }

        public TextureFormat format { get; private set; }

        void Resize(int w, int h)
        {
            base.width = w;
            base.height = h;
            pixels = new Color32[w * h];
            Array.Fill(pixels, new Color32(205, 205, 205, 255));
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])pixels.Clone();
        }

        public void SetPixels32(Color32[] colors)
        {
            Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
        }

        public Color GetPixel(int x, int y)
        {
            // Out-of-range coordinates are always clamped, whatever wrapMode says, so
            // GetPixelBilinear clamps at the edges too. Unity repeats them when wrapMode is
            // Repeat.
            x = Math.Clamp(x, 0, width - 1);
            y = Math.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
            {
                pixels[y * width + x] = color;
            }
        }

        /// <summary>The colour at normalized coordinates (0..1, bottom-left origin), blended from the four nearest pixels.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f;
            float y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x);
            int y0 = (int)Math.Floor(y);
            float fx = x - x0;
            float fy = y - y0;
            Color a = Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color b = Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Lerp(a, b, fy);
        }

        static Color Lerp(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        /// <summary>
        /// This does nothing, because pixel writes already land in the array that the reads and
        /// EncodeToPNG use. Unity's Apply uploads them to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>Copies the active render target's pixels: its camera's background colour (nothing is drawn).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Color32 fill = RenderTexture.active != null ? (Color32)RenderTexture.active.fill : new Color32(0, 0, 0, 255);
            int w = Math.Min((int)source.width, width - destX);
            int h = Math.Min((int)source.height, height - destY);
            for (int y = Math.Max(0, -destY); y < h; y++)
            {
                Array.Fill(pixels, fill, (destY + y) * width + destX + Math.Max(0, -destX), Math.Max(0, w - Math.Max(0, -destX)));
            }
        }

        public byte[] EncodeToPNG()
        {
            byte[] data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[(height - 1 - y) * width + x];
                    int i = (y * width + x) * 4;
                    data[i] = c.r;
                    data[i + 1] = c.g;
                    data[i + 2] = c.b;
                    data[i + 3] = c.a;
                }
            }
            using (MemoryStream stream = new MemoryStream())
            {
                new ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }

        /// <summary>Decodes a PNG or JPG into this texture, taking the image's size; false when the data is no image.</summary>
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            Resize(image.Width, image.Height);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = (y * width + x) * 4;
                    pixels[(height - 1 - y) * width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
                }
            }
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        internal Color fill;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // rect and pivot are ignored, so the sprite stands for the whole texture. Unity cuts
            // out rect and places it by pivot.
            return new Sprite { texture = texture, name = texture != null ? texture.name : "" };
        }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    /// <summary>The camera device: one device when CC_WEBCAM names an image file, whose pixels it shows.</summary>
    public class WebCamTexture : Texture
    {
        readonly Texture2D frame = new Texture2D(0, 0);

        /// <summary>
        /// deviceName and the requested size are ignored, whereas Unity uses them to choose the
        /// device and resolution.
        /// </summary>
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
        {
        }

        public static WebCamDevice[] devices
        {
            get
            {
                string file = StandIn.Settings.Webcam;
                return string.IsNullOrEmpty(file) ? new WebCamDevice[0] : new[] { new WebCamDevice { name = "StandIn Camera" } };
            }
        }

        public override int width { get { return frame.width; } }
        public override int height { get { return frame.height; } }

        public void Play()
        {
            string file = StandIn.Settings.Webcam;
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
            {
                frame.LoadImage(File.ReadAllBytes(file));
            }
        }

        public void Stop()
        {
        }

        public Color32[] GetPixels32()
        {
            return frame.GetPixels32();
        }
    }
}
