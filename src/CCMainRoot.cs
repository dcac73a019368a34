/*
 * Restores the app's saved state from JSON files under VirtualCCHelper.ConfigFolderPath into
 * VirtualCCHelper's static stores when the root view wakes, then creates the CCMainContext. Each
 * loader builds a path from the config folder and a file name and calls LoadFile, which returns
 * the sentinel "error" for a missing file. On success the loader replaces the store with
 * JsonUtility.FromJson output. On a missing file most loaders keep any existing store and create
 * an empty one only if it is null, while the settings and product-category loaders fill in
 * defaults. The product-category, project-category and ERP-color loaders skip all work when their
 * store is already set.
 */
using strange.extensions.context.impl;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Comm;

public class CCMainRoot : ContextView
{
    /// <summary>
    /// Data is loaded before the context is constructed, so anything the context reads from
    /// VirtualCCHelper while being built is already in place.
    /// </summary>
    void Awake()
    {
        InitLocalData();

        context = new CCMainContext(this);
    }

    void InitLocalData()
    {
        LoadLocalProduce();
        LoadLocalUser();
        LoadLocalOrderInfo();
        LoadLocalMainOrderInfo();
        LoadLocalMap();
        LoadLocalProductCategory();
        LoadLocalProjectCategory();

        LoadLocalERPColorData();

        LoadLocalSetting();
        LoadLocalFactoryMaps();
    }

    /// <summary>
    /// A present file always replaces FactoryMaps. A missing one leaves an earlier value untouched
    /// and supplies an empty FactoryMaps only when none exists.
    /// </summary>
    void LoadLocalFactoryMaps()
    {
        var readData = LoadFile(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalFactoryMapsFileName);
        // A file whose whole content is the text "error" is treated the same as a missing file,
        // because LoadFile uses that string as its not-found result.
        if (readData != "error")
        {
            VirtualCCHelper.FactoryMaps = JsonUtility.FromJson<FactoryMaps>(readData);
        }
        else
        {
            if (VirtualCCHelper.FactoryMaps == null)
            {
                VirtualCCHelper.FactoryMaps = new FactoryMaps();
            }
        }
    }

    /// <summary>
    /// 加载本地Product.txt文件
    /// </summary>
    void LoadLocalProduce()
    {
        var readData = LoadFile(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProduceFileName);
        // Unlike the other loaders there is no fallback: with no file, ProductInfoData keeps
        // whatever value it had, which may be null.
        if (readData != "error")
        {
            VirtualCCHelper.ProductInfoData = JsonUtility.FromJson<ProductInfoData>(readData);
            Debug.Log("Load ProductInfoData");
        }
    }

    /// <summary>
    /// Same replace-or-keep pattern: the file overwrites UserDB, and without it an existing UserDB
    /// survives while a null one becomes empty.
    /// </summary>
    void LoadLocalUser()
    {
        var readData = LoadFile(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalUserFileName);
        if (readData != "error")
        {
            VirtualCCHelper.UserDB = JsonUtility.FromJson<UserDB>(readData);
        }
        else
        {
            if (VirtualCCHelper.UserDB == null)
            {
                VirtualCCHelper.UserDB = new UserDB();
            }
        }
    }

    /// <summary>
    /// Same pattern for OrderDB; the main-order and map loaders below repeat it for MainOrderDB and
    /// MapDB.
    /// </summary>
    void LoadLocalOrderInfo()
    {
        var readData = LoadFile(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalOrderInfoFileName);
        if (readData != "error")
        {
            VirtualCCHelper.OrderDB = JsonUtility.FromJson<MCCOrderDB>(readData);
        }
        else
        {
            if (VirtualCCHelper.OrderDB == null)
            {
                VirtualCCHelper.OrderDB = new MCCOrderDB();
            }
        }
    }

    void LoadLocalMainOrderInfo()
    {
        var readData = LoadFile(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMainOrderInfoFileName);
        if (readData != "error")
        {
            VirtualCCHelper.MainOrderDB = JsonUtility.FromJson<MCCMainOrderDB>(readData);
        }
        else
        {
            if (VirtualCCHelper.MainOrderDB == null)
            {
                VirtualCCHelper.MainOrderDB = new MCCMainOrderDB();
            }
        }
    }

    void LoadLocalMap()
    {
        var readData = LoadFile(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMapFileName);
        if (readData != "error")
        {
            VirtualCCHelper.MapDB = JsonUtility.FromJson<MCCMapDB>(readData);
        }
        else
        {
            if (VirtualCCHelper.MapDB == null)
            {
                VirtualCCHelper.MapDB = new MCCMapDB();
            }
        }
    }

