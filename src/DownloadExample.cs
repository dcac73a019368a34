/*
 * Shows how to use the download manager: pressing T queues eight image downloads into the
 * Test/RemoteData/ subfolder, and OnLoaded logs each result and unzips any file whose path
 * contains ".zip".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DownloadExample : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
          
            List<string> urls = new List<string>();
            urls.Add("http://media.example/MobileCC/Test/Chrysanthemum.jpg");
            urls.Add("http://media.example/MobileCC/Test/Desert.jpg");
            urls.Add("http://media.example/MobileCC/Test/Hydrangeas.jpg");
            urls.Add("http://media.example/MobileCC/Test/Jellyfish.jpg");
            urls.Add("http://media.example/MobileCC/Test/Koala.jpg");
            urls.Add("http://media.example/MobileCC/Test/Lighthouse.jpg");
            urls.Add("http://media.example/MobileCC/Test/Penguins.jpg");
            urls.Add("http://media.example/MobileCC/Test/Tulips.jpg");

            urls.ForEach(item =>
            {
                // Each press makes a new package per URL, so repeated presses queue the URLs
                // again; OnUpdate then reports files that are already saved without downloading
                // them.
                AsyncDownMgr.GetInstance().EnterLoadingQueue(new AsyncDownHttpPackage(item, "Test/RemoteData/", OnLoaded));
            });
        }

    }

    void OnLoaded(string _url ,string _path)
    {
        Debug.Log("URL:" + _url + "     LocalPath:" + _path);
        if (_path.ToLower().Contains(".zip"))
        {
            // Extracts next to the archive, into the path up to the last '/', so
            // "…/RemoteData/a.zip" unzips into "…/RemoteData".
            string path = _path.Substring(0,_path.LastIndexOf('/'));
            ZipUtility.UnzipFile(_path, path, null, null);
        }

    }
}
