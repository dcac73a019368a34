/*
 * Loads the startup data the main screen needs: the design catalog and design lists from remote
 * URLs into VirtualCCHelper, the product catalog checked against a local copy, and, for users not
 * yet synced and not factory users, the remote factory map list, whose files are queued for
 * download. Init starts these coroutines independently, so they finish in no set order and each
 * writes its own VirtualCCHelper field. Download progress goes into
 * VirtualCCHelper.SyncServerLoadingValue as a 0–100 value: OnLoaded raises it per finished file,
 * and the error and empty paths set it straight to 100.
 */
using UnityEngine;
using System.Collections;
using System;
using Assets.Scripts.Comm;
using System.IO;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using UniRx;

namespace Assets.Scripts.Views
{
    public class CCLocalDataView : strange.extensions.mediation.impl.View
    {
        public GameObject produceLoadGameObject;
        /// <summary>
        /// Text of the local product file read in Init, or the marker "error" when the file does
        /// not exist; InitProduct branches on that marker.
        /// </summary>
        string localProduceData;
        OssApi ossApi;

        /// <summary>
        /// Obtained lazily in CacheFactoryMaps and used to queue each map file download.
        /// </summary>
        HttpAsynMap httpAsyn;

        /// <summary>
        /// Dispatched from Init after a short delay, only on the path where products still need
        /// loading.
        /// </summary>
        public strange.extensions.signal.impl.Signal RemoteDataLoadSignal = new strange.extensions.signal.impl.Signal();
        public strange.extensions.signal.impl.Signal ProjectDataLoadSignal = new strange.extensions.signal.impl.Signal();

