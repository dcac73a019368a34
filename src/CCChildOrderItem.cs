/*
 * Fills one row of a child order list. Init stores the row number, order IDs and status, then
 * writes the labels. If the child order can be traced through the main order list and the order
 * list, it loads the order's preview image from disk.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;

public class CCChildOrderItem : MonoBehaviour
{
    public RawImage targetImage;
    public Text idText;
    public Text statusText;

    private string idFormat = "编号: {0}";
    private string statusFormat = "子单号:{0}\n状态:{1}";
    private int id = 1;
    private string mainOrderID = string.Empty;
    private string childOrderID = string.Empty;
    private string childStatus = string.Empty;

    // Use this for initialization
    void Start ()
	{
	
	}

    // Update is called once per frame
    void Update ()
	{
	
	}

    public void Init(int _id, string _mainOrderID, string _orderId, string _status)
    {
        id = _id;
        mainOrderID = _mainOrderID;
        childOrderID = _orderId;
        childStatus = _status;
        RefrenceUI();
    }

    private void RefrenceUI()
    {
        // The labels are always written. The image lookup below can stop at any missing link,
        // leaving the previous texture in place.
        idText.text = string.Format(idFormat, id);
        statusText.text = string.Format(statusFormat, childOrderID, childStatus);

        // The lookup chain: find the main order by mainOrderID, then the pair in its guid list
        // whose value equals childOrderID, then the local order whose guid is that pair's key.
        var mainOrder = VirtualCCHelper.MainOrderDB.LocalMainOrderList.Find(order => order.orderID == mainOrderID);
        if (mainOrder == null)
        {
            return;
        }

        var childOrderInfo = mainOrder.CustomerDesignGuidList.Find(order => order.value == childOrderID);
        if (childOrderInfo == null)
        {
            return;
        }

        var orderItem = VirtualCCHelper.OrderDB.LocalOrderList.Find(order => order.guid == childOrderInfo.key);
        if (orderItem == null)
        {
            return;
        }
        StartCoroutine(LoadSprite(targetImage, VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + orderItem.OrderName));
    }

    private IEnumerator LoadSprite(RawImage spriteImage, string path)
    {
        path = "file://" + VirtualCCHelper.JsonFolderPath + path + "L.png";
        Debug.Log("Path:" + path);
        WWW www = new WWW(path);
        yield return www;

        // On error the texture is left as it was, and the WWW is disposed either way.
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            spriteImage.texture = www.texture;
        }
        www.Dispose();
    }
}
