/*
 * Fills one row of the main order list and runs its two server requests. initItem writes the
 * order's customer fields and the row number passed in, sends a request whose reply sets
 * ConfirmText, and hooks up the confirm and status buttons. Every request formats a
 * VirtualCCHelper URL template with the order's orderID and uses a three-second timeout. A reply
 * whose rtnInfo contains "success" opens a Confirmations or ChildOrderGUI prefab, and any other
 * parsed reply shows a short message through ShowMessage. A failed or timed-out request changes
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using Warensoft.Unity.Communication.Client;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;

public class CCMainOrderListItem : MonoBehaviour
{
    /// <summary>
    /// Order shown by this row; set by initItem and read by every request callback.
    /// </summary>
    private MCCMainOrderItem mainOrderItem;
    private UnityEngine.Object confirmationPrefab;
    private UnityEngine.Object childOrderStatusPrefab;

    public Text IDText;
    public Text NameText;
    public Text TelephoneText;
    public Text AddressText;
    public Text DateTimeText;
    public Button StatusBtn;
    public Button ConfirmBtn;
    public Text ConfirmText;
    public Text OtherText;

    /// <summary>
    /// Shared downloader, used here only for CheckImage on the first returned value.
    /// </summary>
    private AsyncImageDownload asyncImageDownload;

    void Awake()
    {
        confirmationPrefab = Resources.Load("Prefab/UI/Confirmations", typeof(GameObject));
        childOrderStatusPrefab = Resources.Load("Prefab/UI/ChildOrderGUI", typeof(GameObject));
        asyncImageDownload = AsyncImageDownload.GetInstance();
    }

    /// <summary>
    /// Removes the listeners that initItem adds. initItem does not clear them first, so each extra
    /// call on one row adds another pair.
    /// </summary>
    public void OnDestroy()
    {
        this.ConfirmBtn.onClick.RemoveAllListeners();
        this.StatusBtn.onClick.RemoveAllListeners();
    }

    public void initItem(int index, MCCMainOrderItem orderInfo)
    {
        this.mainOrderItem = orderInfo;
        this.IDText.text = index.ToString();
        this.NameText.text = this.mainOrderItem.customer_name;
        this.TelephoneText.text = this.mainOrderItem.customer_phone;
        this.AddressText.text = this.mainOrderItem.customer_addr;
        this.DateTimeText.text = this.mainOrderItem.create_time.ToString();

        // The label request is sent as soon as the fields are filled, and its callback runs
        // whenever the reply arrives.
        RefrenceConfirm();

        this.ConfirmBtn.onClick.AddListener(RequestConfirm);
        this.StatusBtn.onClick.AddListener(RequestStatus);
    }

    private void RefrenceConfirm() {
        // Uses the same URL as RequestConfirm, but the reply only chooses ConfirmText's label and
        // opens nothing.
        string url = string.Format(Assets.Scripts.Comm.VirtualCCHelper.GetOrderGroupImageURL, this.mainOrderItem.orderID);
        HTTPRequest httprequest = new HTTPRequest(new System.Uri(url), OnCheckResult);
        httprequest.Timeout = TimeSpan.FromSeconds(3);
        httprequest.Send(); 
    }

    private void RequestConfirm()
    {
        //请求数据
        string url = string.Format(Assets.Scripts.Comm.VirtualCCHelper.GetOrderGroupImageURL, this.mainOrderItem.orderID);
        HTTPRequest httprequest = new HTTPRequest(new System.Uri(url), OnRequestConfirFinished);
        httprequest.Timeout = TimeSpan.FromSeconds(3);
        httprequest.Send(); 
    }
    private void RequestStatus() {
        //请求数据
        string url = string.Format(Assets.Scripts.Comm.VirtualCCHelper.GetOrderStatusURL, this.mainOrderItem.orderID);
        HTTPRequest httprequest = new HTTPRequest(new System.Uri(url), OnRequestStatusFinished);
        httprequest.Timeout = TimeSpan.FromSeconds(3);
        httprequest.Send(); 
    }

    private void OnCheckResult(HTTPRequest request, HTTPResponse response)
    {
        // response is null when the request fails or times out, and the label is left as it is.
        if (response != null && response.IsSuccess)
        {
            try
            {
                string responseData = Encoding.UTF8.GetString(response.Data);
                RtnJson data = JsonUtility.FromJson<RtnJson>(responseData);
                // Success is a substring test on rtnInfo, so any value containing "success"
                // passes.
                if (data.rtnInfo.Contains("success"))
                {
                    // Only the first returned entry decides the label; an empty list leaves the
                    // label unchanged.
                    RtnJsonItem item = data.custorderGuid.FirstOrDefault();
                    if (item != null)
                    {
                        if (this.asyncImageDownload.CheckImage(item.value))
                        {
                            this.ConfirmText.text = "加载";
                        }
                        else
                        {
                            this.ConfirmText.text = "获取";
                        }
                    }
                }
                else
                {
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
        }
    }

    private void OnRequestConfirFinished(HTTPRequest request, HTTPResponse response)
    {
        if (response != null && response.IsSuccess)
        {
            try
            {
                string responseData = Encoding.UTF8.GetString(response.Data);
                RtnJson data = JsonUtility.FromJson<RtnJson>(responseData);
                if (data.rtnInfo.Contains("success"))
                {
                    GameObject go = Instantiate(confirmationPrefab) as GameObject;
                    ConfirmationsMgr confirmationsMgr = go.GetComponent<ConfirmationsMgr>();
                    // Every returned value is appended to the new manager's pathList, then
                    // Distinct drops repeats, so values A, B, A leave two paths.
                    data.custorderGuid.ForEach(delegate(RtnJsonItem item)
                        {
                            confirmationsMgr.pathList.Add(item.value);
                        });

                    confirmationsMgr.pathList = confirmationsMgr.pathList.Distinct().ToList<string>();

                    // The manager's object is named after the order, and the new object is stored
                    // in VirtualCCHelper.ConfirmGUI before InitConfirm runs.
                    confirmationsMgr.name = this.mainOrderItem.orderID;

                    Assets.Scripts.Comm.VirtualCCHelper.ConfirmGUI = go;

                    confirmationsMgr.InitConfirm();
                    ConfirmText.text = "加载";
                }
                else
                {
                    // Stopping by name before restarting means a repeated failure restarts the
                    // two-second message. Otherwise two timers would run, and the first would
                    // blank the newer message early.
                    StopCoroutine("ShowMessage");
                    StartCoroutine("ShowMessage");

                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
    }

    private void OnRequestStatusFinished(HTTPRequest request, HTTPResponse response)
    {
        if (response != null && response.IsSuccess)
        {
            try
            {
                string responseData = Encoding.UTF8.GetString(response.Data);
                RtnJson data = JsonUtility.FromJson<RtnJson>(responseData);
                if (data.rtnInfo.Contains("success"))
                {
                    GameObject go = Instantiate(childOrderStatusPrefab) as GameObject;
                    CCChildOrderMgr childOrderInfo = go.GetComponent<CCChildOrderMgr>();
                    // The child order view receives the order ID and the raw list of returned
                    // entries.
                    childOrderInfo.InitCC(this.mainOrderItem.orderID, data.custorderGuid);
                }
                else
                {
                    StopCoroutine("ShowMessage");
                    StartCoroutine("ShowMessage");

                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
    }

    /// <summary>
    /// Shows a fixed message in OtherText for two seconds, then clears it. It is started only by
    /// name, from the two button reply callbacks.
    /// </summary>
    IEnumerator ShowMessage()
    {
        OtherText.text = "远端未处理";
        yield return new WaitForSeconds(2);
        OtherText.text = string.Empty;
    }
}