        internal void Init()
        {
            ossApi = OssApi.GetInstance();
            // The factory map sync runs only for a user who is neither already synced nor a
            // factory user; otherwise SyncServerLoadingValue is not touched here.
            if (!VirtualCCHelper.IsSyncServerData && !VirtualCCHelper.IsFactoryUser)
            {
                StartCoroutine(CacheFactoryMaps());
            }

            // Both design lists are requested on every Init, whatever the product flag below says.
            StartCoroutine(InitDesignCatelogData());
            StartCoroutine(InitDesignData());

            // LoadProductFlag becomes true only after InitProduct fetches and parses the remote
            // catalog, so a failed fetch leaves it false and the next Init tries again; once it is
            // true, the loading label is just hidden.
            if (!VirtualCCHelper.LoadProductFlag)
            {
                string localConfigFullPathName = (VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProduceFileName);
                localProduceData = LoadFile(localConfigFullPathName);

                // The signal fires from a 0.1-second timer, not inside Init, and without waiting
                // for InitProduct's request.
                Observable.Timer(TimeSpan.FromSeconds(0.1f))
                        .Subscribe(_ =>
                        {
                            RemoteDataLoadSignal.Dispatch();
                        });
                StartCoroutine(InitProduct());
            }
            else
            {
                produceLoadGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns the whole file as a string, or the literal "error" when the path does not exist.
        /// </summary>
        private string LoadFile(string fullPath)
        {
            //创建文件读取流 
            FileInfo fileInfo = new FileInfo(fullPath);
            //判断文件是否存在
            if (!fileInfo.Exists)
            {
                return "error";
            }
            StreamReader streamReader = null;
            streamReader = File.OpenText(fullPath);//读取文件文本信息
            string content = streamReader.ReadToEnd();//将整个文本信息转换成字符串形式 
            streamReader.Close();//关闭流
            streamReader.Dispose();//销毁流
            return content;
        }

        /// <summary>
        /// Shows a status label, downloads the remote product catalog and decides whether the local
        /// copy must be rewritten; on a request error the label shows the error text and stays
        /// visible.
        /// </summary>
        IEnumerator InitProduct()
        {
            produceLoadGameObject.SetActive(true);
            produceLoadGameObject.GetComponent<Text>().text = "正在获取产品目录";
            //获取产品目录
            string url = VirtualCCHelper.GetProductURL;
            Debug.Log("InitProduct time:" + Time.realtimeSinceStartup);

            WWW getData = new WWW(url);
            yield return getData;

            if (getData.error == null)
            {
                try
                {
                    produceLoadGameObject.SetActive(false);

                    // No local file: the remote catalog is used as it is and written out through
                    // SyncProduce.
                    if (localProduceData == "error")
                    {
                        string productInfoDataContent = System.Text.Encoding.UTF8.GetString(getData.bytes);
                        VirtualCCHelper.ProductInfoData = JsonUtility.FromJson<ProductInfoData>(productInfoDataContent);
                        // 同步产品文件到本地
                        SyncProduce();
                    }
                    else
                    {
                        string productInfoDataContent = System.Text.Encoding.UTF8.GetString(getData.bytes);

                        ProductInfoData newProductInfoData = JsonUtility.FromJson<ProductInfoData>(productInfoDataContent);
                        ProductInfoData oldProductInfoData = JsonUtility.FromJson<ProductInfoData>(localProduceData);

                        // Both catalogs are re-serialized with JsonUtility, so the comparison
                        // covers only the fields ProductInfoData serializes; whitespace, field
                        // order or extra fields in either source do not count as a change.
                        string newProduceJson = JsonUtility.ToJson(newProductInfoData);
                        string oldProduceJson = JsonUtility.ToJson(oldProductInfoData);

                        // When the two match, VirtualCCHelper.ProductInfoData is not assigned by
                        // this method and keeps whatever value it already had.
                        if (newProduceJson != oldProduceJson)
                        {
                            Debug.Log("Produce is new");
                            VirtualCCHelper.ProductInfoData = newProductInfoData;

                            // 发现服务器上有新的产品文件，那么同步到本地
                            SyncProduce();
                        }
                    }
                    // Reached only if parsing and syncing did not throw; an exception skips this
                    // line and is only logged.
                    VirtualCCHelper.LoadProductFlag = true;

                }
                catch (Exception ee)
                {
                    Debug.Log(ee);
                }
            }
            else
            {
                Debug.Log("InitProduct error:" + getData.error);
                produceLoadGameObject.GetComponent<Text>().text = getData.error;
            }
        }

        /// <summary>
        /// Writes the current catalog out only when one has been assigned.
        /// </summary>
        void SyncProduce()
        {
            if (VirtualCCHelper.ProductInfoData != null)
            {
                VirtualCCHelper.ProductInfoData.SyncProductInfoData();
            }
        }

        /// <summary>
        /// Requests the design catalog list and stores it in VirtualCCHelper.DesignCatelogDataList;
        /// on a request or parse error it only logs, and the previous list stays in place.
        /// </summary>
        IEnumerator InitDesignCatelogData()
        {
            string url = VirtualCCHelper.GetDesignCateLogURL;

            WWW getData = new WWW(url);
            yield return getData;

            if (getData.error == null)
            {
                try
                {
                    //这里可以直接解码为json字符串，不影响阅读
                    string userJsonData = System.Text.Encoding.UTF8.GetString(getData.bytes);
                    // The body must be a JSON array; an object or invalid text throws and lands in
                    // the catch.
                    JArray userJson = JArray.Parse(userJsonData);
                    VirtualCCHelper.DesignCatelogDataList = userJson.ToObject<System.Collections.Generic.List<DesignCatelogDataForMob>>();
                }
                catch (Exception ee)
                {
                    Debug.Log(ee);
                }
            }
            else
            {
                Debug.Log("Get Design CateLogData Error");
            }
        }

        /// <summary>
        /// Same flow as InitDesignCatelogData, but fills VirtualCCHelper.DesignDataList from the
        /// design list URL.
        /// </summary>
        IEnumerator InitDesignData()
        {
            string url = VirtualCCHelper.GetDesignlistURL;

            WWW getData = new WWW(url);
            yield return getData;

            if (getData.error == null)
            {
                try
                {
                    //这里可以直接解码为json字符串，不影响阅读
                    string userJsonData = System.Text.Encoding.UTF8.GetString(getData.bytes);
                    JArray userJson = JArray.Parse(userJsonData);
                    VirtualCCHelper.DesignDataList = userJson.ToObject<System.Collections.Generic.List<DesignDataForMob>>();
                }
                catch (Exception ee)
                {
                    Debug.Log(ee);
                }
            }
            else
            {
                Debug.Log("Get Design Data Error");
            }
        }

        /// <summary>
        /// Fetches the remote factory map list, rebuilds the matching product category from it,
        /// then queues every map's files for download and lets OnLoaded report progress.
        /// </summary>
        IEnumerator CacheFactoryMaps()
        {
            if (httpAsyn == null)
            {
                httpAsyn = HttpAsynMap.GetInstance();
            }

            BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(
                    new Uri(VirtualCCHelper.GetDesignMobileURL));

            // With a three-second timeout, a slow server ends in the error branch below rather
            // than holding the sync open.
            request.Timeout = TimeSpan.FromSeconds(3);
            request.Send();

            // Waiting on the request as a nested coroutine suspends this one until the request
            // completes or times out.
            yield return StartCoroutine(request);

            // If the request timed out or failed to connect, Response is null: the sync ends as on an error.
            if (request.Response != null && request.Response.IsSuccess)
            {
                string respCont = request.Response.DataAsText;
                VirtualCCHelper.RemoteData = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<cc_design_mobile>>(respCont);

                // The factory category is the first whose name contains "FactoryMaps" ignoring
                // case; for example, "factorymaps_2" matches.
                var targetFactoryList = VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Find(item => item.Name.ToLower().Contains("FactoryMaps".ToLower()));
                if (targetFactoryList != null)
                {
                    // The category's list is rebuilt from scratch, so entries missing from the
                    // server response disappear.
                    targetFactoryList.productList.Clear();
                    VirtualCCHelper.RemoteData.ForEach(item =>
                    {
                        // Duplicate design names are added once: a response with names A, B, A
                        // yields two entries, A and B.
                        if (!targetFactoryList.productList.Exists(mapInfo => mapInfo.MapName == item.design_name))
                        {
                            MCCMapInfo mCCMapInfo = new MCCMapInfo();
                            mCCMapInfo.MapName = item.design_name;
                            // Every generated entry gets the same fixed MapID and is stamped with
                            // the local time of this sync.
                            mCCMapInfo.MapID = 100;
                            mCCMapInfo.dateTime = System.DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                            mCCMapInfo.isProject = false;
                            targetFactoryList.productList.Add(mCCMapInfo);
                        }
                    });

                    // Persists the rebuilt category list; skipped when no factory category exists.
                    VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
                }

                Debug.Log("远端图库: 开始下载");
                var urlList = new System.Collections.Generic.List<string>();
                if (VirtualCCHelper.RemoteData != null)
                {
                    Debug.Log("Count:" + VirtualCCHelper.RemoteData.Count);
                    // An empty list counts as finished: progress jumps to 100 and no downloads are
                    // queued.
                    if (VirtualCCHelper.RemoteData.Count <= 0)
                    {
                        Debug.LogError("远端图库: 数量为0 退出");
                        VirtualCCHelper.SyncServerLoadingValue = 100;
                        yield break;
                    }
                    var remoteFolder = "http://cdn.example/MobileCC/Maps/xge/";
                    VirtualCCHelper.RemoteData.ForEach((item) =>
                    {
                        // Each design name is URL-escaped before AddDownFile adds its files to
                        // urlList, so names with spaces or non-ASCII characters form valid URLs.
                        VirtualCCHelper.AddDownFile(ref urlList, remoteFolder, WWW.EscapeURL(item.design_name));
                    });

                    // The counters are reset before any download is queued, so OnLoaded measures
                    // progress against this batch.
                    totalFileCount = urlList.Count;
                    loadedFileCount = 0;
                    urlList.ForEach(item =>
                    {
                        // Each queued package carries OnLoaded as its callback.
                        HttpPackage httpPackage = new HttpPackage(item, OnLoaded);
                        httpAsyn.EnterLoadingQueue(httpPackage);
                    });
                }
            }
            else
            {
                Debug.LogError("远端图库: 请求错误，退出同步操作");
                VirtualCCHelper.SyncServerLoadingValue = 100;
                yield break;
            }
        }

        /// <summary>
        /// Number of files reported through OnLoaded in the current batch; compared against
        /// totalFileCount.
        /// </summary>
        int loadedFileCount = 0;
        int totalFileCount = 0;
        /// <summary>
        /// Callback for each downloaded file: it unpacks zip archives beside themselves, then
        /// advances the progress value.
        /// </summary>
        void OnLoaded(string _url, string _path)
        {
            if (_path.ToLower().Contains(".zip"))
            {
                // The archive is extracted into its own directory; for example, ".../Maps/a.zip"
                // unpacks into ".../Maps".
                int index = _path.LastIndexOf('/');
                string tarPath = _path.Substring(0, index);
                ZipUtility.UnzipFile(_path, tarPath);
            }
            loadedFileCount++;

            // Integer percentage, truncated toward zero: with 4 files and 3 loaded it gives
            // (int)(100 * 0.75) = 75.
            VirtualCCHelper.SyncServerLoadingValue = (int)(100f * ((float)loadedFileCount / totalFileCount));
            // Once every file is counted, progress is pinned to exactly 100.
            if (loadedFileCount >= totalFileCount)
            {
                Debug.Log("远端图库: 下载完全(DownLoad Success)");
                VirtualCCHelper.SyncServerLoadingValue = 100;
            }
        }
    }
}
