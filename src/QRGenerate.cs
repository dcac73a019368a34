/*
 * Encodes strings as 256 by 256 QR code PNG files through ZXing and Unity textures. Instance
 * lazily creates one persistent host object carrying the component and runs Init, which creates
 * the QRImageCache folder if it is missing. Each Generate overload encodes the text, copies the
 * pixels into a texture and converts it to PNG. It then builds the file path through
 * ResolveInside, which returns null for any path outside the base folder.
 */
using System.Collections.Generic;
using UnityEngine;
using ZXing;
using ZXing.QrCode;
using Assets.Scripts.Comm;
using System.IO;

public class QRGenerate : MonoBehaviour
{
    private static QRGenerate _instance;

    public QRGenerate()
    {

    }


    public static QRGenerate GetInstance()
    {
        return Instance;
    }

    public static QRGenerate Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject host = new GameObject("QRGenerateMgr");
                _instance = host.AddComponent<QRGenerate>();
                // Keeping the host across scene loads means the cached instance is not destroyed
                // along with a scene.
                DontDestroyOnLoad(host);
                _instance.Init();
            }
            return _instance;
        }
    }


    public string Path
    {
        get
        {
            return VirtualCCHelper.JsonFolderPath + "QRImageCache/";
        }
    }

    public void Init()
    {
        if(!Directory.Exists(Path))
        {
            Directory.CreateDirectory(Path);
        }
    }
    /// <summary>
    /// 生成二维码
    /// </summary>
    /// <param name="textForEncoding"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    private static Color32[] Encode(string textForEncoding, int width, int height)
    {
        var writer = new BarcodeWriter
        {
            Format = BarcodeFormat.QR_CODE,
            Options = new QrCodeEncodingOptions
            {
                Height = height,
                Width = width,
            }
        };
        return writer.Write(textForEncoding);
    }

    /// <summary>
    /// Returns the absolute path of fileName under baseFolder, or null when that path falls outside
    /// it; a null or empty baseFolder means the current directory. Example: base "/data/" with
    /// "aQR.png" gives "/data/aQR.png", while "../aQR.png" resolves to "/aQR.png", fails the
    /// ordinal prefix check and yields null.
    /// </summary>
    private static string ResolveInside(string baseFolder, string fileName)
    {
        string root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
        // The trailing separator stops a sibling such as "/dataX" from passing the prefix test for
        // root "/data".
        if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()))
            root += System.IO.Path.DirectorySeparatorChar;
        string full = System.IO.Path.GetFullPath(System.IO.Path.Combine(root, (baseFolder ?? string.Empty) == string.Empty ? fileName : (baseFolder + fileName).Substring(baseFolder.Length)));
        return full.StartsWith(root, System.StringComparison.Ordinal) ? full : null;
    }

    public void Generate(string textForEncoding)
    {
        //创建Texture2D
        Texture2D encoded = new Texture2D(256, 256);
        var color32 = Encode(textForEncoding, encoded.width, encoded.height);
        encoded.SetPixels32(color32);
        encoded.Apply();
        var bytes = encoded.EncodeToPNG();
        // This overload writes directly into VirtualCCHelper.JsonFolderPath, not into the
        // QRImageCache folder that the list overload uses.
        string target = ResolveInside(VirtualCCHelper.JsonFolderPath, textForEncoding + "QR.png");
        if (target == null)
        {
            Debug.LogError("Invalid QR file name: " + textForEncoding);
            return;
        }
        File.WriteAllBytes(target, bytes);
    }
    /// <summary>
    /// 并发现生成
    /// </summary>
    /// <param name="encodeList"></param>
    public void Generate(List<string> encodeList)
    {
        //创建Texture2D
        Texture2D encoded = new Texture2D(256, 256);
        // One texture is reused for every item, and each pass overwrites all of its pixels. The
        // return below skips only the current item.
        encodeList.ForEach(item =>
        {
            var color32 = Encode(item, encoded.width, encoded.height);
            encoded.SetPixels32(color32);
            encoded.Apply();
            var bytes = encoded.EncodeToPNG();
            string target = ResolveInside(Path, item + "QR.png");
            if (target == null)
            {
                Debug.LogError("Invalid QR file name: " + item);
                return;
            }
            File.WriteAllBytes(target, bytes);
        });
    }
}
