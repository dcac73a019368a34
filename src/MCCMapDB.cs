/*
 * Keeps two map lists, one for local maps and one for local project maps. SyncMCCMapDB writes the
 * shared VirtualCCHelper.MapDB to the local map file as UTF-8 JSON.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Assets.Scripts.Comm;
[System.Serializable]
public class MCCMapDB
{
    // 本地文件列表
    public List<MCCMapInfo> LocalMapList;
    public List<MCCMapInfo> LocalProjectMapList;
    public MCCMapDB()
    {
        LocalMapList = new List<MCCMapInfo>();
        LocalProjectMapList = new List<MCCMapInfo>();
    }

    // 从内存序列化本地Map存储
    public void SyncMCCMapDB()
    {
        // A null MapDB writes nothing and leaves any earlier file untouched.
        if (VirtualCCHelper.MapDB != null)
        {
            string jsonMCCMap = JsonUtility.ToJson(VirtualCCHelper.MapDB);
            string pathMCCMap = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMapFileName;
            // Create mode truncates, so the file holds exactly the latest snapshot of both lists.
            FileStream fs = new FileStream(pathMCCMap, FileMode.Create);
            byte[] data = System.Text.Encoding.UTF8.GetBytes(jsonMCCMap);
            fs.Write(data, 0, data.Length);
            if (fs != null)
            {
                fs.Close();
            }
        }
    }
}
