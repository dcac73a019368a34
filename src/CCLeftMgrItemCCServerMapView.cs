/*
 * A left-menu row whose only working handler is onOperationButtonClicked. It makes the row 185.3
 * high with width delta 0 and sets the operation button's sprite from Textures/Main; the other
 * methods are empty.
 */
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;

public class CCLeftMgrItemCCServerMapView : MonoBehaviour {
	
	//下拉菜单item按钮
	public GameObject itemButtonGameObject;
	//下拉原件
	public GameObject operationButtonGameObject;

	private MCCProductCategoryInfo _productCategoryInfo;

	private int current = 0;

	public void onItemButtonClicked()
	{
		
	}

	public void initItem(MCCProductCategoryInfo productCategoryInfo) {
		
	}

	public void onOperationButtonClicked()
	{
		GetComponent<RectTransform>().sizeDelta = new Vector2(0, 185.3f);
		Sprite sprite = Resources.Load("Textures/Main/上拉@3x", typeof(Sprite)) as Sprite;
		operationButtonGameObject.GetComponent<Image>().sprite = sprite;
	}
}
