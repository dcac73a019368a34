/*
 * Serializable list of local customers. SyncUserDB writes the shared VirtualCCHelper copy as JSON
 * to the user file in the config folder.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Assets.Scripts.Comm;

// 本地客户列表
[System.Serializable]
public class UserDB
{
    public List<UserInfo> UserList;

    public UserDB()
    {
        UserList = new List<UserInfo>();
    }

    // 从内存序列化本地客户存储
    public void SyncUserDB()
    {
        // 与MCCMapDB相同，保存的是VirtualCCHelper中的共享对象
        if (VirtualCCHelper.UserDB != null)
        {
            // The path is a plain concatenation of folder and file name. An existing file is
            // overwritten, and a null shared object writes nothing.
            string json = JsonUtility.ToJson(VirtualCCHelper.UserDB);
            File.WriteAllText(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalUserFileName, json);
        }
    }
}
