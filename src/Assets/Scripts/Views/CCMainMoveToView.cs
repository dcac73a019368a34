/*
 * Shows a move dialog that lists target categories, projects when VirtualCCHelper.type is 1 and
 * products when it is 2, and moves the maps handed to showDialog into the one the user highlights.
 * Init loads the two row prefabs that InitProduce instantiates, so it has to run before the first
 * showDialog. showDialog stores the maps, clears the chosen target and rebuilds the list. Each
 * row's click handler then records its category in preProjectCategoryInfo or
 * preProductCategoryInfo. On OK, moveToItem renames and moves each map's five files and moves its
 * MCCMapInfo between category lists. It then saves the category data and dispatches the reload
 * signal for that mode.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using System.Linq;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCMainMoveToView : strange.extensions.mediation.impl.View
    {
        public GameObject dialogBgGameObject;
        public GameObject moveToDialogGameObject;
        public GameObject TargetGroup;
        /// <summary>
        /// Row prefabs loaded by Init; InitProduce instantiates the project one when type is 1 and
        /// the product one when type is 2.
        /// </summary>
        private UnityEngine.Object _itemPrefabProject;
        private UnityEngine.Object _itemPrefabProduct;
        /// <summary>
        /// Button object of the row currently highlighted in each list, kept so the next click can
        /// restore its colours. These fields are not reset when the list is rebuilt; a destroyed
        /// row compares equal to null under Unity's overloaded equality, so the restore step is
        /// then skipped.
        /// </summary>
        private GameObject preGameObjectProject = null;
        private GameObject preGameObjectProduct = null;
        /// <summary>
        /// Target chosen for OK. Null means no row was clicked in this open, and moveToItem then
        /// does nothing.
        /// </summary>
        private MCCProjectCategoryInfo preProjectCategoryInfo = null;
        private MCCProductCategoryInfo preProductCategoryInfo = null;

        /// <summary>
        /// Dispatched by moveToItem after a move in product mode (type 2).
        /// </summary>
        [Inject]
        public MS_Main_DataLoad ms_Main_DataLoad { get; set; }


        /// <summary>
        /// Dispatched by moveToItem after a move in project mode (type 1).
        /// </summary>
        [Inject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        /// <summary>
        /// Maps to move, replaced on each showDialog; moveToItem renames each one and clears its
        /// selected flag.
        /// </summary>
        public List<MCCMapInfo> mapInfos = null;
        
        internal void Init()
        {
            _itemPrefabProject = Resources.Load("Prefab/UI/ProjectLeftMgrItem", typeof(GameObject));
            _itemPrefabProduct = Resources.Load("Prefab/UI/ProductLeftMgrItem", typeof(GameObject));
        }

        public void showDialog(List<MCCMapInfo> theMapInfos)
        {
            this.mapInfos = theMapInfos;

            this.dialogBgGameObject.SetActive(true);
            this.moveToDialogGameObject.SetActive(true);

            // The target list is rebuilt on every open with nothing picked, so OK moves nothing
            // until a target of this open is clicked.
            preProjectCategoryInfo = null;
            preProductCategoryInfo = null;
            InitProduce();
        }

        /// <summary>
        /// The dialog is hidden before the move, so it closes even when no target was picked or a
        /// file operation throws.
        /// </summary>
        public void onOkButtonClicked()
        {
            this.dialogBgGameObject.SetActive(false);
            this.moveToDialogGameObject.SetActive(false);

            moveToItem();
        }

        /// <summary>
        /// Closes without moving anything; the chosen target stays set until the next showDialog
        /// clears it.
        /// </summary>
        public void onCancelButtonClicked()
        {
            this.dialogBgGameObject.SetActive(false);
            this.moveToDialogGameObject.SetActive(false);
        }

        /// <summary>
        /// Rebuilds TargetGroup's rows for the current mode. In either mode it returns early when
        /// ProductCategoryInfoData is null, keeping the old rows. A type other than 1 or 2 leaves
        /// the group empty.
        /// </summary>
        private void InitProduce()
        {
            if (Assets.Scripts.Comm.VirtualCCHelper.ProductCategoryInfoData == null)
            {
                return;
            }

            Debug.Log("CCProductsMgrView InitProduce");

            // Children are destroyed from the last index down. Destroy takes effect at the end of
            // the frame, so the old rows still count as children for the rest of this call.
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }
            Resources.UnloadUnusedAssets();
            GC.Collect();
            if (Assets.Scripts.Comm.VirtualCCHelper.type == 1) { 
                foreach (MCCProjectCategoryInfo item in Assets.Scripts.Comm.VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList)
                {
                    GameObject go = Instantiate(_itemPrefabProject) as GameObject;
                    go.name = "Item-" + item.Id;
                    go.transform.SetParent(TargetGroup.transform);
                    go.transform.localScale = Vector3.one;
                    CCProjectLeftMgrItemView leftMgrItem = go.GetComponent<CCProjectLeftMgrItemView>();
                    leftMgrItem.initItem(item);
                    // Clicking a row first restores the previous row's white background, black
                    // Text and gray InfoText. It then highlights this row, turns every Text under
                    // it white and records the clicked category as the target.
                    leftMgrItem.onItemButton += delegate (MCCProjectCategoryInfo projectCategoryInfo)
                    {
                        if (this.preGameObjectProject != null)
                        {
                            this.preGameObjectProject.GetComponent<Image>().color = Color.white;
                            this.preGameObjectProject.transform.Find("Text").GetComponent<Text>().color = Color.black;
                            this.preGameObjectProject.transform.Find("InfoText").GetComponent<Text>().color = Color.gray;
                        }

                        this.preGameObjectProject = leftMgrItem.itemButtonGameObject;
                        this.preGameObjectProject.GetComponent<Image>().color = new Color(0.99607843f, 0.48235294f, 0.30980393f, 1f);

                        Text[] texts = this.preGameObjectProject.GetComponentsInChildren<Text>();
                        foreach (Text text in texts)
                        {
                            text.color = Color.white;
                        }

                        this.preProjectCategoryInfo = projectCategoryInfo;
                    };

                    // The label is the category's dateTime formatted as month.day, then its name.
                    // Convert.ToDateTime throws on text it cannot parse, and that stops the
                    // remaining rows from being built.
                    DateTime dt = Convert.ToDateTime(item.dateTime);
                    go.GetComponentInChildren<Text>().text = string.Format("{0} {1}", dt.ToString("MM.dd"),item.Name);

                    leftMgrItem.orderInfoGameObject.SetActive(false);
                }
            }
            else if (Assets.Scripts.Comm.VirtualCCHelper.type == 2) { 
                foreach (MCCProductCategoryInfo item in Assets.Scripts.Comm.VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList)
                {
                    // Categories whose name contains FactoryMaps, in any letter case, are not
                    // offered as targets.
                    if (!item.Name.ToLower().Contains("FactoryMaps".ToLower()))
                    {
                        GameObject go = Instantiate(_itemPrefabProduct) as GameObject;
                        go.name = "Item-" + item.Id;
                        go.transform.SetParent(TargetGroup.transform);
                        go.transform.localScale = Vector3.one;
                    
                        CCLeftMgrItemView leftMgrItem = go.GetComponent<CCLeftMgrItemView>();
                        leftMgrItem.initItem(item);
                        // Unlike the project rows, only the first Text child is recoloured, and
                        // the target is taken from the loop variable rather than from the
                        // handler's argument.
                        leftMgrItem.onItemButton += delegate (MCCProductCategoryInfo productCategoryInfo)
                        {
                            if (this.preGameObjectProduct != null)
                            {
                                this.preGameObjectProduct.GetComponent<Image>().color = Color.white;
                                this.preGameObjectProduct.GetComponentInChildren<Text>().color = Color.black;
                            }

                            this.preGameObjectProduct = leftMgrItem.itemButtonGameObject;
                            this.preGameObjectProduct.GetComponent<Image>().color = new Color(0.99607843f, 0.48235294f, 0.30980393f, 1f);
                            this.preGameObjectProduct.GetComponentInChildren<Text>().color = Color.white;

                            this.preProductCategoryInfo = item;
                        };
                    
                        go.GetComponentInChildren<Text>().text = item.Name;
                        leftMgrItem.operationButtonGameObject.SetActive(false);
                    }
                }
            }

        }

        /// <summary>
        /// Moves every map in mapInfos to the chosen target for the current mode. For each map, all
        /// five files are copied before any is deleted. If a File.Copy throws, that map's source
        /// files stay in place and the loop ends. Maps already processed keep their new files and
        /// list entries, but the category data is not synced.
        /// </summary>
        public void moveToItem() {
            if(Assets.Scripts.Comm.VirtualCCHelper.type == 1)
            {
                if (preProjectCategoryInfo != null)
                {
                    foreach (MCCMapInfo mapInfo in this.mapInfos)
                    {
                        string mapName = mapInfo.MapName;
                        // Project maps live in one subfolder per category under JsonFolderPath.
                        // The source is in the current category's subfolder and the destination in
                        // the target's, so the free name is looked up only in the target folder.
                        string mapPath = VirtualCCHelper.JsonFolderPath + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + mapName;

                        string subDirName = preProjectCategoryInfo.getSubDirName();
                        string mapNameDest = getAvailableName(VirtualCCHelper.JsonFolderPath + subDirName + "/", mapName);
                        string mapPathDest = VirtualCCHelper.JsonFolderPath + subDirName + "/" + mapNameDest;

                        string dirPath = VirtualCCHelper.JsonFolderPath + subDirName + "/";
                        // The target folder is created on first use, before anything is copied
                        // into it.
                        if (!Directory.Exists(dirPath))
                        {
                            Directory.CreateDirectory(dirPath);
                        }

                        // A map file has four companions that use its path as a prefix. For
                        // example, map "A" also means "A.png", "AL.png", "ACCData" and "AWHData".
                        File.Copy(mapPath, mapPathDest);
                        File.Copy(mapPath + ".png", mapPathDest + ".png");
                        File.Copy(mapPath + "L.png", mapPathDest + "L.png");
                        File.Copy(mapPath + "CCData", mapPathDest + "CCData");
                        File.Copy(mapPath + "WHData", mapPathDest + "WHData");

                        string file = mapPath;
                        string pngFile = mapPath + ".png";
                        string largePngFile = mapPath + "L.png";
                        string ccDataFile = mapPath + "CCData";
                        string whDataFile = mapPath + "WHData";
                        FileInfo fileInfo = new FileInfo(file);
                        FileInfo pngFileInfo = new FileInfo(pngFile);
                        FileInfo largePngFileInfo = new FileInfo(largePngFile);
                        FileInfo ccDataFileInfo = new FileInfo(ccDataFile);
                        FileInfo whDataFileInfo = new FileInfo(whDataFile);
                        fileInfo.Delete();
                        pngFileInfo.Delete();
                        largePngFileInfo.Delete();
                        ccDataFileInfo.Delete();
                        whDataFileInfo.Delete();


                        // The same MCCMapInfo object is renamed, unselected and moved from the
                        // current category's list to the target's.
                        mapInfo.MapName = mapNameDest;
                        mapInfo.selected = false;

                        VirtualCCHelper.currentProjectCategory.productList.Remove(mapInfo);
                        preProjectCategoryInfo.productList.Add(mapInfo);
                    }

                    // Category data is saved once, after all maps are processed, and only then is
                    // the reload signal dispatched.
                    VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();

                    ms_Main_ProjectDataLoad.Dispatch();
                }
            }
            else if (Assets.Scripts.Comm.VirtualCCHelper.type == 2)
            {
                if (preProductCategoryInfo != null)
                {
                    foreach (MCCMapInfo mapInfo in this.mapInfos)
                    {
                        string mapName = mapInfo.MapName;
                        // Product maps all sit directly in JsonFolderPath, so only the file name
                        // changes. The target category is recorded only through the product lists.
                        string mapPath = VirtualCCHelper.JsonFolderPath + mapName;

                        // A new name is taken even though source and destination share one folder.
                        // For example, "A-2" with no "A-3" file becomes "A-3", and the old "A-2"
                        // files are then deleted.
                        string mapNameDest = getAvailableName(VirtualCCHelper.JsonFolderPath, mapName);
                        string mapPathDest = VirtualCCHelper.JsonFolderPath + mapNameDest;

                        File.Copy(mapPath, mapPathDest);
                        File.Copy(mapPath + ".png", mapPathDest + ".png");
                        File.Copy(mapPath + "L.png", mapPathDest + "L.png");
                        File.Copy(mapPath + "CCData", mapPathDest + "CCData");
                        File.Copy(mapPath + "WHData", mapPathDest + "WHData");

                        string file = mapPath;
                        string pngFile = mapPath + ".png";
                        string largePngFile = mapPath + "L.png";
                        string ccDataFile = mapPath + "CCData";
                        string whDataFile = mapPath + "WHData";
                        FileInfo fileInfo = new FileInfo(file);
                        FileInfo pngFileInfo = new FileInfo(pngFile);
                        FileInfo largePngFileInfo = new FileInfo(largePngFile);
                        FileInfo ccDataFileInfo = new FileInfo(ccDataFile);
                        FileInfo whDataFileInfo = new FileInfo(whDataFile);
                        fileInfo.Delete();
                        pngFileInfo.Delete();
                        largePngFileInfo.Delete();
                        ccDataFileInfo.Delete();
                        whDataFileInfo.Delete();


                        mapInfo.MapName = mapNameDest;
                        mapInfo.selected = false;

                        VirtualCCHelper.currentProductCategory.productList.Remove(mapInfo);
                        preProductCategoryInfo.productList.Add(mapInfo);
                    }

                    // As in project mode, category data is saved once after the loop and then the
                    // product reload signal is dispatched.
                    VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();

                    ms_Main_DataLoad.Dispatch();
                }
            }
        }

        /// <summary>
        /// Returns refName with a numeric suffix that no file in dir has. "Plan" gives "Plan-1";
        /// "Plan-3" gives "Plan-4" or higher; "Plan-A", whose last part is not a number, gives
        /// "Plan-A-1".
        /// </summary>
        private string getAvailableName(string dir, string refName)
        {
            string newName;
            int count = 0;

            // A number after the last '-' is treated as an existing suffix, and counting starts
            // from it. With several dashes only the last part is replaced, so "A-B-2" gives
            // "A-B-3". A trailing dash, as in "A-", parses no number and gives "A--1".
            string[] splits = refName.Split('-');
            if (splits.Count() > 1 && int.TryParse(splits.Last(), out count))
            {
                newName = refName.Substring(0, refName.LastIndexOf('-') + 1);
            }
            else
            {
                newName = refName + "-";
            }

            do
            {
                count++;
                refName = newName + count;
            } while (File.Exists(dir + refName));

            return refName;
        }
    }
}
