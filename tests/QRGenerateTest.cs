/*
 * Checks the round trip: the PNG that Generate writes is loaded into a texture and decoded by
 * ZXing, and the decoded text must equal the text that was passed in.
 */
using System;
using System.IO;
using Assets.Scripts.Comm;
using StandIn;
using UnityEngine;
using Xunit;
using ZXing;

namespace Tests
{
    public class QRGenerateTest
    {
        // Job 11: QRGenerate writes the code of a design as a PNG beside the designs, and ZXing reads it back.
        [Fact]
        public void GeneratedPngReadsBackAsItsText()
        {
            Engine.Reset();
            // A new GUID-named temp folder each run keeps a PNG left by an earlier run from
            // passing the test.
            string data = Path.Combine(Path.GetTempPath(), "cc-qr-" + Guid.NewGuid().ToString("N"));
            Settings.DataPath = data;
            // The trailing slash matters because the PNG path is later built by plain string
            // concatenation.
            VirtualCCHelper.JsonFolderPath = data + "/LocalDB/";
            Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath);

            QRGenerate.Instance.Generate("FactoryMaps_101");

            // The 2x2 size is replaced by the PNG's own size when LoadImage succeeds.
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(File.ReadAllBytes(VirtualCCHelper.JsonFolderPath + "FactoryMaps_101QR.png"));
            Result result = new BarcodeReader().Decode(texture.GetPixels32(), texture.width, texture.height);
            // Decode returns null when it finds no code, so this assert separates an unreadable
            // image from a wrong text.
            Assert.NotNull(result);
            Assert.Equal("FactoryMaps_101", result.Text);
        }
    }
}
