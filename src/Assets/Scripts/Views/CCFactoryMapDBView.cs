/*
 * Builds the list of factory maps. It fetches the design list from the server, rebuilds the shared
 * product list from it, queues each design's files for download, and creates one row per product
 * that matches the filter text. State is shared through VirtualCCHelper (RemoteData, FactoryMaps,
 * filterStr, JsonFolderPath), so other views see the same list. LoadServerData and DoRefresh fetch
 * and then draw, while RefreshPanel only draws from whatever RemoteData already holds. Rows report
 * their opened operation panel so only one stays open, and DoDelete removes selected products
 * locally and, for server designs, on the server too.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using System.IO;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Assets.Scripts.Comm;
using UniRx;
using DG.Tweening;
using Newtonsoft.Json;
using strange.extensions.signal.impl;
using System.Threading;
using BestHTTP;

namespace Assets.Scripts.Views
{
    public class CCFactoryMapDBView : View
    {
        /// <summary>
        /// Loaded once in Awake and instantiated for each visible product row.
        /// </summary>
        UnityEngine.Object _itemPrefab;
        public GameObject TargetGroup;
        /// <summary>
        /// The operation panel currently open among all rows. Opening another one hides this one,
        /// so at most one stays open.
        /// </summary>
        GameObject curOperationPanel;


        /// <summary>
        /// Text of the last clicked row, set by DoClick.
        /// </summary>
        string file;
        /// <summary>
        /// Download queue used by DoRefresh; RefreshPanel queues its downloads on AsyncDownMgr
        /// instead.
        /// </summary>
        HttpAsynMap httpAsyn;
        /// <summary>
        /// Progress counters reset by each download pass. OnLoaded raises loadedFileCount and logs
        /// once it reaches totalFileCount.
        /// </summary>
        int loadedFileCount = 0;
        int totalFileCount = 0;
        /// <summary>
        /// Found in Init and reused by Jump. A non-null value also tells OnEnable that Init has
        /// already run.
        /// </summary>
        private GameObject loadAsync;
        public Signal LoadSignal = new Signal();
        /// <summary>
        /// Carries user-facing error and test text. The mediator forwards it as the shared info
        /// signal, which opens the info popup.
        /// </summary>
        public Signal<string> InfoSignal = new Signal<string>(); 

        void Awake()
        {
			_itemPrefab = Resources.Load ("Prefab/UI/FactoryMapItem", typeof(GameObject));
			if (this.httpAsyn == null) {
				this.httpAsyn = HttpAsynMap.GetInstance ();
			}
        }

        /// <summary>
        /// Both coroutines start in the same frame; RefreshPanel yields one frame first but does
        /// not wait for LoadServerData, so it may draw the previous data until the list arrives.
        /// </summary>
        internal void Init()
        {
            StartCoroutine(LoadServerData());
            loadAsync = GameObject.Find("LoadMain"); 
            StartCoroutine(RefreshPanel());
        }

        /// <summary>
        /// The load that Init starts stops when the panel is hidden (the project mode at start); once
        /// Init has run (loadAsync), it starts again when the panel shows with no remote list yet.
        /// </summary>
        void OnEnable()
        {
            if (loadAsync != null && VirtualCCHelper.RemoteData == null)
            {
                StartCoroutine(LoadServerData());
            }
        }

        void Update()
        {
            // Pressing P dispatches a test message through InfoSignal, which shows it in the info
            // popup.
            if (Input.GetKeyDown(KeyCode.P))
            {
                InfoSignal.Dispatch("网络测试");
            }
        }


        #region service logic.

        /// <summary>
        /// Times out after 3 seconds. On success the local product list is rebuilt entirely from
        /// the server list; local entries not on the server are dropped, and the panel is drawn again.
        /// </summary>
        internal IEnumerator LoadServerData()
        {
            // Same request and list rebuild as DoRefresh, but the redraw is left to RefreshPanel.
            var request = new HTTPRequest(new Uri(VirtualCCHelper.GetDesignMobileURL));
            request.Timeout = TimeSpan.FromSeconds(3.0f);
            request.Send();
            yield return StartCoroutine(request);

            if (request.Response != null && request.Response.IsSuccess)
            {
                var dataString = request.Response.DataAsText;
                VirtualCCHelper.RemoteData = JsonConvert.DeserializeObject<List<cc_design_mobile>>(dataString);
                if (VirtualCCHelper.FactoryMaps != null)
                {
                    VirtualCCHelper.FactoryMaps.productList.Clear();
                    VirtualCCHelper.RemoteData.ForEach(item =>
                    {
                        // Skips duplicate design names in the server list, so the first entry of a
                        // name wins. For example, names [A, B, A] give two products.
                        if (!VirtualCCHelper.FactoryMaps.productList.Exists(mapInfo => mapInfo.MapName == item.design_name))
                        {
                            MCCMapInfo mcc = new MCCMapInfo();
                            mcc.MapName = item.design_name;
                            // Every server product gets MapID 100 and a timestamp taken when this
                            // load runs.
                            mcc.MapID = 100;
                            mcc.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                            mcc.isProject = false;
                            VirtualCCHelper.FactoryMaps.productList.Add(mcc);
                        }
                    });

					VirtualCCHelper.FactoryMaps.SyncFactoryMaps();
                }
                // Draws only on success. On failure the panel keeps whatever was drawn before.
                StartCoroutine(RefreshPanel());
            }
            else
            {
	            InfoSignal.Dispatch("请求远端图库错误，请刷新");
            }
        }

        internal IEnumerator RefreshPanel()
        {
            yield return null;
            // Nothing is drawn until JsonFolderPath is set, since each row loads its image from
            // that folder.
            if (VirtualCCHelper.JsonFolderPath == null)
                yield break;

            // Clears the rows from the last index down. Destroy only takes effect at frame end, so
            // childCount does not shrink during the loop.
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }
            Resources.UnloadUnusedAssets();
            GC.Collect();


            // When no remote list has loaded yet, the panel stays empty until it arrives.
            if (VirtualCCHelper.RemoteData == null)
                yield break;
            Debug.Log("远端图库: 开始下载");
            // One download pass per draw. AddDownFile adds each remote design's files to urlList
            // under the URL-escaped name, and each URL is queued on AsyncDownMgr with OnLoaded as
            // its callback.
            var urlList = new List<string>();
            var remoteFolder = "http://maps.example/MobileCC/Maps/xge/";
            VirtualCCHelper.RemoteData.ForEach(item =>
            {
                VirtualCCHelper.AddDownFile(ref urlList, remoteFolder, WWW.EscapeURL(item.design_name));
            });
            // Counts the URLs that AddDownFile produced rather than the number of designs.
            totalFileCount = urlList.Count;
            loadedFileCount = 0;
            urlList.ForEach(item =>
            {
                var asyn = AsyncDownMgr.GetInstance();
                asyn.EnterLoadingQueue(new AsyncDownHttpPackage(item, string.Empty, OnLoaded));
            });
            // id counts only the rows shown, so names run Item-0, Item-1 and so on, with no gaps
            // for filtered-out products.
            int id = 0;
            foreach (var item in VirtualCCHelper.FactoryMaps.productList)
            {
                // An empty filter shows every product. Otherwise Contains does a case-sensitive
                // substring match on MapName, so filter "ab" shows "cab" but not "AB1".
                if (VirtualCCHelper.filterStr.Length == 0 || item.MapName.Contains(VirtualCCHelper.filterStr))
                {
                    GameObject _panel = Instantiate(_itemPrefab) as GameObject;
                    _panel.name = "Item-" + id.ToString();
                    _panel.transform.SetParent(TargetGroup.transform);
                    // SetParent keeps the world transform by default, so the local scale is reset
                    // to one after parenting under the group.
                    _panel.transform.localScale = Vector3.one;

                    CCFactoryMapItemView ccItem = _panel.GetComponent<CCFactoryMapItemView>();
                    ccItem.initItem(item);

                    // The handler hides the operation panel of a previously opened row and
                    // remembers the new one, keeping one open across the list.
                    ccItem.onMoreButton += delegate (GameObject operationPanel)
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
                    //截取面板上的名字
                    Button _button = _panel.GetComponent<Button>();
                    // The lambda captures this row's button, so DoClick reads the text of the row
                    // that was clicked.
                    _button.onClick.AddListener(() => { DoClick(_button); });

                    id++;
                }
            }
        }

        /// <summary>
        /// Refresh-button path. It fetches, rebuilds and redraws like LoadServerData followed by
        /// RefreshPanel, but queues downloads on httpAsyn and draws without checking
        /// JsonFolderPath.
        /// </summary>
        internal IEnumerator DoRefresh()
        {
            var request = new HTTPRequest(new Uri(VirtualCCHelper.GetDesignMobileURL));
            request.Timeout = TimeSpan.FromSeconds(3.0f);
            request.Send();
            yield return StartCoroutine(request);

            if (request.Response != null && request.Response.IsSuccess)
            {
                var dataString = request.Response.DataAsText;
                VirtualCCHelper.RemoteData = JsonConvert.DeserializeObject<List<cc_design_mobile>>(dataString);
                if (VirtualCCHelper.FactoryMaps != null)
                {
                    VirtualCCHelper.FactoryMaps.productList.Clear();
                    VirtualCCHelper.RemoteData.ForEach(item =>
                    {
                        if (!VirtualCCHelper.FactoryMaps.productList.Exists(mapInfo => mapInfo.MapName == item.design_name))
                        {
                            MCCMapInfo mcc = new MCCMapInfo();
                            mcc.MapName = item.design_name;
                            mcc.MapID = 100;
                            mcc.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                            mcc.isProject = false;
                            VirtualCCHelper.FactoryMaps.productList.Add(mcc);
                        }
                    });
					VirtualCCHelper.FactoryMaps.SyncFactoryMaps();
                }
                for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
                {
                    Destroy(TargetGroup.transform.GetChild(i).gameObject);
                }
                // Waits for frame end so that the Destroy calls above have taken effect before
                // assets are unloaded and new rows are added.
                yield return new WaitForEndOfFrame();

                Resources.UnloadUnusedAssets();
                GC.Collect();

               
                
                Debug.Log("远端图库: 开始下载");
                var urlList = new List<string>();
                var remoteFolder = "http://maps.example/MobileCC/Maps/xge/";
                VirtualCCHelper.RemoteData.ForEach(item =>
                {
                    VirtualCCHelper.AddDownFile(ref urlList, remoteFolder, WWW.EscapeURL(item.design_name));
                });
                totalFileCount = urlList.Count;
                loadedFileCount = 0;
                urlList.ForEach(item =>
                {
                    HttpPackage package = new HttpPackage(item, OnLoaded);
                    httpAsyn.EnterLoadingQueue(package);
                });

                yield return new WaitForSeconds(0.3f);
                int id = 0;
                foreach (var item in VirtualCCHelper.FactoryMaps.productList)
                {
                    if (VirtualCCHelper.filterStr.Length == 0 || item.MapName.Contains(VirtualCCHelper.filterStr))
                    {
                        GameObject _panel = Instantiate(_itemPrefab) as GameObject;
                        _panel.name = "Item-" + id.ToString();
                        _panel.transform.SetParent(TargetGroup.transform);
                        _panel.transform.localScale = Vector3.one;

                        CCFactoryMapItemView ccItem = _panel.GetComponent<CCFactoryMapItemView>();
                        ccItem.initItem(item);

                        ccItem.onMoreButton += delegate (GameObject operationPanel)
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
                        //截取面板上的名字
                        Button _button = _panel.GetComponent<Button>();
                        _button.onClick.AddListener(() => { DoClick(_button); });

                        id++;
                    }
                }
            }
            else
            {

                // Old rows stay on failure, since they are only cleared after a successful
                // response.
                InfoSignal.Dispatch("请求远端图库错误，请刷新");
            }
        }

        /// <summary>
        /// Callback for each finished download. Zip files are extracted into the folder that holds
        /// them, so "/data/maps/a.zip" goes to "/data/maps". Every file, zip or not, counts toward
        /// the total.
        /// </summary>
        void OnLoaded(string _url, string _path)
        {
            // ToLower makes ".ZIP" match as well, and Contains matches ".zip" anywhere in the
            // path.
            if (_path.ToLower().Contains(".zip"))
            {
                var _folder = _path.Substring(0, _path.LastIndexOf('/'));
                ZipUtility.UnzipFile(_path, _folder);
            }
            loadedFileCount++;
            if (loadedFileCount >= totalFileCount)
            {
                Debug.Log("远端图库: 下载完全(DownLoad Success)");
            }
        }
        #endregion

        #region UI event handler.

        void DoClick(Button button)
        {
            // GetComponentInChildren checks the button's own object first and then its children,
            // returning the first active Text it finds.
            file = button.gameObject.GetComponentInChildren<Text>().text;
        }

        string LoadFile(string fullPath)
        {
            FileInfo file = new FileInfo(fullPath);
            if (!file.Exists)
            {
                // Returns the literal text "error" for a missing file; otherwise returns the whole
                // file read as text.
                return "error";
            }
            StreamReader sr = null;
            sr = File.OpenText(fullPath);
            string ret = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            return ret;//返回字符串代表代表json全部字符串，可以解析  
        }

        public void DoDraw()
        {
            StartCoroutine(Jump((int)GameScenes.FightCCEngine));
        }

        public void DoDelete()
        {
            var productList = VirtualCCHelper.FactoryMaps.productList;
            // Walks from the end so RemoveAt does not shift unvisited items. With items 1 and 3 of
            // 4 selected, index 3 goes first and index 1 still points to the right product.
            for (int i = productList.Count - 1; i >= 0; i--)
            {
                if (productList[i].selected)
                {

                    var designName = productList[i].MapName;
                    // Only maps present in the remote list trigger a server delete; local-only
                    // maps, and every map while no remote list has loaded, are just removed.
                    var mobileIndex = VirtualCCHelper.RemoteData != null ? VirtualCCHelper.RemoteData.FindIndex(item => item.design_name == designName) : -1;
                    if (mobileIndex >= 0)
                    {
                        var mobileItem = VirtualCCHelper.RemoteData[mobileIndex];
                        var url = string.Format(VirtualCCHelper.DelCCDesignMobileURL, mobileItem.id);
                        // The server delete runs asynchronously. The product is removed locally
                        // right away, but RemoteData loses the item only when the response
                        // succeeds, so after a failed delete it is still in RemoteData and returns
                        // on the next load.
                        var request = new HTTPRequest(new Uri(url), HTTPMethods.Delete, (req, resp) =>
                        {
                            if (resp != null && resp.IsSuccess)
                            {
                                VirtualCCHelper.RemoteData.Remove(mobileItem);
                                Debug.Log("删除成功");
                            }
                            else
                            {
                                InfoSignal.Dispatch("删除远端错误！");
                            }
                        });
                        request.Timeout = TimeSpan.FromSeconds(3.0f);
                        request.Send();
                    }

                    productList.RemoveAt(i);
                     
                }
            }
			// Sync and redraw run once, after all selected products are removed and before any
			// server reply arrives.
			VirtualCCHelper.FactoryMaps.SyncFactoryMaps();
            StartCoroutine(RefreshPanel());
        }

        public void DoRefrence()
        {
            StartCoroutine(DoRefresh());
        }

     

      /// <summary>
      /// After a 0.2 second wait, shows the LoadMain canvas and lets its LoadingScene load the
      /// scene. If LoadMain cannot be found, the scene loads directly with no loading screen.
      /// </summary>
      IEnumerator Jump(int currentLevel)
        {
            yield return new WaitForSeconds(0.2f);
            if (loadAsync == null)
            {
                loadAsync = GameObject.Find("LoadMain");
            }
            
            if (loadAsync == null)
            {
                Debug.LogError("Not Find LoadMain");
                SceneManager.LoadScene(currentLevel);
            }
            else
            {
                Canvas canvas = loadAsync.GetComponent<Canvas>();
                canvas.enabled = true;

                LoadingScene loading = loadAsync.GetComponent<LoadingScene>();
                loading.LoaderScene(currentLevel);
            }
        }
        #endregion
    }
}
