/*
 * A left-menu row for one product category. Its item, rename and delete buttons raise events that
 * carry that category, and the operation button expands the row to reveal rename and delete, or
 * collapses it again. Categories whose name contains "FactoryMaps" have the operation button
 * hidden and never expand.
 */
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;

public class CCLeftMgrItemView : MonoBehaviour {
	
	public delegate void ItemButtonEventHandler (MCCProductCategoryInfo productCategoryInfo);
	public delegate void DeleteButtonEventHandler (MCCProductCategoryInfo productCategoryInfo);
	public delegate void RenameButtonEventHandler (MCCProductCategoryInfo productCategoryInfo);

	public event ItemButtonEventHandler onItemButton;
	public event DeleteButtonEventHandler onDeleteButton;
	public event RenameButtonEventHandler onRenameButton;
	//下拉菜单item按钮
	public GameObject itemButtonGameObject;
	//下拉原件
	public GameObject operationButtonGameObject;
	public GameObject renameButtonGameObject;
	public GameObject deleteButtonGameObject;

	private MCCProductCategoryInfo _productCategoryInfo;
   
	void OnEnable()
	{

	}
	void UpdateOperation()
	{
		//如果是原图， 隐藏操作按钮
		if (operationButtonGameObject != null && _productCategoryInfo.Name.Contains ("FactoryMaps")) {
			operationButtonGameObject.SetActive (false);
		}
	}

	void Update()
	{
       
    }

    public void onItemButtonClicked()
    {
		if (onItemButton != null) {
			onItemButton (_productCategoryInfo);
		}
    }

	public void initItem(MCCProductCategoryInfo productCategoryInfo) {
		_productCategoryInfo = productCategoryInfo;
		UpdateOperation ();
     
    }

	public void onOperationButtonClicked()
	{
		UpdateOperation ();
		// Returns before toggling for those categories, so the rename and delete buttons stay as
		// they were.
		if (_productCategoryInfo.Name.Contains ("FactoryMaps"))
			return;
		//switch showRenameAndDeleteButton button.
		renameButtonGameObject.SetActive(!renameButtonGameObject.activeInHierarchy);
		// Delete follows rename's new state. activeInHierarchy is false while a parent is
		// inactive, and in that case both end up hidden.
		deleteButtonGameObject.SetActive(renameButtonGameObject.activeInHierarchy);

		// Expanded rows are 185.3 high and collapsed rows are 100 high, each with its own sprite
		// from Textures/Main.
		if (renameButtonGameObject.activeInHierarchy) {
			GetComponent<RectTransform>().sizeDelta = new Vector2(0, 185.3f);
			Sprite sprite = Resources.Load("Textures/Main/上拉@3x", typeof(Sprite)) as Sprite;
			operationButtonGameObject.GetComponent<Image>().sprite = sprite;
		} else {
			GetComponent<RectTransform>().sizeDelta = new Vector2(0, 100);
			Sprite sprite = Resources.Load("Textures/Main/下拉@3x", typeof(Sprite)) as Sprite;
			operationButtonGameObject.GetComponent<Image>().sprite = sprite;
		}
	}

	public void onRenameButtonClicked()
	{
		if (onRenameButton != null) {
			onRenameButton (_productCategoryInfo);
		}
	}

	public void onDeleteButtonClicked()
	{
		if (onDeleteButton != null) {
			onDeleteButton (_productCategoryInfo);
		}
	}
}