    /// <summary>
    /// Settings read from the file get fillDict called right after parsing. The default branch does
    /// not call it and instead calls SyncSettingDB once the default lists are built.
    /// </summary>
    void LoadLocalSetting()
    {
        var readData = LoadFile(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalSettingFileName);
        if (readData != "error")
        {
            VirtualCCHelper.SettingDB = JsonUtility.FromJson<MCCSettingDB>(readData);
            VirtualCCHelper.SettingDB.fillDict();
        }
        else
        {
            Debug.Log("Not Found LoadLocalMap File");
            if (VirtualCCHelper.SettingDB == null)
            {
                // Defaults are built only when no SettingDB exists; an existing one is kept as is.
                VirtualCCHelper.SettingDB = new MCCSettingDB();


                // Each name is a folder under Resources, and every Sprite found there becomes one
                // boShanList item whose Name is the sprite's name and whose shanShu is the folder
                // name. For example, three sprites under GlassSashLeaf/4/ give three items with
                // shanShu "4"; a folder with no sprites adds nothing.
                List<string> glassNames = new List<string>() { "2", "3", "4", "5", "6", "8" };
                for (int i = 0; i < glassNames.Count; i++)
                {
                    string resPath = "Textures/SashOpenWay/GlassSashLeaf/" + glassNames[i] + "/";
                    UnityEngine.Object[] sprites = Resources.LoadAll(resPath, typeof(Sprite));
                    for (int j = 0; j < sprites.Length; j++)
                    {
                        MCCOpenWayItem item = new MCCOpenWayItem();
                        item.Name = sprites[j].name;
                        item.shanShu = glassNames[i];
                        VirtualCCHelper.SettingDB.boShanList.Add(item);
                    }
                }

                // The same scan for screen-leaf sprites, over only folders "2" and "4", fills
                // shaShanList.
                List<string> screenNames = new List<string>() { "2", "4" };
                for (int m = 0; m < screenNames.Count; m++)
                {
                    string resPath = "Textures/SashOpenWay/ScreenSashLeaf/" + screenNames[m] + "/";
                    UnityEngine.Object[] sprites = Resources.LoadAll(resPath, typeof(Sprite));
                    for (int j = 0; j < sprites.Length; j++)
                    {
                        MCCOpenWayItem item = new MCCOpenWayItem();
                        item.Name = sprites[j].name;
                        item.shanShu = screenNames[m];
                        VirtualCCHelper.SettingDB.shaShanList.Add(item);
                    }
                }
                VirtualCCHelper.SettingDB.SyncSettingDB();
            }
        }
    }



    /// <summary>
    /// Nothing is reread once ProductCategoryInfoData is set, so the fixed-category checks below
    /// run only on the load that first fills it.
    /// </summary>
    void LoadLocalProductCategory()
    {
        if (VirtualCCHelper.ProductCategoryInfoData != null)
        {
            return;
        }
        var readData = LoadFile(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProductCategoryFileName);
        if (readData != "error")
        {
            VirtualCCHelper.ProductCategoryInfoData = JsonUtility.FromJson<MCCProductCategoryInfoData>(readData);


            // When IsLoadCCServerMap is set, the "CC图库" category with Id 99 is put at the front if
            // no entry has that exact name. An entry with that name but another Id counts as
            // present.
            if (VirtualCCHelper.IsLoadCCServerMap)
            {
                //CC Server
                if (VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Count(item => item.Name.Equals("CC图库")) <= 0)
                {
                    MCCProductCategoryInfo productCategoryInfoCC = new MCCProductCategoryInfo();
                    productCategoryInfoCC.Id = 99;
                    productCategoryInfoCC.ParentId = 0;
                    productCategoryInfoCC.Name = "CC图库";
                    VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Insert(0, productCategoryInfoCC);

                    VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
                }
            }

            // "FactoryMaps" with Id 100 is added by the same name test whether or not the flag is
            // set. Example: the file holds [A, B] and the flag is set; the first insert gives
            // [CC图库, A, B] and this one gives [CC图库, FactoryMaps, A, B], while without the flag
            // the result is [A, FactoryMaps, B]. SyncProductCategory runs after each insert, so a
            // file lacking both names is synced twice.
            if (VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Count(item => item.Name.Equals("FactoryMaps")) <= 0)
            {
                MCCProductCategoryInfo productCategoryInfoFactory = new MCCProductCategoryInfo();
                productCategoryInfoFactory.Id = 100;
                productCategoryInfoFactory.ParentId = 0;
                productCategoryInfoFactory.Name = "FactoryMaps";
                // Inserted second, or first when the list is empty.
                VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Insert(Math.Min(1, VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Count), productCategoryInfoFactory);
                VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();

            }
        }
        else
        {
            Debug.Log("Not Found LoadLocalProductCategory File");
            // With no file the list is built only in memory, with no SyncProductCategory call. Its
            // order is "CC图库" when IsLoadCCServerMap is set, then FactoryMaps, then the three
            // defaults with Ids 101 to 103.
            if (VirtualCCHelper.ProductCategoryInfoData == null)
            {
                VirtualCCHelper.ProductCategoryInfoData = new MCCProductCategoryInfoData();
                // The list is created here if the new object does not already provide one, since
                // the Add calls below need it.
                if (VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList == null)
                {
                    VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList = new List<MCCProductCategoryInfo>();
                }
                if (VirtualCCHelper.IsLoadCCServerMap)
                {
                    //CC Server
                    MCCProductCategoryInfo productCategoryInfoCC = new MCCProductCategoryInfo();
                    productCategoryInfoCC.Id = 99;
                    productCategoryInfoCC.ParentId = 0;
                    productCategoryInfoCC.Name = "CC图库";
                    VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Add(productCategoryInfoCC);
                }

                //厂家图库
                MCCProductCategoryInfo productCategoryInfoFactory = new MCCProductCategoryInfo();
                productCategoryInfoFactory.Id = 100;
                productCategoryInfoFactory.ParentId = 0;
                productCategoryInfoFactory.Name = "FactoryMaps";
                VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Add(productCategoryInfoFactory);

                //默认
                MCCProductCategoryInfo productCategoryInfo101 = new MCCProductCategoryInfo();
                productCategoryInfo101.Id = 101;
                productCategoryInfo101.ParentId = 0;
                productCategoryInfo101.Name = "平开窗";
                VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Add(productCategoryInfo101);

                MCCProductCategoryInfo productCategoryInfo102 = new MCCProductCategoryInfo();
                productCategoryInfo102.Id = 102;
                productCategoryInfo102.ParentId = 0;
                productCategoryInfo102.Name = "推拉窗";
                VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Add(productCategoryInfo102);

                MCCProductCategoryInfo productCategoryInfo103 = new MCCProductCategoryInfo();
                productCategoryInfo103.Id = 103;
                productCategoryInfo103.ParentId = 0;
                productCategoryInfo103.Name = "折叠窗";
                VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Add(productCategoryInfo103);
            }
        }
    }

