/*
 * Scans a QR code from the first webcam and shows a result panel that looks up the decoded text
 * among the factory map products. StartScanQRCode plays the camera and starts a half-second decode
 * loop. The first decoded text is stored in scanResult, and DoOpenResultDlg then shows either the
 * map's preview image or a not-found message. The add button reports scanResult through
 * OnDecodSuccessHandler, the rescan button restarts decoding, and DoExit reports "close". The
 * handler must be set before any of these run.
 */
using System.Collections;
using ZXing;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Assets.Scripts.Comm;

public class QRScaner : MonoBehaviour
{
    public RawImage qrRawImage;
    private WebCamTexture m_webCameraTexture;
    public delegate void OnDecodSuccess(string data);
    public OnDecodSuccess OnDecodSuccessHandler;
    BarcodeReader m_barcodeRender = new BarcodeReader();
    float m_delayTime = 0.5f;
    private string scanResult;
    private bool Decoding;
    public Text info;
    public Image infoIamge;
    public GameObject resultObj;
    public GameObject centerObj;
    public Button addBt;
    public Button reScanBtn;

    // Start is called before the first frame update
    void Start()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            qrRawImage.gameObject.transform.rotation = Quaternion.Euler(180f, 0, 0);
        }
        WebCamDevice[] devices = WebCamTexture.devices;
        // With no camera the texture stays null, so StartScanQRCode's Play call throws, its
        // message is shown in the info text and no decoding starts.
        if (devices.Length > 0)
        {
            string devicesName = devices[0].name;
            m_webCameraTexture = new WebCamTexture(devicesName, 400, 300);
            qrRawImage.texture = m_webCameraTexture;

        }
        addBt.onClick.AddListener(DoAdd);
        reScanBtn.onClick.AddListener(DoReScan);
        resultObj.SetActive(false);
        centerObj.SetActive(false);
    }

    private void DoOpenResultDlg()
    {
        resultObj.SetActive(true);
        centerObj.SetActive(true);
        addBt.interactable = true;
        reScanBtn.interactable = true;
        // The category is the first one whose name contains "factorymaps", ignoring case. When
        // none exists, the panel still opens with both buttons enabled and the info text left as
        // it was.
        var productCategoryInfo = VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Find(item =>
        { return item.Name.ToLower().Contains("FactoryMaps".ToLower()); });
        if (productCategoryInfo != null)
        {
            // The product match is exact and case-sensitive, so a scanned "abc" does not find a
            // map named "ABC".
            var categoryMapInfo = productCategoryInfo.productList.Find(item => { return item.MapName == scanResult; });
            if (categoryMapInfo == null)
            {
                info.text = scanResult + "\n当前厂家无此窗型，请重新扫描";
                infoIamge.gameObject.SetActive(false);
                // Only the add button is disabled, so the user can still rescan.
                addBt.interactable = false;
            }
            else
            {
                info.text = string.Empty;
                infoIamge.gameObject.SetActive(true);
                // The preview file is the map name plus "L.png" in the JSON folder; for example,
                // "W1" loads "W1L.png".
                AsyncLoadImage.Instance.LoadImage(infoIamge, VirtualCCHelper.JsonFolderPath + categoryMapInfo.MapName + "L.png");
            }
        }

    }
    private void DoAdd()
    {
        OnDecodSuccessHandler(scanResult);
    }

    private void DoReScan()
    {
        // The loop restarts without calling Play, so it relies on the camera still playing.
        ReDecode();
        resultObj.SetActive(false);
        centerObj.SetActive(false);
    }

    public void DoExit()
    {
        OnDecodSuccessHandler("close");
    }
    /// <summary>
    /// 开启识别二维码
    /// </summary>
    public void StartScanQRCode()
    {
        resultObj.SetActive(false);
        centerObj.SetActive(false);
        Decoding = true;
        try
        {
            m_webCameraTexture.Play();
        }
        catch (System.Exception ex)
        {
            // On failure the info field is rebound to the first Text among the children before the
            // exception message is shown, and the decode loop is not started.
            info = GetComponentInChildren<Text>();
            info.text = ex.Message;
            return;
        }
        StartCoroutine("DecodingQRCode");
    }
    /// <summary>
    /// 停止识别二维码
    /// </summary>
    public void StopScanQRCode()
    {
        Decoding = false;
        StopCoroutine("DecodingQRCode");
        if (m_webCameraTexture != null)
            m_webCameraTexture.Stop();
    }

    public void ReDecode()
    {
        Decoding = true;
        StartCoroutine("DecodingQRCode");
    }

    public bool isDecoding()
    {
        return Decoding;
    }

    /// <summary>
    /// 解析二维码
    /// </summary>
    /// <returns></returns>
    private IEnumerator DecodingQRCode()
    {
        while (Decoding)
        {
            yield return new WaitForSeconds(m_delayTime);
            Color32[] colorData = m_webCameraTexture.GetPixels32();
            var data = m_barcodeRender.Decode(colorData, m_webCameraTexture.width, m_webCameraTexture.height);
            if (data != null)
            {
                scanResult = data.Text;
                Debug.Log(data.Text);
                Decoding = false;
                DoOpenResultDlg();
                yield break;
            }
        }
    }
}
