/*
 * A StrangeIoC mediator connects the left-hand project list view to application signals. On
 * registration it resets the view and relays the view's DataFilterSignal to the global
 * project-filter signal. It also rebuilds the list whenever a project-data or remote-data load
 * signal fires. The view rebuilds by destroying every row under TargetGroup and creating one
 * prefab row per project category, wiring each row's select and delete callbacks. Selection lives
 * in preGameObject and preProjectCategoryInfo and is mirrored into
 * VirtualCCHelper.currentProjectCategory, which each rebuild uses to select a row again. Create,
 * edit and delete dialogs change VirtualCCHelper.ProjectCategoryInfoData, call SyncProjectCategory
 * and then rebuild.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Signals;
using Assets.Scripts.Views;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCProjectsMgrMediator : Mediator
    {
        [Inject]
        public CCProjectsMgrView ccProjectsMgrView { get; set; }
        [Inject]
        public MS_Main_ProjectDataLoad ms_Main_ProjectDataLoad { get; set; }

        [Inject]
        public MS_Main_RemotoDataLoad ms_Main_RemotoDataLoad { get; set; }

        [Inject]
        public MS_Main_ProjectDataFilter ms_Main_ProjectDataFilter { get; set; }
        /// <summary>
        /// Subscribes the handlers only after Init has cleared the previously highlighted row, so a
        /// new registration starts with no stale selection object.
        /// </summary>
        public override void OnRegister()
        {
            //每次初始化后必须调用Init
            ccProjectsMgrView.Init();
            // The view raises DataFilterSignal from the filter buttons, from row selection and
            // when the list is empty; each raise becomes one global filter dispatch.
            ccProjectsMgrView.DataFilterSignal.AddListener(DoDataFilter);
            ms_Main_ProjectDataLoad.AddListener(DoDataLoad);
            ms_Main_RemotoDataLoad.AddListener(DoRemoteDataLoad);
        }

        /// <summary>
        /// Remote and local loads end in the same full rebuild of the left list.
        /// </summary>
        private void DoRemoteDataLoad()
        {
            ccProjectsMgrView.RemoteUpdateLeftMenu();//左侧菜单
        }

        private void DoDataLoad()
        {
            ccProjectsMgrView.UpdateLeftMenu();//左侧菜单
        }

        private void DoDataFilter()
        {
            ms_Main_ProjectDataFilter.Dispatch();
        }
    }

    public class CCProjectsMgrView : View
    {
        public GameObject projectInfoViewGameObject;
        public GameObject confirmViewGameObject;
        public GameObject TargetGroup;//treeview
        public GameObject scrollViewGameobject;
        private ScrollRect scrollRect;
        private Object _itemPrefab;
        public strange.extensions.signal.impl.Signal DataFilterSignal = new strange.extensions.signal.impl.Signal();
        public GameObject filterStrGameObject;
        /// <summary>
        /// Holds either a highlighted project-row button (set in the row select handler) or a tree
        /// item (set in CallBack); code checks for a TreeViewButton child to tell them apart.
        /// </summary>
        private GameObject preGameObject;
        /// <summary>
        /// The currently selected project, or null once a rebuild finds no projects; edit and
        /// delete refuse to run while it is null.
        /// </summary>
        private MCCProjectCategoryInfo preProjectCategoryInfo;
        public GameObject customInfoGameObject;
        public GameObject noticeViewGameObject;
        /// <summary>
        /// Only preGameObject is reset here; preProjectCategoryInfo keeps its value until the next
        /// selection or an empty rebuild.
        /// </summary>
        internal void Init()
        {
            preGameObject = null;
        }

        void Awake()
        {
            _itemPrefab = Resources.Load("Prefab/UI/ProjectLeftMgrItem", typeof(GameObject));
            scrollRect = scrollViewGameobject.GetComponent<ScrollRect>();
        }

        /// <summary>
        /// CleanProduce has no body, so all of the work happens in InitProduce.
        /// </summary>
        internal void RemoteUpdateLeftMenu()
        {
            CleanProduce();
            InitProduce();
        }

        internal void UpdateLeftMenu()
        {
            CleanProduce();
            InitProduce();
        }

        private void CleanProduce()
        {
        }


        /// <summary>
        /// Copies the input text into the string filter and replaces filterIds with an empty list,
        /// dropping any id set from a tree item in CallBack, then dispatches the filter.
        /// </summary>
        public void onFilterByStrButtonClicked()
        {
            //按字符过滤
            var inputObj = filterStrGameObject.GetComponent<InputField>();
            VirtualCCHelper.filterStr = inputObj.text;
            //重置左侧选中状态
            // Only a tree item has a TreeViewButton; a project row keeps its highlight, as the filter
            // applies within its project.
            if (preGameObject != null && preGameObject.transform.Find("TreeViewButton") != null)
            {
                preGameObject.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
            VirtualCCHelper.filterIds = new System.Collections.Generic.List<int>();
            DataFilterSignal.Dispatch();
        }

        /// <summary>
        /// Clears both the id filter and the string filter, empties the input field, and dispatches
        /// so that all data is shown again.
        /// </summary>
        public void onShowAllButtonClicked()
        {
            if (preGameObject != null && preGameObject.transform.Find("TreeViewButton") != null)
            {
                preGameObject.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
            VirtualCCHelper.filterIds = new System.Collections.Generic.List<int>();
            VirtualCCHelper.filterStr = string.Empty;
            var inputObj = filterStrGameObject.GetComponent<InputField>();
            inputObj.text = string.Empty;
            DataFilterSignal.Dispatch();
        }
        /// <summary>
        /// Opens the dialog with isEdit true on the selected project; removeAllDelegate runs before
        /// subscribing so each opening leaves a single OK handler.
        /// </summary>
        public void onEditButtonClicked()
        {
            if(preProjectCategoryInfo != null)
            {
                var mianProjectInfoView = projectInfoViewGameObject.GetComponent<CCMainProjectInfoView>();
                mianProjectInfoView.showDialog("客户信息", preProjectCategoryInfo, true);
                mianProjectInfoView.removeAllDelegate();
                mianProjectInfoView.onOkButton += (projectCategoryInfo, isEdit) =>
                {
                    //确定
                    if (!isEdit)
                    {
                        // With isEdit true the object already sits in the list, so this path only
                        // syncs and rebuilds.
                        VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Add(projectCategoryInfo);
                    }
                    VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
                    InitProduce();
                };
            }
            else
            {
                var mianNoticeView = noticeViewGameObject.GetComponent<CCMainNoticeView>();
                mianNoticeView.showDialog("提示", "没有选中项目", 1f);
            }
        }

        /// <summary>
        /// The guard checks preProjectCategoryInfo while the body acts on currentProjectCategory;
        /// the row select handler sets both to the same object.
        /// </summary>
        public void onDeleteButtonClicked()
        {
            if(preProjectCategoryInfo != null)
            {
                var confirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                confirmView.showDialog("提示", string.Format("确定删除项目“{0}”吗?",VirtualCCHelper.currentProjectCategory.Name));
                confirmView.removeAllDelegate();
                confirmView.onOkButton += () =>
                {
                    //删除画面
                    foreach (var itemInfo in VirtualCCHelper.currentProjectCategory.productList)
                    {
                        itemInfo.DeleteFiles();
                    }
                    //删除文件夹
                    string directoryPath = VirtualCCHelper.JsonFolderPath + "/" + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/";
                    if (System.IO.Directory.Exists(directoryPath))
                    {
                        System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(directoryPath);
                        di.Delete(true);
                    }
                    VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Remove(VirtualCCHelper.currentProjectCategory);
                    VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
                    // Clearing the current project makes the following InitProduce auto-select the
                    // first row it builds.
                    VirtualCCHelper.currentProjectCategory = null;
                    InitProduce();
                };
            }
            else
            {
                var mianNoticeView = noticeViewGameObject.GetComponent<CCMainNoticeView>();
                mianNoticeView.showDialog("提示", "没有选中项目", 1f);
            }
        }

        /// <summary>
        /// Starts from a new category stamped with the current time; that string is later parsed by
        /// Convert.ToDateTime in InitProduce.
        /// </summary>
        public void onCreateButtonClicked()
        {
            MCCProjectCategoryInfo tempProjectCategoryInfo = new MCCProjectCategoryInfo();
            tempProjectCategoryInfo.dateTime = System.DateTime.Now.ToString();
            var mianProjectInfoView = projectInfoViewGameObject.GetComponent<CCMainProjectInfoView>();

            mianProjectInfoView.showDialog("客户信息", tempProjectCategoryInfo, false);
            mianProjectInfoView.removeAllDelegate();
            mianProjectInfoView.onOkButton += (projectCategoryInfo, isEdit) =>
            {
                // The new Id is the largest existing Id plus one, e.g. existing Ids 3 and 7 give
                // 8, and an empty list gives 1.
                int idMax = 0;
                foreach (var tempInfo in VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList)
                {
                    if (tempInfo.Id > idMax)
                    {
                        idMax = tempInfo.Id;
                    }
                }
                tempProjectCategoryInfo.Id = idMax + 1;

                //确定
                if (!isEdit)
                {
                    VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Add(projectCategoryInfo);
                    // Creates the new project's folder if it is missing, so later product files
                    // have a directory to go into.
                    string directoryPath = VirtualCCHelper.JsonFolderPath + projectCategoryInfo.getSubDirName() + "/";
                    if (!System.IO.Directory.Exists(directoryPath))
                    {
                        System.IO.Directory.CreateDirectory(directoryPath);
                    }
                }
                VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
                InitProduce();
            };
        }

        /// <summary>
        /// Returns early when ProductCategoryInfoData is null; otherwise it rebuilds every row and
        /// restores the selection.
        /// </summary>
        private void InitProduce()
        {
            if (VirtualCCHelper.ProductCategoryInfoData == null)
            {
                return;
            }

            // Stops coroutines started by this view before the rows they might touch are
            // destroyed.
            StopAllCoroutines();
            //删除
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            //制作新的
            int index = 0;
            // Walks the list backwards and appends each row, so the newest project is shown first;
            // for a list [A, B, C] the rows read C, B, A.
            for (int i = VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Count - 1; i >= 0; i--)
            {
                MCCProjectCategoryInfo info = VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList[i];
                GameObject item = Instantiate(_itemPrefab) as GameObject;
                //名称替换
                item.name = "Item-" + info.Id;
                item.transform.SetParent(TargetGroup.transform);
                // Resets the scale after SetParent so the row is not left at a size taken from the
                // prefab or parent transform.
                item.transform.localScale = Vector3.one;//resolve some item ui abnormal
                CCProjectLeftMgrItemView leftMgrItem = item.GetComponent<CCProjectLeftMgrItemView>();
                leftMgrItem.initItem(info);
                //绑定处理回调方法
                leftMgrItem.onItemButton += (projectCategoryInfo) =>
                {
                    if (preGameObject != null)
                    {
                        preGameObject.GetComponent<Image>().color = Color.white;
                        preGameObject.transform.Find("Text").GetComponent<Text>().color = Color.black;
                        preGameObject.transform.Find("InfoText").GetComponent<Text>().color = Color.gray;
                    }
                    preProjectCategoryInfo = projectCategoryInfo;
                    customInfoGameObject.GetComponent<Text>().text = string.Format("客户信息:{0} {1}", preProjectCategoryInfo.Name, preProjectCategoryInfo.Telephone);
                    preGameObject = leftMgrItem.itemButtonGameObject;
                    preGameObject.GetComponent<Image>().color = new Color(0.99607843f, 0.48235294f, 0.30980393f, 1f);
                    var tempText = preGameObject.GetComponentsInChildren<Text>();
                    foreach (Text text in tempText)
                    {
                        text.color = Color.white;
                    }


                    VirtualCCHelper.currentProjectCategory = projectCategoryInfo;
                    DataFilterSignal.Dispatch();
                };
                // The per-row delete removes each product's files and the project entry, syncs,
                // and clears currentProjectCategory only when that project is the one being
                // deleted.
                leftMgrItem.onDeleteButton += (projectCategoryInfo) =>
                {
                    var confirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                    confirmView.showDialog("提示", string.Format("确定删除{0}吗?", projectCategoryInfo.Name));
                    confirmView.removeAllDelegate();
                    confirmView.onOkButton += () =>
                    {
                        foreach (var itemInfo in projectCategoryInfo.productList)
                        {
                            itemInfo.DeleteFiles();
                        }
                        VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Remove(projectCategoryInfo);
                        VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
                        if (VirtualCCHelper.currentProjectCategory == projectCategoryInfo)
                        {
                            VirtualCCHelper.currentProjectCategory = null;
                        }
                        InitProduce();
                    };
                };

                // Parses the stored date string and labels the row as month.day followed by the
                // name; a string that cannot be parsed throws here.
                System.DateTime helpTime = System.Convert.ToDateTime(info.dateTime);
                item.GetComponentInChildren<Text>().text = string.Format("{0} {1}", helpTime.ToString("MM.dd"), info.Name);

                // A product counts as sent when the first local order whose OrderName equals its
                // MapName has status SendSuccess, e.g. 3 products with 2 such orders show
                // "已发送2/3".
                int productCount = info.productList.Count;
                int productSuccessCount = 0;
                foreach (var itemInfo in info.productList)
                {
                    MCCOrderInfo localOrderInfo = null;
                    foreach (var orderInfo in VirtualCCHelper.OrderDB.LocalOrderList)
                    {
                        if (orderInfo.OrderName == itemInfo.MapName)
                        {
                            localOrderInfo = orderInfo;
                            if (localOrderInfo.OrderStatus == CCOrderStatus.SendSuccess)
                            {
                                productSuccessCount++;
                            }
                            break;
                        }
                    }
                }

                leftMgrItem.orderInfoGameObject.GetComponentInChildren<Text>().text = string.Format("已发送{0}/{1}", productSuccessCount, productCount);
                // With no current project the first built row (the last list entry) is clicked;
                // otherwise only the row whose info equals the current one is clicked, and none is
                // clicked if it is absent.
                if (VirtualCCHelper.currentProjectCategory == null)
                {
                    if (index == 0)
                    {
                        leftMgrItem.onItemButtonClicked();
                    }
                }
                else
                {
                    if (info == VirtualCCHelper.currentProjectCategory)
                    {
                        leftMgrItem.onItemButtonClicked();
                    }
                }
                index++;
            }
            // When no rows were built, the selection and the customer text are cleared and the
            // filter is dispatched so that dependent views also empty.
            if (index == 0)
            {
                preProjectCategoryInfo = null;
                customInfoGameObject.GetComponent<Text>().text = string.Format("客户信息:{0} {1}", string.Empty, string.Empty);
                DataFilterSignal.Dispatch();
            }
        }
        /// <summary>
        /// Tree-item selection highlights the clicked item, takes its ids as the id filter, clears
        /// the string filter and input, then dispatches.
        /// </summary>
        private void CallBack(GameObject item)
        {
            if (preGameObject != null)
            {
                preGameObject.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
            item.transform.Find("TreeViewButton").GetComponent<Image>().color = new Color(1f, 0.4336f, 0f, 1f);
            // ccid is used only in the log line.
            int ccid = item.transform.GetComponent<TreeViewItem>().CcID;
            Debug.Log("点击了 " + item.transform.Find("TreeViewText").GetComponent<Text>().text + "    ccid:" + ccid);
            preGameObject = item;
            VirtualCCHelper.filterIds = item.transform.GetComponent<TreeViewItem>().GetCurrentIds();
            VirtualCCHelper.filterStr = string.Empty;
            var inputObj = filterStrGameObject.GetComponent<InputField>();
            inputObj.text = string.Empty;
            DataFilterSignal.Dispatch();
        }
    }
}
