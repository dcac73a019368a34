/*
 * Shows a sync progress bar once per run. If VirtualCCHelper.IsSyncServerData is already set, the
 * object hides itself; otherwise a coroutine animates the bar toward
 * VirtualCCHelper.SyncServerLoadingValue and finishes by marking the sync as done.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using UnityEngine.UI;
using System.Collections;

public class SyncServerData : MonoBehaviour
{
    //资源同步组件
    public Transform LoadingPanelTransform;
    //进度条
    private Image loading_Center_Image;
    //进度条百分比值
    private Text loading_num_Text;

    private Canvas canvas;
    private int nowProcess;

    // Use this for initialization
    void Start ()
    {
        canvas = GetComponent<Canvas>();
        if (VirtualCCHelper.IsSyncServerData)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            canvas.enabled = true;
        }
        nowProcess = 0;
        VirtualCCHelper.SyncServerLoadingValue = 0;

        loading_Center_Image = LoadingPanelTransform.Find("Loading/Center").GetComponent<Image>();
        loading_num_Text = LoadingPanelTransform.Find("PercentNum").GetComponent<Text>();

        StartCoroutine("SetLoadingValue");
    }

    IEnumerator SetLoadingValue()
    {
        // Loops until the shared value reaches 99. The shown value climbs by 2 after each 5 ms
        // wait, at most one step per frame, and can pass the target by 1; for example, target 35
        // stops at 36.
        while (VirtualCCHelper.SyncServerLoadingValue < 99)
        {
            if (nowProcess< VirtualCCHelper.SyncServerLoadingValue)
            {
                nowProcess = nowProcess + 2;
            }
            loading_Center_Image.fillAmount = nowProcess * 0.01f;
            loading_num_Text.text = "资源同步进度：" + nowProcess + "%";
            yield return new WaitForSeconds(0.005f);
        }

        loading_Center_Image.fillAmount = 1;
        loading_num_Text.text = "资源同步进度：100%";

        // After the loop, the bar is forced to 100% and IsSyncServerData is set, so later Starts
        // skip the panel.
        VirtualCCHelper.SyncServerLoadingValue = 1;
        VirtualCCHelper.IsSyncServerData = true;
        canvas.enabled = false;
        gameObject.SetActive (false);

        Debug.Log ("进度条加载完毕.");
	}
}
