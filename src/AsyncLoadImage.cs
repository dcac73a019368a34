/*
 * Lazily created singleton that reads an image file from disk synchronously and puts it on a UI
 * component. LoadRawImage assigns the texture directly, while LoadImage wraps it in a sprite. Both
 * go through LoadTexture, and a null component or a null texture leaves the component unchanged.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads a local PNG file into a UI image; a missing file leaves the image as it is.
/// </summary>
public class AsyncLoadImage
{
    private static AsyncLoadImage instance;

    public static AsyncLoadImage Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AsyncLoadImage();
            }
            return instance;
        }
    }

    public void LoadRawImage(RawImage rawImage, string path)
    {
        Texture2D texture = LoadTexture(path);
        if (rawImage != null && texture != null)
        {
            rawImage.texture = texture;
        }
    }

    public void LoadImage(Image image, string path)
    {
        Texture2D texture = LoadTexture(path);
        if (image != null && texture != null)
        {
            // The sprite covers the whole texture and has its pivot at the centre (0.5, 0.5).
            image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }

    private Texture2D LoadTexture(string path)
    {
        if (!File.Exists(path))
        {
            return null;
        }
        // The 2x2 size is only a starting size; LoadImage replaces it with the file's own
        // dimensions.
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(File.ReadAllBytes(path));
        return texture;
    }
}
