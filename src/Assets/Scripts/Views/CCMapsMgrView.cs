/*
 * Builds and manages the left-hand list of map categories held in
 * VirtualCCHelper.ProductCategoryInfoData. InitProduce clears TargetGroup and creates one row per
 * category: a tree prefab for names containing the CC library marker, and an editable row
 * otherwise. Row clicks, the text filter, show-all and tree-item selections write filter state
 * into VirtualCCHelper (currentProductCategory, CurrentLoadMapMode, filterIds, filterStr) and then
 * dispatch DataFilterSignal. Create, rename and delete go through the shared name and confirm
 * dialogs, call SyncProductCategory and rebuild the list. Awake must load the prefabs before
 * InitProduce can draw anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Assets.Scripts.Models;
using UnityEngine;
using Aliyun.OSS;
using Assets.Scripts.Comm;
using Helpers;
using SpringGUI;
using System.Linq;
namespace Assets.Scripts.Views
{
    public class CCMapsMgrView : strange.extensions.mediation.impl.View
    {

        /// <summary>
        /// Holds the CCMainGetnameView that both the create and the rename prompts reuse.
        /// </summary>
        public UnityEngine.GameObject getnameViewGameObject;

        /// <summary>
        /// Holds the CCMainConfirmView used to confirm a category delete.
        /// </summary>
        public UnityEngine.GameObject confirmViewGameObject;

        /// <summary>
        /// Parent of the generated category rows; InitProduce destroys all its children and refills
        /// it.
        /// </summary>
        public UnityEngine.GameObject TargetGroup;
        public UnityEngine.GameObject scrollViewGameobject;
        private ScrollRect scrollRect;
        
        /// <summary>
        /// Row prefab for ordinary categories, followed by the tree prefab for CC library
        /// categories; both are loaded from Resources in Awake, and if the item prefab is null
        /// InitProduce draws nothing.
        /// </summary>
        private UnityEngine.Object _itemPrefab;

        private UnityEngine.Object _itemCCServerMapPrefab;

        public UnityEngine.GameObject filterStrGameObject;

        /// <summary>
        /// Dispatched after the category selection or the VirtualCCHelper filter fields change, so
        /// that listeners can act on the new filter state.
        /// </summary>
        public strange.extensions.signal.impl.Signal DataFilterSignal = new strange.extensions.signal.impl.Signal();


        /// <summary>
        /// Forgets the highlighted object so a later selection does not recolour a row from an
        /// earlier list.
        /// </summary>
        internal void Init()
        {
            preGameObject = null;
        }

        /// <summary>
        /// Last highlighted object: either a category row's button, set by the row click handler,
        /// or a tree item, set by CallBack. Each selector resets its colour before highlighting the
        /// new one.
        /// </summary>
        GameObject preGameObject;
        CCLeftMgrItemView preLeftMgrItemView;

        void Awake()
        {
            this._itemPrefab = Resources.Load("Prefab/UI/ProductLeftMgrItem", typeof(GameObject));
            this._itemCCServerMapPrefab = Resources.Load("Prefab/UI/ProductLeftMgrItemCCServerMap", typeof(GameObject));
            this.scrollRect = scrollViewGameobject.GetComponent<ScrollRect>();
        }

        /// <summary>
        /// Rebuilds the rows whatever CurrentLoadMapMode is.
        /// </summary>
        internal void RemoteUpdateLeftMenu()
        {
            this.InitProduce();
        }

        /// <summary>
        /// In load mode 1 the rows are kept as they are and only the filter is dispatched; any
        /// other mode rebuilds them.
        /// </summary>
        internal void UpdateLeftMenu()
        {
            if (VirtualCCHelper.CurrentLoadMapMode == 1)
            {
                this.DataFilterSignal.Dispatch();
                return;
            }

            this.InitProduce();

        }

        /// <summary>
        /// Starts a text search: the typed text becomes filterStr and filterIds is emptied, so a
        /// tree-node selection no longer narrows the result.
        /// </summary>
        public void onFilterByStrButtonClicked()
        {
            InputField value = this.filterStrGameObject.GetComponent<InputField>();
            VirtualCCHelper.filterStr = value.text;
            // Resets the tree item highlight; a category row (no TreeViewButton child) keeps its
            // highlight, as the text filter applies within its category.
            if (preGameObject != null && preGameObject.transform.Find("TreeViewButton") != null)
            {
                preGameObject.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1, 1, 1);
            }
            VirtualCCHelper.filterIds = new List<int>();
            this.DataFilterSignal.Dispatch();
        }

        /// <summary>
        /// Clears both filters and the input box, then dispatches; the current category and load
        /// mode stay as they are.
        /// </summary>
        public void onShowAllButtonClicked()
        {
            if (preGameObject != null && preGameObject.transform.Find("TreeViewButton") != null)
            {
                preGameObject.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1, 1, 1);
            }
            VirtualCCHelper.filterIds = new List<int>();
            VirtualCCHelper.filterStr = string.Empty;
            InputField input = this.filterStrGameObject.GetComponent<InputField>();
            input.text = string.Empty;
            this.DataFilterSignal.Dispatch();
        }

        public void onCreateButtonClicked()
        {
            CCMainGetnameView ccMainGetnameView = getnameViewGameObject.GetComponent<CCMainGetnameView>();
            ccMainGetnameView.showDialog("输入图库名称",string.Empty);

            // Clearing the shared dialog's delegates first means OK runs only this create handler,
            // not one left behind by a rename.
            ccMainGetnameView.removeAllDelegate();
            ccMainGetnameView.onOkButton += ((value) => { 
                // The new Id is the largest existing Id plus one: with Ids 3 and 7 the new
                // category gets 8, and an empty list gives 1.
                int newId = 0;
                foreach (MCCProductCategoryInfo info in VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList)
	            {

                    if (info.Id > newId)
                    { 
                        newId = info.Id;
                    }
	            }

                MCCProductCategoryInfo productCategoryInfo = new MCCProductCategoryInfo();
                productCategoryInfo.Id = newId + 1;
                productCategoryInfo.ParentId = 0;
                productCategoryInfo.Name = value;
                VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Add(productCategoryInfo);
                // Persists the updated list, then rebuilds so the new row appears.
                VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
                this.InitProduce();

            });

            
            
        }

        /// <summary>
        /// Returns before touching the existing rows when the item prefab or the category data is
        /// missing.
        /// </summary>
        private void InitProduce()
        {

            if (_itemPrefab == null)
            {

                return;
            }

            if (VirtualCCHelper.ProductCategoryInfoData == null)
            {
                return;
            }

            //1 清空之前加载过来的
            for (int i = this.TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(this.TargetGroup.transform.GetChild(i).gameObject);
            }

            //2回收不必要的内存
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            int rowCount = 0;
            foreach (MCCProductCategoryInfo item in VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList)
            {
                // Case-insensitive match on the CC library marker in the name. Such rows get the
                // tree prefab, fed from the TreeViewModel singleton's root. They count toward
                // rowCount but get no edit handlers and are never auto-selected.
                if (item.Name.ToLower().Contains("CC图库".ToLower()))
                {
                    GameObject ccserver = Instantiate(_itemCCServerMapPrefab) as GameObject;
                    ccserver.name = "Item-" + item.Id;
                    ccserver.transform.SetParent(TargetGroup.transform);
                    ccserver.transform.localScale = Vector3.one;

                    UITree tree = ccserver.GetComponent<UITree>();
                    
                    TreeViewModel treeViewModel = TreeViewModel.GetInstance();
                    tree.Inject(treeViewModel.RootNode);
                    ccserver.GetComponentInChildren<Text>().text = item.Name;
                    rowCount++;
                    continue;
                }
                // Captured by the click handler, which records it as the current category.
                var tempItem = item;
                GameObject itemObject = Instantiate(_itemPrefab) as GameObject;
                itemObject.name = "Item-" + item.Id;
                itemObject.transform.SetParent(TargetGroup.transform);
                itemObject.transform.localScale = Vector3.one;

                CCLeftMgrItemView leftMgrItem = itemObject.GetComponent<CCLeftMgrItemView>();
                leftMgrItem.initItem(tempItem);
                leftMgrItem.onItemButton += ((productCategoryInfo) =>
                {
                    // Restores the previously selected row to a white background with black text
                    // before this row is highlighted.
                    if (preGameObject != null)
                    {
                        preGameObject.GetComponent<Image>().color = Color.white;
                        preGameObject.GetComponentInChildren<Text>().color = Color.black;
                    }
                    preLeftMgrItemView = leftMgrItem;
                    preGameObject = leftMgrItem.itemButtonGameObject;


                    preGameObject.GetComponent<Image>().color = new Color(254 / 255.0f, 123 / 255.0f, 079 / 255.0f);
                    preGameObject.GetComponentInChildren<Text>().color = Color.white;
                    VirtualCCHelper.currentProductCategory = tempItem;
                    // Selecting a row switches back to load mode 0, so a later UpdateLeftMenu
                    // rebuilds the list instead of only filtering.
                    VirtualCCHelper.CurrentLoadMapMode = 0;
                    this.DataFilterSignal.Dispatch();

                });


                leftMgrItem.onDeleteButton += ((productCategoryInfo) =>
                {

                    CCMainConfirmView ccMainConfirmView = this.confirmViewGameObject.GetComponent<CCMainConfirmView>();
                    ccMainConfirmView.showDialog("提示", string.Format("确定删除{0}吗?", productCategoryInfo.Name));

                    // Clears the shared dialog's delegates so OK runs only this delete.
                    ccMainConfirmView.removeAllDelegate();
                    ccMainConfirmView.onOkButton += (() =>
                    {
                        // Deletes the files of each map in the category before removing the
                        // category, then syncs and rebuilds.
                        foreach (MCCMapInfo info in productCategoryInfo.productList)
                        {
                            info.DeleteFiles();
                        }
                        VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Remove(productCategoryInfo);
                        VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
                        // If the deleted category was selected, the selection is cleared so the
                        // rebuild falls back to the first row.
                        if (VirtualCCHelper.currentProductCategory == productCategoryInfo)
                        { 
                            VirtualCCHelper.currentProductCategory =null;
                        }
                        this.InitProduce();
                    });

                    
                              
                });


                leftMgrItem.onRenameButton += ((productCategoryInfo) =>
                {
                    CCMainGetnameView ccMainGetnameView = this.getnameViewGameObject.GetComponent<CCMainGetnameView>();
                    ccMainGetnameView.showDialog("输入图库名称", productCategoryInfo.Name);

                    ccMainGetnameView.removeAllDelegate();
                    ccMainGetnameView.onOkButton += ((value) =>
                    {
                        // Renames the object in place; it stays in the list, so
                        // currentProductCategory still matches it after the rebuild.
                        productCategoryInfo.Name = value;
                        VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
                        this.InitProduce();

                    });

                });
                // Names containing FactoryMaps, in any case, are shown under a fixed label instead
                // of their stored name.
                itemObject.GetComponentInChildren<Text>().text = item.Name.ToLower().Contains("FactoryMaps".ToLower())
               ? "厂家图库" : item.Name;
                // In mode 0 with nothing selected, onItemButtonClicked is called only when
                // rowCount is 0, which means the first row overall. So [CC row, A, B] selects
                // nothing, while [A, B] selects A. With a selection, the row equal to
                // currentProductCategory is clicked again. In other modes the filter is dispatched
                // once per ordinary row.
                if (VirtualCCHelper.CurrentLoadMapMode == 0)
                {
                    if (VirtualCCHelper.currentProductCategory == null)
                    {
                        if (rowCount == 0)
                        {
                            leftMgrItem.onItemButtonClicked();
                        }
                    }
                    else
                    {

                        if (item == VirtualCCHelper.currentProductCategory)
                        {
                            leftMgrItem.onItemButtonClicked();
                        }

                    }
                }
                else
                {
                    this.DataFilterSignal.Dispatch();
                }
                rowCount++;
            }

            // An empty category list triggers no clicks or dispatches in the loop, so the filter
            // is dispatched here once.
            if (rowCount == 0)
            {
                this.DataFilterSignal.Dispatch();
            }

        }

        

        
        /// <summary>
        /// Handles a tree item selection. It resets the previous item's button to white and
        /// highlights this one. It then replaces filterIds with the item's GetCurrentIds and clears
        /// the text filter and input box before dispatching.
        /// </summary>
        private void CallBack(GameObject item)
        {
            if (preGameObject != null)
            {
                preGameObject.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1, 1, 1);
            }
            
            item.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(255 / 255.0f, 0.4336f, 0);
            int ccID = item.transform.GetComponent<TreeViewItem>().CcID;

            Debug.Log("点击了 " + item.transform.Find("TreeViewText").GetComponent<Text>().text +"    ccid:"+ccID);

            preGameObject = item;
            VirtualCCHelper.filterIds = item.transform.GetComponent<TreeViewItem>().GetCurrentIds();
            VirtualCCHelper.filterStr = string.Empty;
            InputField input = this.filterStrGameObject.GetComponent<InputField>();
            input.text = string.Empty;
            this.DataFilterSignal.Dispatch();
        }
    }
}
