// Stand-in for ZXing's Unity writer: encodes with the ZXing.Net package into Unity's Color32 pixels (rows bottom to top).
using ZXing.Common;
using UnityEngine;

namespace ZXing
{
    public class BarcodeWriter : BarcodeWriterGeneric
    {
        public Color32[] Write(string contents)
        {
            BitMatrix matrix = Encode(contents);
            int width = matrix.Width;
            int height = matrix.Height;
            Color32 black = new Color32(0, 0, 0, 255);
            Color32 white = new Color32(255, 255, 255, 255);
            Color32[] pixels = new Color32[width * height];
            for (int y = 0; y < height; y++)
            {
                int row = (height - 1 - y) * width;
                for (int x = 0; x < width; x++)
                    pixels[row + x] = matrix[x, y] ? black : white;
            }
            return pixels;
        }
    }
}