    /// <summary>
    /// Returns early like the product-category loader. With no file it leaves an empty category
    /// list and adds no defaults.
    /// </summary>
    void LoadLocalProjectCategory()
    {
        if (VirtualCCHelper.ProjectCategoryInfoData != null)
        {
            return;
        }
        var readData = LoadFile(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProjectCategoryFileName);
        if (readData != "error")
        {
            VirtualCCHelper.ProjectCategoryInfoData = JsonUtility.FromJson<MCCProjectCategoryInfoData>(readData);
        }
        else
        {
            if (VirtualCCHelper.ProjectCategoryInfoData == null)
            {
                VirtualCCHelper.ProjectCategoryInfoData = new MCCProjectCategoryInfoData();
                if (VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList == null)
                {
                    VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList = new List<MCCProjectCategoryInfo>();
                }
            }
        }
    }

    /// <summary>
    /// 加载ERP颜色
    /// </summary>
    void LoadLocalERPColorData()
    {
        // ERP colors are read once. With no file CurrentERPColorData stays null, so a later call
        // tries the file again.
        if (VirtualCCHelper.CurrentERPColorData != null)
        {
            return;
        }
        var readData = LoadFile(VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalERPColorFileName);

        if (readData != "error")
        {
            VirtualCCHelper.CurrentERPColorData = JsonUtility.FromJson<JsonERPColor>(readData);
        }
    }

    /// <summary>
    /// Reads the whole file as text through File.OpenText, which decodes UTF-8, and returns "error"
    /// when the file does not exist.
    /// </summary>
    string LoadFile(string fullPath)
    {
        FileInfo fi = new FileInfo(fullPath);

        if (!fi.Exists)
        {
            return "error";
        }

        StreamReader sr = null;
        sr = File.OpenText(fullPath);
        string strOutput = sr.ReadToEnd();

        sr.Close();
        sr.Dispose();

        return strOutput;
    }

    /// <summary>
    /// Joins folder and name with "//" and returns only the first line, because the loop breaks on
    /// its first pass. For a file holding "a" then "b" on separate lines it returns "a"; an empty
    /// file gives null rather than "error".
    /// </summary>
    string LoadFile(string path, string name)
    {
        FileInfo fi = new FileInfo(path + "//" + name);

        if (!fi.Exists)
        {
            return "error";
        }

        StreamReader sr = null;
        sr = File.OpenText(path + "//" + name);

        string strOutput;
        while ((strOutput = sr.ReadLine()) != null)
        {
            break;
        }

        sr.Close();
        sr.Dispose();

        return strOutput;
    }
}
