/*
 * One row of the factory map list. initItem binds it to a shared MCCMapInfo, loads its image,
 * writes the name and date, and shows the selection mark. Clicking the row flips the map's
 * selected flag, which DoDelete in the list view reads. The more button toggles the row's
 * operation panel and reports each opening through onMoreButton, so the list can close the panel
 * opened before.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using UniRx;
using Assets.Scripts.Comm;

public class CCFactoryMapItemView : MonoBehaviour , IPointerClickHandler
{
	private MCCMapInfo _mapInfo;
	public GameObject selectPanel;
	public GameObject selectedImage;
	public GameObject nameText;
	public GameObject createText;
	public GameObject moreButton;
	public GameObject operationPanel;
	public GameObject SpriteObject;

	private RawImage spriteImage;

	public delegate void moreButtonEventHandler (GameObject operationPanel);

	/// <summary>
	/// Raised only when the panel opens, not when it closes.
	/// </summary>
	public event moreButtonEventHandler onMoreButton;
	

	void OnEnable()
	{
		spriteImage = SpriteObject.GetComponent<RawImage> ();
	}
    
	public void OnPointerClick(PointerEventData eventData)
	{
        
            onSelectedPanelClicked();
      
    }

    void Update()
    {

    }

    public void onMoreButtonClicked()
	{
		if (operationPanel.activeInHierarchy) {
			operationPanel.SetActive (false);
		} else {
			operationPanel.SetActive (true);
			if (onMoreButton != null) {
				onMoreButton (operationPanel);
			}
		}
	}

	public void onSelectedPanelClicked()
	{
		_mapInfo.selected = !_mapInfo.selected;
		initSelectedImage ();
    }

	public void initItem(MCCMapInfo mapInfo) {
		_mapInfo = mapInfo;
		// OnEnable may not have run yet when initItem is called right after Instantiate, so the
		// RawImage is fetched here if missing.
		if (this.spriteImage == null) {
			this.spriteImage = SpriteObject.GetComponent<RawImage> ();
		}
		AsyncLoadImage.Instance.LoadRawImage (spriteImage, VirtualCCHelper.JsonFolderPath + _mapInfo.MapName + ".png");

		nameText.GetComponent<Text>().text = _mapInfo.MapName;
		if (_mapInfo.dateTime != null) 
		{ 
			if (_mapInfo.dateTime.Contains (" ")) {
				// Spaces become non-breaking spaces so the Text keeps date and time together on
				// one line.
				createText.GetComponent<Text> ().text = _mapInfo.dateTime.Replace (" ", "\u00A0");
			} else {
				createText.GetComponent<Text> ().text = _mapInfo.dateTime;
			}
		}
		initSelectedImage ();
	}

	void initSelectedImage()
	{
		selectedImage.SetActive (_mapInfo.selected);
	}

	public void onDeleteButton1Clicked()
	{
		operationPanel.SetActive (false);
        // Removes the first product with the same name from the shared list without redrawing, so
        // the row stays on screen until the next refresh.
        if (VirtualCCHelper.FactoryMaps.productList != null)
        {
            var mapIndex = VirtualCCHelper.FactoryMaps.productList.FindIndex(mapItem => mapItem.MapName == _mapInfo.MapName);
            if (mapIndex >= 0)
            {
                VirtualCCHelper.FactoryMaps.productList.RemoveAt(mapIndex);
            }
        }
	}

	public void onRenameButton1Clicked()
	{
		operationPanel.SetActive (false);
	}
}
