/*
 * Describes one saved map and can delete the files stored under its MapName. A new entry gets a
 * fresh Guid, and the copy constructor takes every field from its source except the Guid and
 * selected. DeleteFiles picks the plain JSON folder or, for project maps, the subfolder of the
 * current project category.
 */
using UnityEngine;
using System.IO;
using Assets.Scripts.Comm;

[System.Serializable]
public class MCCMapInfo
{
    /// <summary>
    /// This private field has no SerializeField, so JsonUtility leaves the Guid out of the JSON.
    /// </summary>
    private System.Guid guid;
    public System.Guid Guid
    {
        get
        {
            return guid;
        }

        set
        {
            guid = value;
        }
    }

    public string GuidString
    {
        get
        {
            return guid.ToString();
        }
    }
    public string MapName;
    public int MapID;
    public string dateTime;
    public bool selected;
    public bool isProject;
    public string location;
    public MCCMapInfo()
    {
        isProject = false;
        Guid = System.Guid.NewGuid();
    }

    // 数据从服务器到内存，本地存储统一Guid
    public MCCMapInfo(MCCMapInfo mapInfo)
    {
        // The copy gets a new Guid instead of the source's, and its selection flag is cleared.
        Guid = System.Guid.NewGuid();
        MapName = mapInfo.MapName;
        MapID = mapInfo.MapID;
        dateTime = mapInfo.dateTime;
        selected = false;
        isProject = mapInfo.isProject;
        location = mapInfo.location;
    }

    public void DeleteFiles()
    {
        string fileFolderPath = VirtualCCHelper.JsonFolderPath;
        if (isProject)//如果是方案库
        {
            fileFolderPath = fileFolderPath + "/" + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/";
        }

        // Five files share the MapName stem: the bare name, ".png", "L.png", "CCData" and
        // "WHData".
        string filePathJson = fileFolderPath + MapName;
        string filePathJPG = fileFolderPath + MapName + ".png";
        string filePathL = fileFolderPath + MapName + "L.png";
        string filePathCCData = fileFolderPath + MapName + "CCData";
        string filePathWHData = fileFolderPath + MapName + "WHData";
        FileInfo tJson = new FileInfo(filePathJson);
        // FileInfo.Delete does nothing for a missing file, so absent files are passed over. An I/O
        // error on one file throws and stops the deletes after it.
        tJson.Delete();
        FileInfo tJPG = new FileInfo(filePathJPG);
        tJPG.Delete();
        FileInfo tL = new FileInfo(filePathL);
        tL.Delete();
        FileInfo tCCData = new FileInfo(filePathCCData);
        tCCData.Delete();
        FileInfo tWHData = new FileInfo(filePathWHData);
        tWHData.Delete();
    }
}
