/*
 * On Start, clears VirtualCCHelper.LoadProductFlag and then fills VirtualCCHelper's
 * JsonFolderPath, OrderFolderPath, ConfigFolderPath and RootFolderPath for the running platform,
 * creating each folder when it is missing. Desktop platforms place the folders beside the data
 * folder, while Android and iOS place them under the persistent data path. On WebGL, or any other
 * platform, nothing is assigned, so those paths keep whatever values they already held. Every path
 * ends with a slash, so callers can append file names directly.
 */
using Assets.Scripts.Comm;
using UnityEngine;

/// <summary>
/// 初始化路径工具类
/// </summary>
public class InitPath : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        //是否开启加载
        VirtualCCHelper.LoadProductFlag = false;
        InitAllPath();
    }

    /// <summary>
    /// 初始化所有需要的路径
    /// </summary>
    void InitAllPath()
    {
        //Windows
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // Application.dataPath uses forward slashes on every platform, so cutting at the last
            // '/' gives its parent; for example D:/Proj/Assets becomes D:/Proj, and JsonFolderPath
            // becomes D:/Proj/LocalDB/.
            string localPath = Application.dataPath;
            localPath = localPath.Substring(0, localPath.LastIndexOf("/"));
            VirtualCCHelper.JsonFolderPath = localPath + "/LocalDB/";
            // The Exists check skips creation when the folder is already there; CreateDirectory
            // would also create any missing parent folders.
            if (!System.IO.Directory.Exists(VirtualCCHelper.JsonFolderPath))
            {
                System.IO.Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath);
            }

            VirtualCCHelper.OrderFolderPath = localPath + "/OrderDB/";
            if (!System.IO.Directory.Exists(VirtualCCHelper.OrderFolderPath))
            {
                System.IO.Directory.CreateDirectory(VirtualCCHelper.OrderFolderPath);
            }

            VirtualCCHelper.ConfigFolderPath = localPath + "/Config/";
            if (!System.IO.Directory.Exists(VirtualCCHelper.ConfigFolderPath))
            {
                System.IO.Directory.CreateDirectory(VirtualCCHelper.ConfigFolderPath);
            }

            // RootFolderPath is that same parent folder with a trailing slash; nothing is created
            // because it already contains dataPath.
            VirtualCCHelper.RootFolderPath = localPath + "/";
        }
        //Mac
        else if (Application.platform == RuntimePlatform.OSXEditor ||
                 Application.platform == RuntimePlatform.OSXPlayer)
        {
            // Uses the same parent-folder derivation as the Windows branch, so both desktop
            // platforms share one layout.
            string localPath = Application.dataPath;
            localPath = localPath.Substring(0, localPath.LastIndexOf("/"));
            VirtualCCHelper.JsonFolderPath = localPath + "/LocalDB/";
            if (!System.IO.Directory.Exists(VirtualCCHelper.JsonFolderPath))
            {
                System.IO.Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath);
            }

            VirtualCCHelper.OrderFolderPath = localPath + "/OrderDB/";
            if (!System.IO.Directory.Exists(VirtualCCHelper.OrderFolderPath))
            {
                System.IO.Directory.CreateDirectory(VirtualCCHelper.OrderFolderPath);
            }

            VirtualCCHelper.ConfigFolderPath = localPath + "/Config/";
            if (!System.IO.Directory.Exists(VirtualCCHelper.ConfigFolderPath))
            {
                System.IO.Directory.CreateDirectory(VirtualCCHelper.ConfigFolderPath);
            }

            VirtualCCHelper.RootFolderPath = localPath + "/";
        }
        //安卓
        else if (Application.platform == RuntimePlatform.Android)
        {
            // Mobile platforms use persistentDataPath, a writable per-app folder, so LocalDB,
            // OrderDB and Config sit directly under it.
            VirtualCCHelper.JsonFolderPath = Application.persistentDataPath + "/LocalDB/";
            if (!System.IO.Directory.Exists(VirtualCCHelper.JsonFolderPath))
            {
                System.IO.Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath);
            }

            VirtualCCHelper.OrderFolderPath = Application.persistentDataPath + "/OrderDB/";
            if (!System.IO.Directory.Exists(VirtualCCHelper.OrderFolderPath))
            {
                System.IO.Directory.CreateDirectory(VirtualCCHelper.OrderFolderPath);
            }

            VirtualCCHelper.ConfigFolderPath = Application.persistentDataPath + "/Config/";
            if (!System.IO.Directory.Exists(VirtualCCHelper.ConfigFolderPath))
            {
                System.IO.Directory.CreateDirectory(VirtualCCHelper.ConfigFolderPath);
            }

            // RootFolderPath is persistentDataPath itself with a trailing slash.
            VirtualCCHelper.RootFolderPath = Application.persistentDataPath + "/";
        }
        //IOS
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Identical to the Android branch; only the platform check differs.
            VirtualCCHelper.JsonFolderPath = Application.persistentDataPath + "/LocalDB/";
            if (!System.IO.Directory.Exists(VirtualCCHelper.JsonFolderPath))
            {
                System.IO.Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath);
            }

            VirtualCCHelper.OrderFolderPath = Application.persistentDataPath + "/OrderDB/";
            if (!System.IO.Directory.Exists(VirtualCCHelper.OrderFolderPath))
            {
                System.IO.Directory.CreateDirectory(VirtualCCHelper.OrderFolderPath);
            }

            VirtualCCHelper.ConfigFolderPath = Application.persistentDataPath + "/Config/";
            if (!System.IO.Directory.Exists(VirtualCCHelper.ConfigFolderPath))
            {
                System.IO.Directory.CreateDirectory(VirtualCCHelper.ConfigFolderPath);
            }

            VirtualCCHelper.RootFolderPath = Application.persistentDataPath + "/";
        }
        //WebGL
        else if (Application.platform == RuntimePlatform.WebGLPlayer)
        {

        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
