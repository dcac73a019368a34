/*
 * Serializable list of local orders, one per drawing, which SyncMCCOrderDB writes as JSON into the
 * config folder.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Assets.Scripts.Comm;

// 本地订单列表，每个图纸一条
[System.Serializable]
public class MCCOrderDB
{
    public List<MCCOrderInfo> LocalOrderList;

    public MCCOrderDB()
    {
        LocalOrderList = new List<MCCOrderInfo>();
    }

    // 从内存序列化本地订单存储
    public void SyncMCCOrderDB()
    {
        // 与MCCMapDB相同，保存的是VirtualCCHelper中的共享对象
        if (VirtualCCHelper.OrderDB != null)
        {
            // Calling this on any instance writes the same file. Nothing is written while the
            // shared object is null, and File.WriteAllText replaces any existing file.
            string json = JsonUtility.ToJson(VirtualCCHelper.OrderDB);
            File.WriteAllText(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalOrderInfoFileName, json);
        }
    }
}
