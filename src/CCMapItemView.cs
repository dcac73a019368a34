/*
 * Displays one map of a product category as a list row and sends its menu actions to the parent
 * CCMainView. initItem fills the thumbnail, label and timestamp from an MCCMapInfo. The more
 * button toggles an operation panel, limits it to move actions in "FactoryMaps" categories, and
 * raises onMoreButton so CCMapDBView can close the previously opened panel. Each operation button
 * hides the panel and passes the row's MCCMapInfo to the matching CCMainView method.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using System;

using Assets.Scripts.Views;
using Assets.Scripts.Comm;


public class CCMapItemView : MonoBehaviour
{
    private MCCMapInfo _mapInfo;

    //声明变量、控件
    public GameObject selectPanel;  //选中样式
    public GameObject selectedImage;
    public GameObject nameText;
    public GameObject createText;
    public GameObject moreButton;
    public GameObject operationPanel;   //操作菜单
    public GameObject SpriteObject;
    private RawImage spriteImage;

    //声明委托
    public delegate void moreButtonEventHandler(GameObject operationPanel);
    //声明事件
    public event moreButtonEventHandler onMoreButton;

    private CCMainView mainView;
    // Use this for initialization
    void OnEnable()
    {
        spriteImage = SpriteObject.GetComponent<RawImage>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void onMoreButtonClicked()
    {
        if (mainView == null)
        {

            // The operation handlers below use mainView without looking it up, so they depend on
            // this lookup or the one in onSelectedPanelClicked having run first.
            mainView = GetComponentInParent<CCMainView>();
        }

        // A second click on the more button closes the panel without raising onMoreButton.
        if (operationPanel.activeInHierarchy)
        {
            operationPanel.SetActive(false);
        }
        else
        {
            operationPanel.SetActive(true);
            // In "FactoryMaps" categories, only children whose object name contains "move" in any
            // case stay interactable; for example, "MoveToBtn" stays on and "DeleteBtn" turns off.
            // Children without a Button are skipped.
            if (VirtualCCHelper.currentProductCategory.Name.Contains("FactoryMaps"))
            {
                for (int i = 0; i < operationPanel.transform.childCount; i++)
                {
                    string name = operationPanel.transform.GetChild(i).name;
                    Button _button = operationPanel.transform.GetChild(i).GetComponent<Button>();
                    if (_button != null)
                    {
                        _button.interactable = (name.ToLower().Contains("move")) ? true : false;
                    }
                }
            }

            // Raised only when the panel opens, after it has been made active.
            if (onMoreButton != null)
            {
                onMoreButton(operationPanel);
            }
        }
    }

    public void onSelectedPanelClicked()
    {
        if (mainView == null)
        {
            mainView = GetComponentInParent<CCMainView>();
        }

        // Selection toggles only while CCMainView is in select mode; otherwise the click is
        // ignored.
        if (mainView.isSelect)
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
        AsyncLoadImage.Instance.LoadRawImage(spriteImage, VirtualCCHelper.JsonFolderPath + _mapInfo.MapName + ".png");
        // The label shows location when it is set, and MapName otherwise.
        nameText.GetComponent<Text>().text = string.IsNullOrEmpty(_mapInfo.location) ? _mapInfo.MapName : _mapInfo.location;

        if (_mapInfo.dateTime != null)
        {
            if (_mapInfo.dateTime.Contains(" "))
            {
                createText.GetComponent<Text>().text = _mapInfo.dateTime.Replace(" ", "\u00A0"); //空格转 &nbsp;
            }
            else
            {
                createText.GetComponent<Text>().text = _mapInfo.dateTime;
            }
        }

        initSelectedImage();
    }

    System.Collections.IEnumerator LoadSprite(Image spriteImage, string path)
    {
        // This variant appends ".png" to the name it is given.
        path = "file://" + VirtualCCHelper.JsonFolderPath + path + ".png";
        WWW www = new WWW(path);
        yield return www;

        if (www != null && string.IsNullOrEmpty(www.error))
        {

            Texture2D tex = www.texture;


            Sprite sp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            if (sp != null)
            {

                spriteImage.sprite = sp;
            }
        }
    }

    /// <summary>
    /// Shows the selected mark exactly when _mapInfo.selected is true; it runs after init and after
    /// each toggle.
    /// </summary>
    private void initSelectedImage()
    {
        selectedImage.SetActive(_mapInfo.selected);
    }

    /// <summary>
    /// Each operation first hides the menu, then hands the row's MCCMapInfo object to CCMainView.
    /// </summary>
    public void onDeleteButton1Clicked()
    {
        operationPanel.SetActive(false);
        mainView.deleteItem(_mapInfo);
    }

    public void onCopyButton1Clicked()
    {
        operationPanel.SetActive(false);
        mainView.copyItem(_mapInfo);
    }

    public void onMoveToButton1Clicked()
    {
        operationPanel.SetActive(false);
        mainView.moveToItem(_mapInfo);
    }

    public void onRenameButton1Clicked()
    {
        operationPanel.SetActive(false);
        mainView.reNameItem(_mapInfo);
    }

}
