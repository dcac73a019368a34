using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The order confirmation window (Confirmations prefab): one image a path of pathList.
/// </summary>
public class ConfirmationsMgr : MonoBehaviour
{
    public List<string> pathList = new List<string>();
    public GameObject ContentTarget;

    /// <summary>
    /// Replaces the shown images with those of pathList.
    /// </summary>
    public void InitConfirm()
    {
        for (int i = ContentTarget.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(ContentTarget.transform.GetChild(i).gameObject);
        }
        foreach (string path in pathList)
        {
            GameObject item = new GameObject("Image");
            item.transform.SetParent(ContentTarget.transform);
            AsyncImageDownload.GetInstance().SetAsyncImage(path, item.AddComponent<RawImage>());
        }
    }
}
