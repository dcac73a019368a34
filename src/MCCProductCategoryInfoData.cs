/*
 * Serializable list of product categories. SyncProductCategory writes the shared VirtualCCHelper
 * copy as JSON to the category file in the config folder.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Assets.Scripts.Comm;

// 商品分类列表
[System.Serializable]
public class MCCProductCategoryInfoData
{
    public List<MCCProductCategoryInfo> ProductCategoryInfoList;

    public MCCProductCategoryInfoData()
    {
        ProductCategoryInfoList = new List<MCCProductCategoryInfo>();
    }

    // 从内存序列化本地商品分类存储
    public void SyncProductCategory()
    {
        // 与MCCMapDB相同，保存的是VirtualCCHelper中的共享对象
        if (VirtualCCHelper.ProductCategoryInfoData != null)
        {
            // The path is folder and file name joined as plain text, so ConfigFolderPath must end
            // with a separator. An existing file is overwritten, and a null shared object writes
            // nothing.
            string json = JsonUtility.ToJson(VirtualCCHelper.ProductCategoryInfoData);
            File.WriteAllText(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProductCategoryFileName, json);
        }
    }
}
