/*
 * Serializable list of projects. SyncProjectCategory saves the shared VirtualCCHelper copy as JSON
 * in the project file under the config folder.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Assets.Scripts.Comm;

// 项目（客户）列表
[System.Serializable]
public class MCCProjectCategoryInfoData
{
    public List<MCCProjectCategoryInfo> ProjectCategoryInfoList;

    public MCCProjectCategoryInfoData()
    {
        ProjectCategoryInfoList = new List<MCCProjectCategoryInfo>();
    }

    // 从内存序列化本地项目存储
    public void SyncProjectCategory()
    {
        // 与MCCMapDB相同，保存的是VirtualCCHelper中的共享对象
        if (VirtualCCHelper.ProjectCategoryInfoData != null)
        {
            // Folder and file name are joined as plain text, so the folder path needs its trailing
            // separator. The old file is replaced, and nothing is written while the shared object
            // is null.
            string json = JsonUtility.ToJson(VirtualCCHelper.ProjectCategoryInfoData);
            File.WriteAllText(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProjectCategoryFileName, json);
        }
    }
}
