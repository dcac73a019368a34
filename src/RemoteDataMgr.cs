/*
 * Loads a remote data file whose address is typed or scanned from a QR code. The address is
 * checked for existence and queued on AsyncDownMgr for download into KJLRemoteData/. On
 * completion, VirtualCCHelper's KJL flags are set and OnLoadRemoteDataEvent is raised with the
 * local path.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;

public class RemoteDataMgr : MonoBehaviour
{
    public InputField inputField;
    public Button loadBtn;
    public Button closeBtn;

    public event Action<string> OnLoadRemoteDataEvent;

    public Button scanBtn;

    void Start ()
    {
        closeBtn.onClick.AddListener(DoClose);
        loadBtn.onClick.AddListener(DoLoadRemoteData);
        scanBtn.onClick.AddListener(DoScan);
    }

    void DoScan()
    {
        UnityEngine.Object prefab = Resources.Load("Prefab/Comm/QRScan", typeof(GameObject));
        GameObject item = Instantiate(prefab) as GameObject;
        QRScanMgr scanMgr = item.GetComponent<QRScanMgr>();
        scanMgr.OnDecodeCall += value =>
        {
            scanMgr.StopScanQRCode();
            // The value "close" leaves the field unchanged, while any other decoded text replaces
            // it; the scanner object is destroyed in both cases.
            if (value != "close")
            {
                inputField.text = value;
            }
            Destroy(item);
        };
        scanMgr.StartScanQRCode();
    }

    void DoLoadRemoteData()
    {
        string remoteFile = inputField.text;
        if (remoteFile.Contains("https"))
        {
            remoteFile = remoteFile.Replace("https", "http");
        }
        bool isExit = VirtualCCHelper.JudgeFileExist(remoteFile);
        // Nothing is queued or reported when the existence check fails.
        if (isExit)
        {
            Debug.Log("Remote file exist, remotePath:" + remoteFile);
            AsyncDownMgr.GetInstance().EnterLoadingQueue(new AsyncDownHttpPackage(remoteFile, "KJLRemoteData/", OnDownLoad));
        }
    }

    void OnDownLoad(string _url, string _path)
    {
        Debug.Log("KJL DownLoad Success   RemoteUrl:" + _url+ "     localPath:"+_path);
        VirtualCCHelper.KJLData = true;
        VirtualCCHelper.KJLDataPath = _path;
        OnLoadRemoteDataEvent.Invoke(_path);
    }

    void DoClose()
    {
        gameObject.SetActive(false);
    }

    void Update ()
    {
		
	}
}
