/*
 * Queues download requests and fetches each one with a coroutine, saving it under a root folder
 * and passing the saved path to the request's callback. Update calls OnUpdate every frame.
 * OnUpdate takes at most one request off the queue per frame and skips the network when the file
 * already exists. It starts a download only while fewer than limitCoroutineCount coroutines are
 * running. Failed downloads go back on the queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;

public class AsyncDownMgr : MonoBehaviour
{
    private static AsyncDownMgr _instance;
    /// <summary>
    /// Number of downloads in flight. AsynLoadingData raises and lowers it, and OnRemovePackage
    /// resets it.
    /// </summary>
    private int coroutineCount;
    private int limitCoroutineCount = 5;

    private Queue<AsyncDownHttpPackage> listPackage = new Queue<AsyncDownHttpPackage>();

    public static AsyncDownMgr GetInstance()
    {
        return Instance;
    }

    public static AsyncDownMgr Instance
    {
        get
        {
            // Created on first access on its own GameObject that is kept across scene loads, so
            // queued downloads continue after a scene change; Init then makes sure the root folder
            // exists.
            if (_instance == null)
            {
                GameObject go = new GameObject("AsyncDownMgrGameObject");
                _instance = go.AddComponent<AsyncDownMgr>();
                GameObject.DontDestroyOnLoad(go);

                _instance.Init();
            }
            return _instance;
        }
    }

    public string RootPath
    {
        get
        {
            return VirtualCCHelper.JsonFolderPath;
        }
    }

    private void Init()
    {
        if (!Directory.Exists(RootPath))
            Directory.CreateDirectory(RootPath);
    }

    public void InitPath(string _fullPath)
    {
        if (!Directory.Exists(_fullPath))
            Directory.CreateDirectory(_fullPath);
    }

    public void EnterLoadingQueue(AsyncDownHttpPackage package)
    {
        // Duplicates are found by reference, because the package type does not override Equals, so
        // two packages with the same URL are both queued.
        if (!listPackage.Contains(package))
            listPackage.Enqueue(package);
    }
    public void EnterLoadingQueue(AsyncDownHttpPackage[] package)
    {
        for (int i = 0; i < package.Length; i++)
        {
            if (listPackage.Contains(package[i]))
                continue;
            listPackage.Enqueue(package[i]);
        }
    }

    public void OnUpdate()
    {
        if (listPackage.Count > 0 && coroutineCount < limitCoroutineCount)
        {
            AsyncDownHttpPackage package = listPackage.Dequeue();
            try
            {
                string fileName = GetFileName(package.URL);
                string localFolder = package.LocalFolder;
                // Parts are joined without separators, so LocalFolder must end with '/'. For
                // LocalFolder "Test/RemoteData/" and a URL ending in "/Koala.jpg", pathFileName is
                // RootPath + "Test/RemoteData/Koala.jpg".
                string path = RootPath + localFolder;
                string pathFileName = path + fileName;

                InitPath(path);
                if (!File.Exists(pathFileName))
                {
                    Debug.Log("文件不存在  准备下载：" + package.URL + " Path:" + pathFileName);
                    StartCoroutine(AsynLoadingData(package));
                }
                else
                {
                    package.Downloaded(package.URL, pathFileName);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(this.name + ".OnUpdate() 下载包处理失败url:" + package.URL + " " + e);
            }
        }
    }

    private string GetFileName(string _url)
    {
        // Unescapes the URL and keeps the text after the last '/', so a URL ending in '/' yields
        // an empty name.
        string[] tempArr = WWW.UnEscapeURL(_url).Split('/');
        return tempArr[tempArr.Length - 1];
    }

    public IEnumerator AsynLoadingData(AsyncDownHttpPackage package)
    {
        coroutineCount++;
        using (WWW www = new WWW(package.URL))
        {
            yield return www;
            // Released before the file is written, so a write that throws does not hold the slot.
            coroutineCount--;
            if (www.error != null)
            {
                Debug.LogError(this.name + ".AsynLoadingData（）下载失败url:" + package.URL);
                // Put back at the end of the queue, so OnUpdate tries it again on a later frame.
                EnterLoadingQueue(package);
            }
            else if (package.Downloaded != null)
            {
                // Reached only when a callback is set. An empty response is logged and is neither
                // written nor reported.
                if (string.IsNullOrEmpty(www.text))
                    Debug.LogError(this.name + ".AsynLoadingData() 获取的 www.text 为空 ");
                else
                {
                    string path = RootPath + package.LocalFolder + GetFileName(package.URL);
                    byte[] bytes = www.bytes;
                    using (FileStream file = File.Create(path))
                    {
                        file.Write(bytes, 0, bytes.Length);
                        file.Close();
                        package.Downloaded(package.URL, path);
                    }
                }
            }
        }
    }

    public void OnRemovePackage()
    {
        if (HttpAsynMap.Instance != null)
        {
            StopAllCoroutines();
            listPackage.Clear();
            // Stopped coroutines never reach their decrement, so the count is reset here to free
            // every slot.
            coroutineCount = 0;
        }
    }
    // Update is called once per frame
    void Update()
    {
        OnUpdate();
    }



}
