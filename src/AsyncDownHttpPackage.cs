/*
 * Carries one download request: the URL to fetch, the subfolder under the manager's root to save
 * into, and the callback that receives the URL and the local file path once the file is on disk.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AsyncDownHttpPackage
{
    private string url;
    private string localFolder;

    public Action<string, string> Downloaded;  // string  url   string  path 

    public AsyncDownHttpPackage(string url, string localFolder, Action<string, string> callBack)
    {
        this.url = url;
        this.localFolder = localFolder;
        Downloaded = callBack;
    }

    public string URL
    {
        get
        {
            return url;
        }
        set
        {
            url = value;
        }
    }

    public string LocalFolder
    {
        get
        {
            return localFolder;
        }
        set
        {
            localFolder = value;
        }
    }
}
