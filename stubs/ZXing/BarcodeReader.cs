// Stand-in for ZXing's Unity reader: decodes Unity's Color32 pixels (rows bottom to top) with the ZXing.Net package.
using UnityEngine;

namespace ZXing
{
    public class BarcodeReader : BarcodeReaderGeneric
    {
        public Result Decode(Color32[] rawColor32, int width, int height)
        {
            if (rawColor32 == null || width <= 0 || height <= 0 || rawColor32.Length < width * height)
                return null;
            byte[] rgb = new byte[width * height * 3];
            for (int y = 0; y < height; y++)
            {
                int src = (height - 1 - y) * width;
                for (int x = 0; x < width; x++)
                {
                    Color32 c = rawColor32[src + x];
                    int dst = (y * width + x) * 3;
                    rgb[dst] = c.r;
                    rgb[dst + 1] = c.g;
                    rgb[dst + 2] = c.b;
                }
            }
            return Decode(new RGBLuminanceSource(rgb, width, height, RGBLuminanceSource.BitmapFormat.RGB24));
        }
    }
}
