/*
 * Holds a product map list. SyncFactoryMaps writes the shared VirtualCCHelper.FactoryMaps, not
 * this instance, to the local factory-maps file as UTF-8 JSON.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.IO;
using Assets.Scripts.Comm;
using UniRx;

[System.Serializable]
public class FactoryMaps
{
    public List<MCCMapInfo> productList;
    /// <summary>
    /// Name is a public field, so JsonUtility writes it into the file along with productList.
    /// </summary>
    public string Name = "FactoryMaps";
    public FactoryMaps()
    {
        productList = new List<MCCMapInfo>();
    }

    // 从内存序列化FactoryMaps存储
    public void SyncFactoryMaps()
    {
        if (VirtualCCHelper.FactoryMaps != null)
        {
            string jsonFactoryMaps = JsonUtility.ToJson(VirtualCCHelper.FactoryMaps);
            string pathFactoryMaps = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalFactoryMapsFileName;
            // FileMode.Create truncates any existing file. The path is the two VirtualCCHelper
            // strings joined with no separator added.
            FileStream fs = new FileStream(pathFactoryMaps, FileMode.Create);
            byte[] data = System.Text.Encoding.UTF8.GetBytes(jsonFactoryMaps);
            fs.Write(data, 0, data.Length);
            if (fs != null)
            {
                fs.Close();
            }
        }
    }
}
