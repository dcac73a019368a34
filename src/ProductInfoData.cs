/*
 * Serializable list of products with their order fields. SyncProductInfoData writes the shared
 * VirtualCCHelper copy to the product file in the config folder.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Assets.Scripts.Comm;

// 服务器的产品列表
[System.Serializable]
public class ProductInfoData
{
    public List<ProductInfoKS> ProductInfoList;

    public ProductInfoData()
    {
        ProductInfoList = new List<ProductInfoKS>();
    }

    // 从内存序列化本地产品存储
    public void SyncProductInfoData()
    {
        // 与MCCMapDB相同，保存的是VirtualCCHelper中的共享对象
        if (VirtualCCHelper.ProductInfoData != null)
        {
            // The path is built by plain concatenation, an existing file is overwritten, and a
            // null shared object skips the write.
            string json = JsonUtility.ToJson(VirtualCCHelper.ProductInfoData);
            File.WriteAllText(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProduceFileName, json);
        }
    }
}
