/*
 * Downloads files into VirtualCCHelper.JsonFolderPath through one persistent component. Callers
 * queue url-and-callback packages, and each frame Update takes at most one of them. If a file
 * named after the url's last path segment already exists, that file is reused; otherwise a
 * download coroutine starts, with at most five running at once. A finished download is written
 * byte for byte and then reported to the package's callback with the local path. A failed download
 * is queued again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Security;
using System.IO;
using UnityEngine.Events;
using Assets.Scripts.Models;
using Newtonsoft.Json;
using Assets.Scripts.Comm;
using System.Linq;

/// <summary>
/// 异步加载图片类
/// </summary>
public class HttpAsynMap : MonoBehaviour
{
    /// <summary>
    /// Made on first access to Instance and kept across scene loads.
    /// </summary>
    private static HttpAsynMap _instance;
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
    /// 数据库存放文件夹
    /// </summary>
    public string DBPath { get { return VirtualCCHelper.JsonFolderPath; } }

    /// <summary>
    /// 获取本类型对象
    ///示例：            HttpAsynMap.GetInstance()/HttpAsynMap.Instance
    /// </summary>
    /// <returns></returns>
    public static HttpAsynMap GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// 获取本类型对象
    ///示例：            HttpAsynMap.GetInstance()/HttpAsynMap.Instance
    /// </summary>
    public static HttpAsynMap Instance
    {
        get
        {
            // No directory is created here, so File.Create later needs JsonFolderPath to exist
            // already.
            if (_instance == null)
            {
                GameObject gameObject = new GameObject("HttpAsynGameObject");
                _instance = gameObject.AddComponent<HttpAsynMap>();
                DontDestroyOnLoad(gameObject);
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

        // Contains matches only the same package object, because HttpPackage has no equality of
        // its own. A second package with an equal url is queued too.
        listPackage.Enqueue(package);
    }
    /// <summary>
    /// 进入下载队列
    /// </summary>
    /// <param name="package"></param>
    public void EnterLoadingQueue(HttpPackage[] package)
    {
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

        // One package per frame, and only while fewer than five downloads are running.
        if (listPackage.Count > 0 && coroutineCount < limitCoroutineCount)
        {
            HttpPackage package = listPackage.Dequeue();
            try
            {
                string fileName = GetFileName(package.url);

                // The cache key is the file name taken from the url. Two urls ending in the same
                // name share one file, so the second is served from the first one's download.
                if (!File.Exists(DBPath + fileName))
                {
                    Debug.Log("文件不存在  准备下载：" + package.url + " Path:" + DBPath + fileName);
                    StartCoroutine(AsynLoadingData(package));
                }
                else
                {
                    package.Downloaded(package.url, DBPath + GetFileName(package.url));
                }
            }
            catch (System.Exception e)
            {
                // A failure here, such as a null callback for an existing file, is logged, and the
                // package is dropped rather than queued again.
                Debug.LogError(this.name + ".OnUpdate() 下载包处理失败url:" + package.url + " " + e);
            }
        }
    }

    string GetFileName(string _url)
    {
        string[] sp = WWW.UnEscapeURL(_url).Split('/');
        return sp[sp.Length - 1];
    }

    /// <summary>
    /// 进行异步加载（从网络）
    /// </summary>
    public IEnumerator AsynLoadingData(HttpPackage package)
    {
        coroutineCount++;
        using (WWW www = new WWW(package.url))
        {
            yield return www;
            // Released before the file is written, so a write that throws does not hold the slot.
            coroutineCount--;
            // A failed request goes back to the end of the queue and is tried again on a later
            // frame, with no retry limit.
            if (www.error != null)
            {
                Debug.LogError(this.name + ".AsynLoadingData（）下载失败url:" + package.url);
                //下载文件失败的时候重新加载 - 防止文件下载时候出错(有错而不是取消)
                EnterLoadingQueue(package);
            }
            else if (package.Downloaded != null)
            {
                // An empty body is logged and skipped, with no file and no callback. Otherwise the
                // raw bytes are saved unchanged, with no image re-encoding.
                if (string.IsNullOrEmpty(www.text))
                {
                    Debug.LogError(this.name + ".AsynLoadingData() 获取的 www.text 为空 ");
                }
                else
                {
                    byte[] datas = www.bytes;

                    // File.Create overwrites any file of that name. The callback runs after the
                    // bytes are written and the stream is closed.
                    using (var stream = File.Create(DBPath + GetFileName(package.url)))
                    {
                        stream.Write(datas, 0, datas.Length);
                        stream.Close();

                        package.Downloaded(package.url, DBPath + GetFileName(package.url));
                    }
                }
            }
        }



    }

    /// <summary>
    /// 当游戏关闭时候，移除图片加载包
    /// </summary>
    public void OnRemovePackage()
    {
        // Cancels running downloads, drops queued packages and zeroes the counter. Cancelled
        // downloads never call back.
        if (Instance != null)
        {
            StopAllCoroutines();
            listPackage.Clear();
            coroutineCount = 0;
        }
    }

    private void Update()
    {
        OnUpdate();
    }

}
