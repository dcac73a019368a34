/*
 * Fetches the colour catalogue for the current space and downloads every colour image into a local
 * cache. Given an access token, Awake asks for the user's domain IDs. The reply feeds a chain of
 * callbacks that gets an admin token, loads the space registrations, picks the one matching the
 * configured server, and requests that domain's colours. Each step stores its result in
 * VirtualCCHelper before starting the next, and a failure logs and stops the chain.
 * HttpAsynColorCache then starts the queued image urls one per frame, at most five at a time.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Models;
using BestHTTP;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class ColorSyncMgr : MonoBehaviour
{
    /// <summary>
    /// Set to the shared cache in Awake, and OnRequestColorFinished queues the image downloads into
    /// it.
    /// </summary>
    HttpAsynColorCache httpAsyn;

    private void Awake()
    {
        if (httpAsyn == null)
            httpAsyn = HttpAsynColorCache.GetInstance();
        // With an empty token nothing is requested and the chain never starts.
        if (VirtualCCHelper.Access_token != string.Empty)
        {
            string url = string.Format(VirtualCCHelper.GetDomainID, VirtualCCHelper.Access_token);
            HTTPRequest req = new HTTPRequest(new System.Uri(url), OnRequestDomainIDFinished);
            // Each request in the chain gives up after five seconds. A request that fails or times
            // out stops the chain at its callback's response check.
            req.Timeout = System.TimeSpan.FromSeconds(5);
            req.Send();
        }
    }

    /// <summary>
    /// Runs two requests in sequence: a POST for an admin access token, then a GET for the
    /// registrations of the given domain IDs, built only after AdminAccess_token is stored. action
    /// is called only with true, at the very end. Each failed check logs and returns without
    /// calling it, so the caller never hears of a failure.
    /// </summary>
    void GetAllRegisterInfo(string _domainIDs,System.Action<bool> action)
    {
        HTTPRequest req = VirtualCCHelper.Request_AdminAccessToken((reqAdminAccessToken, resAdminAccessToken) =>
        {
            if (resAdminAccessToken == null || !resAdminAccessToken.IsSuccess)
            {
                Debug.LogError("生态圈 管理员获取AccessToken失败");
                return;
            }

            // The body is read as UTF-8 JSON. A code other than 0 means the user centre refused,
            // and its message is logged.
            UcenterUser ucenterUser = JsonConvert.DeserializeObject<UcenterUser>(Encoding.UTF8.GetString(resAdminAccessToken.Data));

            if (ucenterUser == null)
            {
                Debug.LogError("用户中心返回为null");
                return;
            }

            if (ucenterUser.code != 0)
            {
                Debug.LogError(ucenterUser.message);
                return;
            }

            // Shared through VirtualCCHelper, and the space request below is created only after
            // this assignment.
            VirtualCCHelper.AdminAccess_token = ucenterUser.data.access_token;      

            HTTPRequest reqSpace = VirtualCCHelper.Request_AllSpaceInfo(_domainIDs, (reqSpaceInfo, resSpaceInfo) =>
            {
                if (resSpaceInfo == null || !resSpaceInfo.IsSuccess)
                {
                    Debug.LogError("生态圈获取空间信息错误");
                    return;
                }

                // A null result, a non-zero code or missing data each end the chain with a log
                // line.
                SpaceListResult spaceListResult = JsonConvert.DeserializeObject<SpaceListResult>(Encoding.UTF8.GetString(resSpaceInfo.Data));
                if (spaceListResult == null)
                {
                    Debug.LogError("查询所有doaminIDs信息返回错误");
                    return;
                }
                if (spaceListResult.code != 0)
                {
                    Debug.LogError("生态圈查询所有DomainID失败，" + spaceListResult.code);
                    return;
                }
                if (spaceListResult.data == null)
                {
                    Debug.LogError("spaceListResult.data 为空");
                    return;
                }

                // Replaces any registrations stored earlier, and OnRequestDomainIDFinished
                // searches this list for the current server.
                VirtualCCHelper.SpaceRegisters = spaceListResult.data.registers;

                action(true);
            }, HTTPMethods.Get);
            reqSpace.Send();

        }, HTTPMethods.Post);
        req.Send();

    }

    /// <summary>
    /// A failed or empty response is ignored entirely, so no colour data is loaded.
    /// </summary>
    private void OnRequestDomainIDFinished(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response != null && response.IsSuccess)
        {
            var jsonString = System.Text.Encoding.UTF8.GetString(response.Data);
            UcenterDomain ucenterDomains = JsonConvert.DeserializeObject<UcenterDomain>(jsonString);

            // Joins the Key of every entry in data with commas and wraps the result in double
            // quotes. For example, keys 12 and 34 give 12,34 with a quote character at each end.
            // An empty data set gives just the two quotes.
            string domainIDs = "\"" + string.Join(",", ucenterDomains.data.ToList().Select(element => element.Key).ToList().ToArray()) + "\"";
          
            Debug.Log("domainIDs:" + domainIDs);

            // 根据组态网址获取DomainID
            GetAllRegisterInfo(domainIDs, (bool value) =>
            {
                if (!value) return;

                // Both the server address and the path must equal the configured ServerIP and
                // ServerName exactly. The first matching registration wins, and no match ends the
                // chain.
                RegisterData registerData = VirtualCCHelper.SpaceRegisters.data.Find(item => item.wincc_url == VirtualCCHelper.ServerIP && item.wincc_path == VirtualCCHelper.ServerName);
                if (registerData == null)
                {
                    Debug.LogError("么有找到当前空间信息");
                    return;
                }
                VirtualCCHelper.DomainID = registerData.domain_id;
                //==ColorTag请求  
                string url = string.Format(VirtualCCHelper.GetColor, VirtualCCHelper.Access_token, VirtualCCHelper.AppID, VirtualCCHelper.DomainID);
                Debug.Log("ColorSyncMgr GetColor url:" + url);
                HTTPRequest req = new HTTPRequest(new System.Uri(url), OnRequestColorFinished);
                req.Timeout = System.TimeSpan.FromSeconds(5);
                req.Send();
            });
        }
    }

    /// <summary>
    /// Replaces the shared colour data, then queues one download per entry.
    /// </summary>
    private void OnRequestColorFinished(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response != null && response.IsSuccess)
        {
            JsonERPColor jsonERPColorData = JsonConvert.DeserializeObject<JsonERPColor>(System.Text.Encoding.UTF8.GetString(response.Data));
            if (jsonERPColorData != null)
            {
                VirtualCCHelper.CurrentERPColorData = jsonERPColorData;
                VirtualCCHelper.CurrentERPColorData.SyncData();

                // The counters are reset for each catalogue, so a second reply restarts the
                // progress count. OnLoaded compares against the size captured here.
                totalColorCount = jsonERPColorData.dataList.Count;
                currentColorCount = 0;

                // Setting Folder also creates the ColorCache directory under JsonFolderPath if it
                // is missing, before any file is written into it.
                httpAsyn.Folder = "ColorCache";
                jsonERPColorData.dataList.ForEach(item =>
                {              
                    // Entries are queued in list order. Nothing starts here, because the cache's
                    // Update picks them up on later frames.
                    HttpPackage package = new HttpPackage(item.url, OnLoaded);
                    httpAsyn.EnterLoadingQueue(package);
                });
            }
        }
    }

    private int currentColorCount = 0;
    private int totalColorCount = 0;

    /// <summary>
    /// Called once for each image that ends up on disk, whether newly downloaded or already cached.
    /// A failed download is retried rather than reported, so the success line appears only once
    /// every image has a file. An empty body never calls back, which keeps the count short.
    /// </summary>
    private void OnLoaded(string _url, string _path)
    {
        currentColorCount++;
        if (currentColorCount >= totalColorCount)
        {
            Debug.Log("Color DownLoad Success");
        }
    }
}

/// <summary>
/// Pairs a url with the callback to run once its file exists. The callback receives the url and the
/// local file path. The class declares no equality of its own, so queue lookups compare package
/// references.
/// </summary>
public class HttpPackage
{
    public string url;
    public System.Action<string, string> Downloaded;
    public HttpPackage(string url, System.Action<string, string> callBack)
    {
        this.url = url;
        this.Downloaded = callBack;
    }
}
/// <summary>
/// 异步加载图片类
/// </summary>
public class HttpAsynColorCache : MonoBehaviour
{
    /// <summary>
    /// Created lazily by Instance on a new persistent GameObject, so the same component serves
    /// every caller across scene loads.
    /// </summary>
    private static HttpAsynColorCache _instance;
    /// <summary>
    /// Pending packages in arrival order, of which OnUpdate takes at most one per frame.
    /// </summary>
    private Queue<HttpPackage> listPackage = new Queue<HttpPackage>();

    /// <summary>
    /// 用作判断当前协程数量
    /// </summary>
    private int coroutineCount = 0;

    /// <summary>
    /// 限制协程数量
    /// </summary>
    private int limitCoroutineCount = 5;
    /// <summary>
    /// Subfolder under JsonFolderPath. It is set through Folder so that the directory gets created.
    /// </summary>
    private string folder = "ColorCache";

    /// <summary>
    /// 数据库存放文件夹
    /// </summary>
    public string DBPath { get { return VirtualCCHelper.JsonFolderPath + Folder + "/"; } }

    /// <summary>
    /// Every assignment, even of the same name, runs Init, which creates the directory when it is
    /// missing.
    /// </summary>
    public string Folder
    {
        get
        {
            return folder;
        }
        set
        {
            folder = value;
            Init();
        }
    }

    //进行文件的初始化
    void Init()
    {
        if (!Directory.Exists(VirtualCCHelper.JsonFolderPath + Folder + "/"))
        {
            Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath + Folder + "/");
        }

    }
    public static HttpAsynColorCache GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// The first access also runs Init, so the default ColorCache folder exists from first use.
    /// </summary>
    public static HttpAsynColorCache Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject gameObject = new GameObject("HttpAsynColorCacheGameObject");
                _instance = gameObject.AddComponent<HttpAsynColorCache>();
                DontDestroyOnLoad(gameObject);
                _instance.Init();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 每次使用的时候都要检测文件是否已经存在
    /// url不为url而是组装而成的唯一key
    /// 这里添加进队列的时候有一个“内存缓存”优化
    /// </summary>
    /// <param name="package"></param>
    public void EnterLoadingQueue(HttpPackage package)
    {
        //如果加载队列中已经存在同一链接的任务就不加入队列
        if (listPackage.Contains(package))
        {
            return;
        }

        // Contains compares by reference, so only the very same package object is skipped. A new
        // package with an equal url is still queued.
        listPackage.Enqueue(package);
    }
    /// <summary>
    /// 进入下载队列
    /// </summary>
    /// <param name="package"></param>
    public void EnterLoadingQueue(HttpPackage[] package)
    {
        // The same reference check runs per element. A package object repeated within the array is
        // queued once, because its first copy is already queued by the time the repeat is reached.
        for (int i = 0; i < package.Length; i++)
        {
            //如果加载队列中已经存在同一链接的任务就不加入队列
            if (listPackage.Contains(package[i]))
            {
                continue;
            }

            listPackage.Enqueue(package[i]);
        }

    }

    public void OnUpdate()
    {

        // Starts at most one package per frame, and only while fewer than five downloads are
        // running, so a long queue drains over many frames.
        if (listPackage.Count > 0 && coroutineCount < limitCoroutineCount)
        {
            HttpPackage package = listPackage.Dequeue();
            try
            {
                Debug.Log("1111111111111Path:" + DBPath + package.url.GetHashCode());
                // The cache file is named after the url string's hash code. If that file exists,
                // the callback fires at once with its path and no request is made. An exception in
                // this step, including one from the callback, is swallowed, and the package is
                // dropped.
                if (!File.Exists(DBPath + package.url.GetHashCode()))
                {
                    StartCoroutine(AsynLoadingData(package));
                }
                else
                {
                    Debug.Log("当前文件已存在：" + package.url + " Path:" + DBPath + package.url.GetHashCode());
                    package.Downloaded(package.url,DBPath + package.url.GetHashCode());
                }
            }
            catch (System.Exception)
            {
            }

        }
    }

    /// <summary>
    /// 进行异步加载（从网络）
    /// </summary>
    public IEnumerator AsynLoadingData(HttpPackage package)
    {
        // The counter rises before the request and falls once it finishes, freeing a slot for
        // OnUpdate.
        coroutineCount++;
        using (WWW www = new WWW(package.url))
        {
            yield return www;
            // On a network error the same package goes back to the end of the queue and is retried
            // on a later frame, with no limit on attempts.
            if (www.error != null)
            {
                Debug.LogError(this.name + ".AsynLoadingData（）下载失败url:" + package.url);
                //下载文件失败的时候重新加载 - 防止文件下载时候出错(有错而不是取消)
                EnterLoadingQueue(package);
            }
            else if (package.Downloaded != null)
            {
                // An empty body is logged and dropped, with no file written and no callback. A
                // non-empty body is decoded as an image and re-encoded to PNG, so the file holds
                // PNG bytes whatever format was served.
                if (string.IsNullOrEmpty(www.text))
                {
                    Debug.LogError(this.name + ".AsynLoadingData() 获取的 www.text 为空 ");
                }
                else
                {
                    Texture2D tex = www.texture;
                    byte[] dataByte = tex.EncodeToPNG();

                    File.WriteAllBytes(DBPath + package.url.GetHashCode(), dataByte);
                    package.Downloaded(package.url, DBPath + package.url.GetHashCode());
                }
            }
            // The slot is released only after the file write and the callback.
            coroutineCount--;
        }



    }

    /// <summary>
    /// 当游戏关闭时候，移除图片加载包
    /// </summary>
    public void OnRemovePackage()
    {
        // Stops every download, forgets queued packages and resets the counter so new work can
        // start at once. Downloads cut short never call back.
        if (Instance != null)
        {
            StopAllCoroutines();
            listPackage.Clear();
            coroutineCount = 0;
        }
    }

    /// <summary>
    /// Drives the queue every frame while the component is enabled.
    /// </summary>
    private void Update()
    {
        OnUpdate();
    }

}
