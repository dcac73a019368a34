/*
 * Defines the record for one catalog map row and the component that displays it. CCMapDBView
 * creates an MCCMapCCItemInfo for each design entry and passes it to CCMapCCItem.initItem.
 * initItem loads the thumbnail from JsonFolderPath + MapName + ".png" and shows the name,
 * timestamp and selection mark. Clicking the row toggles its selection only while the parent
 * CCMainView is in select mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts.Views;
using Assets.Scripts.Comm;
public class MCCMapCCItemInfo
{
    private System.Guid guid;

    public string MapName;
    public string Name;
    public int MapID;
    public string dateTime;
    public bool selected;

    /// <summary>
    /// Every instance gets a fresh Guid, including instances built by the copy constructor.
    /// </summary>
    public MCCMapCCItemInfo()
    {
        Guid = Guid.NewGuid();
    }

    /// <summary>
    /// Copies MapName, MapID and dateTime, but leaves Name unset and always starts unselected under
    /// a new Guid.
    /// </summary>
    public MCCMapCCItemInfo(MCCMapCCItemInfo mapInfo)
    {
        Guid = Guid.NewGuid();
        MapName = mapInfo.MapName;
        MapID = mapInfo.MapID;
        dateTime = mapInfo.dateTime;
        selected = false;
    }

    public Guid Guid
    {
        get { return guid; }
        set { guid = value; }
    }

    public string GuidString
    {
        get { return guid.ToString(); }
    }
}

public class CCMapCCItem : MonoBehaviour
{
    private MCCMapCCItemInfo _mapInfo;

    public GameObject selectedImage;
    public GameObject nameText;
    public GameObject createText;
    public GameObject SpriteObject;
    private RawImage spriteImage;

    private CCMainView mainView;

    public delegate void moreButtonEventHandler(GameObject operationPanel);
    public event moreButtonEventHandler onMoreButton;
    // Use this for initialization
    void OnEnable()
    {
        // Caches the RawImage; initItem looks it up itself if it runs before this.
        spriteImage = SpriteObject.GetComponent<RawImage>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void onSelectedPanelClicked()
    {
        if (mainView == null)
        {
            // CCMainView is looked up on the first click and cached; if no parent has one, the
            // next line throws.
            mainView = GetComponentInParent<CCMainView>();
        }

        if (mainView.isSelect)
        {
            _mapInfo.selected = !_mapInfo.selected;
            initSelectedImage();
        }
    }

    public void initItem(MCCMapCCItemInfo mapInfo)
    {
        _mapInfo = mapInfo;
        if (spriteImage == null)
        {
            spriteImage = SpriteObject.GetComponent<RawImage>();
        }
        // The path is built by plain concatenation, so JsonFolderPath must end with a separator.
        AsyncLoadImage.Instance.LoadRawImage(spriteImage, VirtualCCHelper.JsonFolderPath + _mapInfo.MapName + ".png");
        nameText.GetComponent<Text>().text = _mapInfo.Name;

        if (_mapInfo.dateTime != null)
        {
            if (_mapInfo.dateTime.Contains(" "))
            {
                // Non-breaking spaces stop the UI Text from wrapping the date and time onto
                // separate lines.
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
        // Here the caller's path must already include its extension, unlike the row view's
        // LoadSprite, which appends ".png" itself.
        path = "file://" + VirtualCCHelper.JsonFolderPath + path;
        WWW www = new WWW(path);
        yield return www;

        if (www != null && string.IsNullOrEmpty(www.error))
        {

            Texture2D tex = www.texture;

            // The sprite covers the whole texture and has a centered pivot.
            Sprite sp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            if (sp != null)
            {

                spriteImage.sprite = sp;
            }
        }
    }

    private void initSelectedImage()
    {
        selectedImage.SetActive(_mapInfo.selected);
    }
}
