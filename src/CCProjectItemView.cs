/*
 * Shows one product of the current project: initItem binds an MCCMapInfo, loads its thumbnail from
 * the project's folder, and shows the name, send status and creation time. Whether move and rename
 * are allowed depends on the matching local order. The more button toggles an operation panel
 * whose buttons hide it and pass the item to the parent CCMainView, which is looked up lazily.
 */
using System;
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using UnityEngine;
using UnityEngine.UI;

public class CCProjectItemView : MonoBehaviour
{
    public MCCMapInfo _mapInfo;
    public delegate void moreButtonEventHandler(GameObject operationPanel);
    public event moreButtonEventHandler onMoreButton;

    public GameObject selectedImage;
    public GameObject nameText;
    public GameObject statusText;
    public GameObject createText;
    public GameObject moreButton;
    public GameObject operationPanel;
    public GameObject deleteButton;
    public GameObject copyButton;
    public GameObject moveButton;
    public GameObject reNameButton;
    public GameObject SpriteObject;
    /// <summary>
    /// Fetched in OnEnable and again in initItem if initItem runs before OnEnable has set it.
    /// </summary>
    private RawImage spriteImage;
    private CCMainView mainView;

    void OnEnable()
    {
        spriteImage = SpriteObject.GetComponent<RawImage>();
    }


    void Update()
    {
    }

    /// <summary>
    /// The onMoreButton event is raised only when the panel opens, not when it closes.
    /// </summary>
    public void onMoreButtonClicked()
    {
        if (mainView == null)
        {
            mainView = GetComponentInParent<CCMainView>();
        }
        if (operationPanel.activeInHierarchy == true)
        {
            operationPanel.SetActive(false);
        }
        else
        {
            operationPanel.SetActive(true);
            if (onMoreButton != null)
            {
                onMoreButton(operationPanel);
            }
        }
    }

    /// <summary>
    /// Clicks toggle the item's selected flag only while the parent main view is in select mode.
    /// </summary>
    public void onSelectedPanelClicked()
    {
        if (mainView == null)
        {
            mainView = GetComponentInParent<CCMainView>();
        }
        if (mainView.isSelect == true)
        {
            _mapInfo.selected = !_mapInfo.selected;
            initSelectedImage();
        }
    }

    public void initItem(MCCMapInfo mapInfo)
    {
        _mapInfo = mapInfo;
        if (spriteImage == null)
        {
            spriteImage = SpriteObject.GetComponent<RawImage>();
        }
        //获取本地图片
        AsyncLoadImage.Instance.LoadRawImage(spriteImage, VirtualCCHelper.JsonFolderPath + string.Format("{0}/{1}", VirtualCCHelper.currentProjectCategory.getSubDirName(), _mapInfo.MapName) + ".png");
        // A non-empty location is shown in place of the map name.
        nameText.GetComponent<Text>().text = (string.IsNullOrEmpty(_mapInfo.location)) ? _mapInfo.MapName : _mapInfo.location;

        MCCOrderInfo localOrderInfo = null;
        foreach (var orderInfo in VirtualCCHelper.OrderDB.LocalOrderList)
        {
            if (orderInfo.OrderName == mapInfo.MapName)
            {
                localOrderInfo = orderInfo;
                break;
            }
        }
        if (localOrderInfo != null)
        {
            statusText.GetComponent<Text>().text = VirtualCCHelper.GetDescriptionByName<CCOrderStatus>(localOrderInfo.OrderStatus);
            // Sent items cannot be moved or renamed; their button text turns gray while the status
            // is shown in a teal color.
            if (localOrderInfo.OrderStatus == CCOrderStatus.SendSuccess)
            {
                statusText.GetComponent<Text>().color = new Color(0.1f, 0.78f, 0.74f, 1);
                moveButton.GetComponent<Button>().interactable = false;
                reNameButton.GetComponent<Button>().interactable = false;
                moveButton.GetComponentInChildren<Text>().color = Color.gray;
                reNameButton.GetComponentInChildren<Text>().color = Color.gray;
            }
            else
            {
                statusText.GetComponent<Text>().color = Color.red;
                moveButton.GetComponent<Button>().interactable = true;
                reNameButton.GetComponent<Button>().interactable = true;
                // The re-enabled buttons borrow the delete button's text color so all of the
                // operations look alike.
                moveButton.GetComponentInChildren<Text>().color = deleteButton.GetComponentInChildren<Text>().color;
                reNameButton.GetComponentInChildren<Text>().color = deleteButton.GetComponentInChildren<Text>().color;
            }
        }
        else
        {
            // Having no matching order is shown as not sent, in red, with every operation
            // available.
            statusText.GetComponent<Text>().color = Color.red;
            statusText.GetComponent<Text>().text = "未发送";
            moveButton.GetComponent<Button>().interactable = true;
            reNameButton.GetComponent<Button>().interactable = true;
            moveButton.GetComponentInChildren<Text>().color = deleteButton.GetComponentInChildren<Text>().color;
            reNameButton.GetComponentInChildren<Text>().color = deleteButton.GetComponentInChildren<Text>().color;
        }
        if (_mapInfo.dateTime != null)
        {
            if (_mapInfo.dateTime.Contains(" "))
            {
                // Spaces become no-break spaces so the date and time are not split across lines.
                createText.GetComponent<Text>().text = _mapInfo.dateTime.Replace(" ", "\xa0");
            }
            else
            {
                createText.GetComponent<Text>().text = _mapInfo.dateTime;
            }
        }
        initSelectedImage();
    }

    void initSelectedImage()
    {
        selectedImage.SetActive(_mapInfo.selected);
    }
    #region 操作按钮
    //删除
    public void onDeleteButton1Clicked()
    {
        // mainView is assigned in onMoreButtonClicked, which is what opens this panel.
        operationPanel.SetActive(false);
        mainView.deleteItem(_mapInfo);
    }

    //拷贝
    public void onCopyButton1Clicked()
    {
        operationPanel.SetActive(false);
        mainView.copyItem(_mapInfo);
    }

    //移动
    public void onMoveToButton1Clicked()
    {
        operationPanel.SetActive(false);
        mainView.moveToItem(_mapInfo);
    }

    //编辑
    public void onRenameButton1Clicked()
    {
        operationPanel.SetActive(false);
        mainView.reNameItem(_mapInfo);
    }

    #endregion
}
