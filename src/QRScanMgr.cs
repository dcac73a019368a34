/*
 * Scans QR codes from the first webcam and reports each decoded text through the OnDecodeCall
 * callback. StartScanQRCode plays the camera and starts a coroutine that samples a frame every
 * half second until one decodes. The close button stops scanning and reports "close" instead.
 * OnDecodeCall must be set before either happens, because it is invoked without a null check.
 */
using System.Collections;
using System;
using ZXing;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class QRScanMgr : MonoBehaviour
{
	public RawImage qrRawImage;
	public Button closeBtn;
	private WebCamTexture m_webCameraTexture;
	BarcodeReader m_barcodeRender = new BarcodeReader();
	float m_delayTime = 0.5f;
	private string scanResult;
	private bool Decoding;
    public Action<string> OnDecodeCall;

    // Start is called before the first frame update
    void Start()
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
			// On iPhone the raw image is flipped by a 180 degree turn about the X axis.
			qrRawImage.gameObject.transform.rotation = Quaternion.Euler(180f, 0, 0);
		}
		
		Init();
		closeBtn.onClick.AddListener(() =>
		{
			StopScanQRCode();
			OnDecodeCall("close");
		});
	}

	private void Init()
	{
		// With no camera the texture stays null: Play then fails inside StartScanQRCode's try, and the close button still works.
		if(m_webCameraTexture == null && WebCamTexture.devices.Length > 0)
        {
			//获取摄像头图像帧然后在raw image中播放
			WebCamDevice[] devices = WebCamTexture.devices;
			string devicesName = devices[0].name;
			m_webCameraTexture = new WebCamTexture(devicesName, 400, 300);
			qrRawImage.texture = m_webCameraTexture;
		}
	}

	/// <summary>
	/// 开启识别二维码
	/// </summary>
	public void StartScanQRCode()
	{
		Init();
		Decoding = true;
		try
		{
			m_webCameraTexture.Play();
            // Starting the coroutine by name lets StopScanQRCode stop it with
            // StopCoroutine(string), which only stops coroutines that were started by name.
            StartCoroutine("DecodingQRCode");
        }
		catch (System.Exception ex)
		{
			Debug.Log(ex.ToString());
        }
		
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
		// ReDecode does not call Play, so it only finds codes while the camera is still running
		// from StartScanQRCode.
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
				Decoding = false;
				OnDecodeCall(scanResult);
				yield break;
			}
		}
	}
}
