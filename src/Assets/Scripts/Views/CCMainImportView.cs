/*
 * Dialog for picking maps to import: the left column lists product categories from
 * VirtualCCHelper, clicking one makes it current and fills the right column with its maps, and OK
 * hands the maps marked selected to onOkButton. Prefabs load and the left column is built in
 * Awake, and the right column is rebuilt each time the component is enabled and after each
 * category click. Selection state lives on the MCCMapInfo objects of the current category, which
 * onOkButtonClicked reads and resets.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    public class CCMainImportView : strange.extensions.mediation.impl.View
    {
        public GameObject dialogBgGameObject;
        public GameObject importDialogGameObject;

        public GameObject titleTextGameObject;

        public GameObject leftTargetGroup;
        Object _leftItemPrefab;
        /// <summary>
        /// Button of the highlighted category, kept so its colours can be reset when another one is
        /// chosen.
        /// </summary>
        GameObject preLeftGameObject;
        CCLeftMgrItemView preLeftMgrItemView;
        /// <summary>
        /// Category whose maps fill the right column; OK does nothing while it is null.
        /// </summary>
        MCCProductCategoryInfo currentProductCategory;


        public GameObject rightTargetGroup;
        Object _rightItemPrefab;

        //声明委托
        public delegate void okButtonEventHandler(List<MCCMapInfo> mapInfos);
        //声明事件
        public event okButtonEventHandler onOkButton;

        public delegate void cancelButtonEventHandler();
        public event cancelButtonEventHandler onCancelButton;

        internal void Init()
        {
        }


        /// <summary>
        /// Runs once before the first OnEnable, so the left column is built before
        /// RefreshRightPanel first runs.
        /// </summary>
        void Awake()
        {
            _leftItemPrefab = Resources.Load("Prefab/UI/ProductLeftMgrItem", typeof(GameObject));
            _rightItemPrefab = Resources.Load("Prefab/UI/MapItem", typeof(GameObject));
            InitLeftProduce();
        }
        
        void OnEnable()
        {
            RefreshRightPanel();
        }


        /// <summary>
        /// Drops every handler from both events, using a copy of each invocation list.
        /// </summary>
        public void removeAllDelegate()
        {
            if (onOkButton != null)
            {
                foreach (okButtonEventHandler temp in onOkButton.GetInvocationList())
                {
                    onOkButton -= temp;
                }
            }
            if (onCancelButton != null)
            {
                foreach (cancelButtonEventHandler temp in onCancelButton.GetInvocationList())
                {
                    onCancelButton -= temp;
                }
            }
        }

        public void showDialog(string title)
        {
            dialogBgGameObject.SetActive(true);
            importDialogGameObject.SetActive(true);

            titleTextGameObject.GetComponent<Text>().text = title;
        }

        public void onOkButtonClicked()
        {
            // With no category, nothing can be selected: the dialog stays open, as below.
            if (currentProductCategory == null)
            {
                return;
            }
            // These MCCMapInfo objects are the category's own, so clearing selected and assigning
            // a new Guid below also changes the entries in the category list.
            var mapInfos = new List<MCCMapInfo>();
            foreach(var mapInfo in currentProductCategory.productList)
            {
                if (mapInfo.selected)
                {
                    mapInfos.Add(mapInfo);
                    mapInfo.selected = false;
                }
            }

            mapInfos.ForEach(item =>
            {
                // Each confirmed import gets a fresh Guid, so importing the same map twice gives
                // two distinct identities.
                item.Guid = System.Guid.NewGuid();
            });

            // With nothing selected, the dialog stays open and no event fires.
            if (mapInfos.Count > 0)
            {
                // The right column's items are removed before the dialog closes.
                ComponentHelper.GetInstance().DestroyChild(rightTargetGroup);

                dialogBgGameObject.SetActive(false);
                importDialogGameObject.SetActive(false);
                if (onOkButton != null)
                {
                    onOkButton(mapInfos);
                }
            }
            else 
            {

            }
        }

        /// <summary>
        /// Cancel removes the right column's items and closes, leaving the maps' selected flags as
        /// they are.
        /// </summary>
        public void onCancelButtonClicked()
        {
            ComponentHelper.GetInstance().DestroyChild(rightTargetGroup);

            dialogBgGameObject.SetActive(false);
            importDialogGameObject.SetActive(false);

            if (onCancelButton != null)
            {
                onCancelButton();
            }
        }
        /// <summary>
        /// Rebuilds the left column with one item per category; skipped entirely while the category
        /// data is null.
        /// </summary>
        void InitLeftProduce()
        {
            if (VirtualCCHelper.ProductCategoryInfoData == null)
            {
                return;
            }

            Debug.Log("CCMainImportView InitLeftProduce");

            var childCount = leftTargetGroup.transform.childCount;

            // 销毁之前的（画布左侧）
            for (int i = childCount - 1; i >= 0; i--)
            {
                // Destroy takes effect at the end of the frame, so the loop walks the child count
                // read before it and removes each old child once.
                Destroy(leftTargetGroup.transform.GetChild(i).gameObject);
            }

            int index = 0;
            foreach (var item in VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList)
            {
                // Create an instance of it
                var ListItem = Instantiate(_leftItemPrefab) as GameObject;
                ListItem.name = "Item-" + item.Id;
                ListItem.transform.SetParent(leftTargetGroup.transform);
                ListItem.transform.localScale = Vector3.one;

                // Save script reference to it for easy access
                var leftMgrItem = ListItem.GetComponent<CCLeftMgrItemView>();
                leftMgrItem.initItem(item);
                // Clicking a category resets the previously highlighted button to white with black
                // text, highlights the new one with white text, makes it current and redraws the
                // maps.
                leftMgrItem.onItemButton += (MCCProductCategoryInfo productCategoryInfo) =>
                {
                    if (preLeftGameObject != null) {
                        preLeftGameObject.GetComponent<Image>().color = Color.white;
                        preLeftGameObject.GetComponentInChildren<Text>().color = Color.black;
                    }
                    preLeftMgrItemView = leftMgrItem;
                    preLeftGameObject = leftMgrItem.itemButtonGameObject;
                    preLeftGameObject.GetComponent<Image>().color = new Color(1.0f * 254 / 255.0f, 1.0f * 123 / 255.0f, 1.0f * 79 / 255.0f);
                    preLeftGameObject.GetComponentInChildren<Text>().color = Color.white;

                    currentProductCategory = item;

                    RefreshRightPanel();
                };
                // The item's operation button is hidden in this dialog.
                leftMgrItem.operationButtonGameObject.SetActive(false);
                // The factory category, matched by a case-insensitive "FactoryMaps" substring as
                // in CCLocalDataView, shows a fixed label instead of its stored name.
                ListItem.GetComponentInChildren<Text>().text = item.Name.ToLower().Contains("FactoryMaps".ToLower()) ? "厂家图库" : item.Name;

                // Only the first item is clicked automatically, and only when no category is
                // current yet, so an earlier choice survives a rebuild.
                if (currentProductCategory == null && index == 0)
                {
                    leftMgrItem.onItemButtonClicked();
                }
                index++;
            }
        }

        /// <summary>
        /// Redraws the right column with the current category's maps that pass
        /// VirtualCCHelper.filterStr; does nothing at all while JsonFolderPath is null.
        /// </summary>
        internal void RefreshRightPanel()
        {
            if (VirtualCCHelper.JsonFolderPath == null)
            {
                return;
            }

            var childCount = rightTargetGroup.transform.childCount;

            // 销毁之前的（画布右侧）
            for (int i = childCount - 1; i >= 0; i--)
            {
                Destroy(rightTargetGroup.transform.GetChild(i).gameObject);
            }

            var currentRootCategory = currentProductCategory;
            // With no current category, the column is left empty.
            if (currentRootCategory == null)
            {
                return;
            }

            int index = 0;
            foreach (var item in currentRootCategory.productList)
            {
                // An empty filter shows every map; otherwise the match is a case-sensitive
                // substring test, so the filter "Hall" shows "MainHall" but not "mainhall".
                if (VirtualCCHelper.filterStr.Length == 0 || item.MapName.Contains(VirtualCCHelper.filterStr))
                {
                    // Create an instance of it
                    var Item = Instantiate(_rightItemPrefab) as GameObject;
                    // Items are numbered by their position among the shown maps, not in the full
                    // list.
                    Item.name = "Item-" + index;
                    Item.transform.SetParent(rightTargetGroup.transform);
                    Item.transform.localScale = Vector3.one;

                    var mapItemView = Item.GetComponent<CCMapItemView>();
                    mapItemView.initItem(item);
                    // The more button is hidden on every map item in this dialog.
                    mapItemView.moreButton.SetActive(false);
                    index++;
                }
            }
        }
    }
}
