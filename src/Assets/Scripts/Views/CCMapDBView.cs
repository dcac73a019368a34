/*
 * Builds the list of map rows under TargetGroup in one of two modes. In the default mode,
 * RefreshPanel lists the current product category's maps using MapItem prefabs. In mode 1, entered
 * when a "DataFilterMessage" notification carries a catalog id, RefreshPanelForCC queues thumbnail
 * downloads for that catalog's design data and lists them using MapCCItem prefabs. Refresh picks
 * the mode from VirtualCCHelper.CurrentLoadMapMode and the stored ccServerGroupID, and both builds
 * skip rows whose map name lacks VirtualCCHelper.filterStr.
 */
using System.IO;
using System.Collections;

using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.EventSystems;
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
namespace Assets.Scripts.Views
{
    public class CCMapDBView : View
    {
        public Button AddBtn;
        public Button DelBtn;

        public Signal LoadSignal = new Signal();
        public Signal<string> InfoSignal = new Signal<string>();

        private Object itemPrefab;
        private Object ccItemPrefab;
        public GameObject TargetGroup;
        /// <summary>
        /// The operation panel most recently opened from a row's more button, kept so that opening
        /// another row's panel can hide this one.
        /// </summary>
        private GameObject curOperationPanel;
        private string file;

        private HttpAsynMap httpAsyn;

        private int loadedFileCount = 0;
        private int totalFileCount = 0;

        /// <summary>
        /// Stays -1 until a DataFilterMessage supplies a catalog id; a mode-1 Refresh before that
        /// filters design data by -1.
        /// </summary>
        private int ccServerGroupID = -1;
        void Awake()
        {
            // Both prefabs are loaded once here and cloned for each list row by the two refresh
            // coroutines.
            itemPrefab = Resources.Load("Prefab/UI/MapItem", typeof(GameObject));
            ccItemPrefab = Resources.Load("Prefab/UI/MapCCItem", typeof(GameObject));

            if (httpAsyn == null)
            {
                httpAsyn = HttpAsynMap.GetInstance();
            }

            // The message name matches the DataFilterMessage method below, which receives the
            // notification.
            NotificationCenter.DefaultCenter().AddObserver(this, "DataFilterMessage");
        }

        private void DataFilterMessage(Notification note)
        {
            // A notification without data is ignored. With data, note.data must be a boxed int or
            // the cast throws; the view then switches to mode 1 and stores the id so later Refresh
            // calls rebuild the same catalog.
            if (note.data != null)
            {
                VirtualCCHelper.CurrentLoadMapMode = 1;
                int cataLogID= (int)note.data;
                Debug.Log("MapDBView  id:" + cataLogID);
                ccServerGroupID = cataLogID;

                StartCoroutine(RefreshPanelForCC(cataLogID));
            }
        }

        internal void Init()
        {
        }

        internal void Refresh()
        {
            // Mode 1 rebuilds the catalog list for the last id received; any other mode rebuilds
            // the category map list.
            if (VirtualCCHelper.CurrentLoadMapMode == 1)
            {
                StartCoroutine(RefreshPanelForCC(ccServerGroupID));

            }
            else
            {
                StartCoroutine(RefreshPanel());
            }
        }

        internal IEnumerator RefreshPanel()
        {
            // The first yield defers all work to the frame after StartCoroutine.
            yield return null;

            // Without a JSON folder path nothing happens, not even clearing the old rows.
            if (VirtualCCHelper.JsonFolderPath == null)
            {
                yield break;
            }

            // Rows are destroyed from the last index down. Destroy takes effect at the end of the
            // frame, so the old rows remain in the hierarchy during this frame alongside the new
            // ones.
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }

            // Releases assets and memory no longer referenced once the old rows are gone.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            // With no current category, the list stays empty after clearing.
            if (VirtualCCHelper.currentProductCategory == null)
            {
                yield break;
            }

            // Categories whose name contains "FactoryMaps" disable Add and Delete; every other
            // category enables them.
            if (VirtualCCHelper.currentProductCategory.Name.Contains("FactoryMaps"))
            {
                AddBtn.interactable = false;
                DelBtn.interactable = false;

            }
            else
            {
                AddBtn.interactable = true;
                DelBtn.interactable = true;
            }

            // id counts only rows actually created, so names run Item-0, Item-1 and so on without
            // gaps when the filter skips maps.
            int id = 0;
            foreach (MCCMapInfo mapInfo in VirtualCCHelper.currentProductCategory.productList)
            {
                // An empty filterStr keeps every map; otherwise the map name must contain it
                // case-sensitively. For example, the filter "A1" keeps "HallA1" but drops
                // "halla1".
                if (VirtualCCHelper.filterStr.Length == 0
                    || mapInfo.MapName.Contains(VirtualCCHelper.filterStr))
                {
                    GameObject go = Instantiate(itemPrefab) as GameObject;
                    go.name = "Item-" + id.ToString();
                    go.transform.SetParent(TargetGroup.transform);
                    go.transform.localScale = Vector3.one;

                    CCMapItemView mapItemItemView = go.GetComponent<CCMapItemView>();
                    mapItemItemView.initItem(mapInfo);

                    // When a row reports its opened panel and that panel differs from the stored
                    // one, the previous panel is hidden and the new one is remembered.
                    mapItemItemView.onMoreButton += (GameObject operationPanel) =>
                    {
                        
                        if (curOperationPanel != operationPanel)
                        {
                            if (curOperationPanel != null)
                            {
                                curOperationPanel.SetActive(false);
                            }
                            curOperationPanel = operationPanel;
                        }

                    };

                    // Clicking the row passes its Button to DoClick, which stores the row's text.
                    Button _button = go.GetComponent<Button>();
                    _button.onClick.AddListener(() =>
                    {
                        DoClick(_button);
                    });

                    id++;
                }
            }
        }

