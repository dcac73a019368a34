using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Downloads images by URL into a local cache (persistentDataPath/ImageCache) and shows them in UI images.
/// </summary>
public class AsyncImageDownload : MonoBehaviour
{
    private static AsyncImageDownload instance;

    public static AsyncImageDownload GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject("AsyncImageDownload");
            DontDestroyOnLoad(obj);
            instance = obj.AddComponent<AsyncImageDownload>();
        }
        return instance;
    }

    private string CachePath(string url)
    {
        using (MD5 md5 = MD5.Create())
        {
            StringBuilder name = new StringBuilder();
            foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(url)))
            {
                name.Append(b.ToString("x2"));
            }
            return Application.persistentDataPath + "/ImageCache/" + name + ".png";
        }
    }

    /// <summary>
    /// True when the image of this URL is already in the cache.
    /// </summary>
    public bool CheckImage(string url)
    {
        return File.Exists(CachePath(url));
    }

    /// <summary>
    /// Shows the image of this URL, from the cache or else downloaded and cached first.
    /// </summary>
    public void SetAsyncImage(string url, RawImage image)
    {
        StartCoroutine(LoadImage(url, image));
    }

    private IEnumerator LoadImage(string url, RawImage image)
    {
        string path = CachePath(url);
        if (!File.Exists(path))
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                Debug.Log("Image download error: " + url + " " + www.error);
                yield break;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, www.bytes);
        }
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(File.ReadAllBytes(path));
        if (image != null)
        {
            image.texture = texture;
        }
    }
}
