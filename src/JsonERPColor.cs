/*
 * Models a color response with a code, a message, a raw JSON string, a single item and an item
 * list. SyncData serializes the shared VirtualCCHelper.CurrentERPColorData, not this instance, and
 * overwrites the local color file with it as UTF-8 JSON.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Assets.Scripts.Comm;

[System.Serializable]
public class JsonERPColor
{
    [SerializeField]
    public int code;
    [SerializeField]
    public string message;
    [SerializeField]
    public string jsonData;    
    [SerializeField]
    public JsonERPColorItem data;
    [SerializeField]
    public List<JsonERPColorItem> dataList;

    // 从内存序列化CurrentERPColorData存储
    public void SyncData()
    {
        // When CurrentERPColorData is null, nothing is written and the previous file stays as it
        // was.
        if (VirtualCCHelper.CurrentERPColorData != null)
        {
            string jsoLocalERPColorData = JsonUtility.ToJson(VirtualCCHelper.CurrentERPColorData);
            string pathMCCLocalERPColorData = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalERPColorFileName;
            // FileMode.Create truncates, so the file holds only the latest snapshot. The path is
            // the folder and file name joined directly.
            FileStream fs = new FileStream(pathMCCLocalERPColorData, FileMode.Create);
            byte[] data = System.Text.Encoding.UTF8.GetBytes(jsoLocalERPColorData);
            fs.Write(data, 0, data.Length);
            if (fs != null)
            {
                fs.Close();
            }
        }
    }
}
[System.Serializable]
public class JsonERPColorItem
{
    [SerializeField]
    public int id;
    [SerializeField]
    public int app_id;
    [SerializeField]
    public int domain_id;
    [SerializeField]
    public int creator_id;
    [SerializeField]
    public string name;
    [SerializeField]
    public string url;
    [SerializeField]
    public string created_at;
    [SerializeField]
    public string updated_at;

    public JsonERPColorItem(int id, int app_id, int domain_id, int creator_id, string name, string url, string created_at, string updated_at)
    {
        this.id = id;
        this.app_id = app_id;
        this.domain_id = domain_id;
        this.creator_id = creator_id;
        this.name = name;
        this.url = url;
        this.created_at = created_at;
        this.updated_at = updated_at;
    }
}