        internal IEnumerator RefreshPanelForCC(int currentCatelog_Id)
        {
            yield return null;

            if (VirtualCCHelper.JsonFolderPath == null)
            {
                yield break;
            }

            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }

            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            // Catalog rows offer no add or delete, so both buttons are disabled in this mode.
            AddBtn.interactable = false;
            DelBtn.interactable = false;

            List<MCCMapCCItemInfo> ccmMapItemInfos= new List<MCCMapCCItemInfo>();
            // Only design data of the given catalog whose thumb_url contains "http" are listed.
            // For example, id 5 keeps only entries with catelog_id 5 and a web thumbnail.
            List<DesignDataForMob> currentDesignDataList = VirtualCCHelper.DesignDataList.Where(item => item.catelog_id == currentCatelog_Id && item.thumb_url.Contains("http"))
                .ToList<DesignDataForMob>();

            // Every thumbnail is queued for download with OnLoaded as its callback; the rows below
            // are built at once, without waiting for the downloads.
            currentDesignDataList.ForEach(item =>
            {
                HttpPackage package = new HttpPackage(item.thumb_url, OnLoaded);
                httpAsyn.EnterLoadingQueue(package);
            });

            currentDesignDataList.ForEach(item =>
            {
                if (currentDesignDataList.Count > 0)
                {
                    MCCMapCCItemInfo mapInfo = new MCCMapCCItemInfo();
                    // MapName is the URL's file name, and the row later loads its image from
                    // JsonFolderPath + MapName + ".png".
                    mapInfo.MapName = GetFileName(item.thumb_url);
                    mapInfo.MapID = item.id;
                    mapInfo.Name = item.name;
                    // The timestamp is the local time when the list was built, formatted with
                    // Chinese year, month and day characters; it is not taken from the design
                    // data.
                    mapInfo.dateTime = System.DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                  
                    ccmMapItemInfos.Add(mapInfo);
                }
            });
            int _id = 0;
            foreach (MCCMapCCItemInfo mapInfo in ccmMapItemInfos)
            {
                // Applies the same filter as RefreshPanel, but to the file name taken from the
                // URL. Catalog rows receive no click or more-button handlers.
                if (VirtualCCHelper.filterStr.Length == 0
                    || mapInfo.MapName.Contains(VirtualCCHelper.filterStr))
                {
                    GameObject go = Instantiate(ccItemPrefab) as GameObject;
                    go.name = "Item-" + _id.ToString();
                    go.transform.SetParent(TargetGroup.transform);
                    go.transform.localScale = Vector3.one;

                    CCMapCCItem mapItemItemView = go.GetComponent<CCMapCCItem>();
                    mapItemItemView.initItem(mapInfo);

                    _id++;
                }
            }
        }

        /// <summary>
        /// Counts finished downloads; with totalFileCount at 0 the first call already counts as
        /// done.
        /// </summary>
        void OnLoaded(string _url, string _path)
        {
            Debug.Log("OnLoaded   _url:" + _url + "     _path:" + _path);
            // Each callback adds one to the count; reaching the total only writes a log line.
            loadedFileCount++;
            if (loadedFileCount >= totalFileCount)
            {
                Debug.Log("DownLoad Success");

            }
        }

        private void DoClick(Button button)
        {

            // Stores the text of the first Text component found on the clicked row or its
            // children.
            file = button.gameObject.GetComponentInChildren<Text>().text;
        }

        /// <summary>
        /// 加载文件内容
        /// </summary>
        /// <param name="fullPath">文件路径名</param>
        /// <returns>返回文件内容</returns>
        string LoadFile(string fullPath)
        {
            //判断要读取的文件是否存在
            FileInfo fileInfo = new FileInfo(fullPath);
            // A missing file returns the literal "error" instead of throwing, so the caller cannot
            // tell it apart from a file that contains that text.
            if (!fileInfo.Exists)
            {
                return "error";
            }

            StreamReader sr = null;
            //读取文件
            sr = File.OpenText(fullPath);
            // File.OpenText reads the whole file as UTF-8 text.
            string str = sr.ReadToEnd();
            //关闭文件流
            sr.Close();
            sr.Dispose();
            return str;
        }

        string GetFileName(string _url)
        {
            // Unescapes the URL, then returns the text after its last '/'. For example,
            // "x/img/a%20b.png" gives "a b.png", and a URL ending in '/' gives an empty string.
            string[] results = WWW.UnEscapeURL(_url).Split(new char[] { '/' });
            return results[results.Length - 1];
        }

        /// <summary>
        /// 字符串移除后缀
        /// </summary>
        string RemoveExtension(string value)
        {
            // Keeps only the text before the first '.', so "map.v2.json" gives "map" and ".cfg"
            // gives an empty string.
            string[] data = value.Split(new char[] { '.' });
            if (data.Length > 0)
            {
                return data[0];
            }

            return value;
        }
    }
}
