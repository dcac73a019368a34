/*
 * Stores opening-way entries in two lists, boShan and shaShan. fillDict groups each list by the
 * item's shanShu into a dictionary of lists. SyncSettingDB refills those dictionaries on the
 * shared VirtualCCHelper.SettingDB and writes it to the settings file as UTF-8 JSON. JsonUtility
 * does not serialize Dictionary fields, so only the lists reach the file and the dictionaries stay
 * empty after loading until fillDict runs.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using System.Text;
using Assets.Scripts.Comm;
// 开法数据库对象
[System.Serializable]
public class MCCSettingDB
{
    public List<MCCOpenWayItem> boShanList;
    public List<MCCOpenWayItem> shaShanList;
    // 博山开法数据库列表
    // 莎山开法数据库列表

    public Dictionary<String, List<MCCOpenWayItem>> boShanDict;
    public Dictionary<String, List<MCCOpenWayItem>> shaShanDict;
    // 博山开法数据库列表
    // 莎山开法数据库列表
    
    public MCCSettingDB()
    {
        boShanList = new List<MCCOpenWayItem>();
        shaShanList = new List<MCCOpenWayItem>();
        boShanDict = new Dictionary<string, List<MCCOpenWayItem>>();
        shaShanDict = new Dictionary<string, List<MCCOpenWayItem>>();
    }

    public void fillDict()
    {
        // Clearing first makes fillDict repeatable: calling it twice does not duplicate any entry.
        boShanDict.Clear();
        foreach (var item in boShanList)
        {
            //按规则往字典里添加数据，先检查key是否存在
            string key = item.shanShu;
            // Example: items whose shanShu is "2", "3", "2" produce two keys. "2" maps to the
            // first and third items in list order, and "3" maps to the second. A null shanShu
            // makes ContainsKey throw.
            if (boShanDict.ContainsKey(key))
            {
                List<MCCOpenWayItem> items = boShanDict[key];
                items.Add(item);//如果key已经存在，则在key对应的列表里添加数据
            }
            else
            {
                //如果key不存在，则新建立一个列表，并把数据添加到字典里
                List<MCCOpenWayItem> temp = new List<MCCOpenWayItem>();
                temp.Add(item);
                boShanDict.Add(key, temp);
            }
        }
        shaShanDict.Clear();
        foreach (var item in shaShanList)
        {
            //按规则往字典里添加数据，先检查key是否存在
            string key = item.shanShu;
            if (shaShanDict.ContainsKey(key))
            {
                List<MCCOpenWayItem> items = shaShanDict[key];
                items.Add(item);//如果key已经存在，则在key对应的列表里添加数据
            }
            else
            {
                //如果key不存在，则新建立一个列表，并把数据添加到字典里
                List<MCCOpenWayItem> temp = new List<MCCOpenWayItem>();
                temp.Add(item);
                shaShanDict.Add(key, temp);
            }
        }
    }

    // 把内存中的SettingDB序列化，写入到本地存储中, 博山开法、莎山开法都写入
    public void SyncSettingDB()
    {
        if (VirtualCCHelper.SettingDB != null)
        {
            // The dictionaries are refilled before serializing, though JsonUtility leaves them out
            // of the output.
            VirtualCCHelper.SettingDB.fillDict();
            string jsonMCCSetting = JsonUtility.ToJson(VirtualCCHelper.SettingDB);
            string pathMCCSetting = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalSettingFileName;
            // Create mode truncates, so the file holds only the current lists.
            FileStream fs = new FileStream(pathMCCSetting, FileMode.Create);
            byte[] data = System.Text.Encoding.UTF8.GetBytes(jsonMCCSetting);
            fs.Write(data, 0, data.Length);
            if (fs != null)
            {
                fs.Close();
            }
        }
    }
}
