/*
 * Runs the main screen that lists saved window designs in two tabs: the project tab (type 1) and
 * the product tab (type 2). It also does the file work behind that screen's buttons. Most handlers
 * branch on the shared VirtualCCHelper.type and act on the selected entries of
 * currentProjectCategory or currentProductCategory. They copy or delete the five files that make
 * up a design, sync the category data, and dispatch ProjectDataLoad or ProductDataLoad so the
 * lists are rebuilt. Init must run first, because it wires the slider, QR scanner and remote-data
 * callbacks and starts LoadData. Every copy takes its target name from getAvailableName, and
 * reused dialogs have their delegates cleared before each new subscription.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

using UnityEngine.EventSystems;

using Assets.Scripts.Models;
using Assets.Scripts.Comm;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// The public GameObject and UI fields are read but never assigned in this class, so they must
    /// be set before Init runs or the first access throws NullReferenceException.
    /// </summary>
    public class CCMainView : View
    {
        /// <summary>
        /// Panels for the two tabs: onType1ButtonClicked shows projectGameObject and hides
        /// mapGameObject, and onType2ButtonClicked does the reverse.
        /// </summary>
        public GameObject projectGameObject;
        public GameObject mapGameObject;

        /// <summary>
        /// Tab buttons whose Image colors are swapped between VirtualCCHelper.SelectColor and
        /// UnSelectColor to mark the active tab.
        /// </summary>
        public GameObject projectButtonGameObject;
        public GameObject mapButtonGameObject;

        /// <summary>
        /// Dispatched after every change to the product-side or project-side lists and on refresh;
        /// this class only dispatches them and never listens to them.
        /// </summary>
        public Signal ProductDataLoad = new Signal();
        public Signal ProjectDataLoad = new Signal();

        /// <summary>
        /// Carries the type number of the tab being left: onType1ButtonClicked sends 2 and
        /// onType2ButtonClicked sends 1.
        /// </summary>
        public Signal<int> ClearDataSignal = new Signal<int>();

        /// <summary>
        /// Set true by Init and by both selection buttons, and false by onCancelButtonClicked;
        /// nothing in this class reads it.
        /// </summary>
        public bool isSelect = false;

        /// <summary>
        /// The product side has two top-right groups that are swapped on entering or leaving
        /// selection mode, while the project side has one group that is hidden in selection mode.
        /// </summary>
        public GameObject topRightGameObject_product;
        public GameObject topRight1GameObject_product;
        public GameObject topRightGameObject_project;

        /// <summary>
        /// Dialog hosts; each handler fetches the dialog component from them when needed instead of
        /// caching it.
        /// </summary>
        public GameObject moveToViewGameObject;
        public GameObject renameViewGameObject;
        public GameObject getnameViewGameObject;
        public GameObject noticeViewGameObject;
        public GameObject confirmViewGameObject;
        public GameObject mineViewGameObject;
        public GameObject orderUIGameObject;
        public GameObject SendOrderBtnObj;

        public GameObject importGameObject;

        /// <summary>
        /// Thumbnail panel: CloseShowBtn empties and hides it, SliderBtn resizes the grid cells,
        /// and ShowObjectGroup is the parent of the generated items.
        /// </summary>
        public GameObject ShowObject;
        public Button CloseShowBtn;
        public Slider SliderBtn;
        public GridLayoutGroup GridLayoutGroup;

        public GameObject ShowObjectGroup;
        /// <summary>
        /// Loaded once in Init from Resources and instantiated once per design by DoOpenShowPanel.
        /// </summary>
        private UnityEngine.Object _showItemPrefab;

        private bool needRefreshProject = false;
        private bool needRefreshProduct = false;

        /// <summary>
        /// Order button whose interactable state Init decides from the server name.
        /// </summary>
        public Button sendOrderBtn;

        /// <summary>
        /// Shown only while qrSaner is scanning; the decode callback hides it again.
        /// </summary>
        public GameObject CameraObject;
        public QRScaner qrSaner;

        /// <summary>
        /// Remote-data panel opened by DoLoadRemoteData and closed by the remote load event handler
        /// after a successful jump.
        /// </summary>
        public GameObject remoteGameObject;
        public RemoteDataMgr remoteDataMgr;

        /// <summary>
        /// Wires all callbacks and starts the first data load. Listeners are added rather than
        /// replaced, so the handlers rely on this running once for the view.
        /// </summary>
        internal void Init()
        {
            Debug.Log("Main Time=" + Time.realtimeSinceStartup);
            // Publishes this object as the main GUI in the shared helper, clears any confirm GUI,
            // and starts outside item-select mode.
            VirtualCCHelper.MainGUI = this.gameObject;
            VirtualCCHelper.ConfirmGUI = null;

            VirtualCCHelper.MainItemSelectMode = false;
            isSelect = true;

            needRefreshProject = true;
            needRefreshProduct = true;

            // If no asset exists at this path, the result is null; Instantiate then throws inside
            // DoOpenShowPanel's per-item try, and no thumbnails appear.
            _showItemPrefab = Resources.Load("Prefab/UI/ShowItem1", typeof(GameObject));

            CloseShowBtn.onClick.AddListener(() =>
            {
                DoCloseShowPanel();
            });

            SliderBtn.onValueChanged.AddListener((float value) =>
            {
                SliderValueChange(value);
            });
            // The listener is attached before the saved value is restored so that the setter's
            // onValueChanged applies the saved cell size. If the saved value equals the slider's
            // current value, no event fires and the grid keeps its existing cell size.
            SliderBtn.value = PlayerPrefs.GetFloat("ShowDraw", 0);


            // The thumbnail panel stays hidden until DoOpenShowPanel opens it.
            ShowObject.SetActive(false);

            // Ordering is disabled for exactly one server name and enabled for every other.
            sendOrderBtn.interactable = VirtualCCHelper.ServerName != "Wincc_zhucekongjian024" ? true : false;

            //// 相机扫描
            qrSaner.OnDecodSuccessHandler += (string content)=>
            {
                // The scanner is stopped and the camera hidden on every result, "close" included,
                // before the content is examined.
                Debug.Log(content);
                qrSaner.StopScanQRCode();
                CameraObject.SetActive(false);

                // "close" means the scan ended without a code; any other content is treated as the
                // MapName of a product design.
                if (content != "close")
                {
                    // Takes the first product category whose name contains DefaultProductName,
                    // ignoring case; if none matches, the callback does nothing further.
                    var productCategory = VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList
                            .Find(item => item.Name.ToLower().Contains(VirtualCCHelper.DefaultProductName.ToLower()));

                    if (productCategory != null)
                    {
                        // The MapName match is exact and case-sensitive, so an unknown code just
                        // closes the camera without a notice.
                        var mapInfo = productCategory.productList.Find(item => item.MapName == content);

                        if(mapInfo != null)
                        {

                            // The new name is the project category name, a dash, then the current
                            // time as yyyy-MMdd-HHmmss, so it ends in a numeric segment that
                            // getAvailableName can increment when two copies fall in the same
                            // second.
                            string projectName = VirtualCCHelper.currentProjectCategory.Name + "-" + string.Format("{0:yyyy-MMdd-HHmmss}", DateTime.Now);

                            string refMapName = mapInfo.MapName;
                            // The source is in the product root JsonFolderPath, and the copy goes
                            // into the project's subfolder under JsonFolderPath.
                            string refFilePath = VirtualCCHelper.JsonFolderPath + refMapName;
                            string subDirName = VirtualCCHelper.currentProjectCategory.getSubDirName();
                            string availableName = getAvailableName(VirtualCCHelper.JsonFolderPath + subDirName + "/", projectName);
                             
                            string newFilePath = VirtualCCHelper.JsonFolderPath + subDirName + "/" + availableName;
                            string projectDirPath = VirtualCCHelper.JsonFolderPath + subDirName + "/";

                            // The subfolder is created on first use because File.Copy does not
                            // create missing directories.
                            if (!Directory.Exists(projectDirPath))
                            {
                                Directory.CreateDirectory(projectDirPath);
                            }

                            // A design is five files: the base file, ".png", the "L.png" thumbnail
                            // read by LoadSprite, "CCData" and "WHData". File.Copy throws if a
                            // source is missing or a target exists, and the files already copied
                            // stay on disk. getAvailableName checks only the base name.
                            File.Copy(refFilePath, newFilePath);
                            File.Copy(refFilePath + ".png", newFilePath + ".png");
                            File.Copy(refFilePath + "L.png", newFilePath + "L.png");
                            File.Copy(refFilePath + "CCData", newFilePath + "CCData");
                            File.Copy(refFilePath + "WHData", newFilePath + "WHData");

                            // The clone takes the source's data, then gets the new name, the
                            // project flag and a display timestamp. It is added and synced before
                            // the scene change so the category data on disk already lists it.
                            MCCMapInfo newMapInfo = new MCCMapInfo(mapInfo);
                            newMapInfo.MapName = availableName;
                            newMapInfo.isProject = true;
                            newMapInfo.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                            VirtualCCHelper.currentProjectCategory.productList.Add(newMapInfo);
                            VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();

                            // JsonFileName is set to the new copy's name just before the scene is
                            // left.
                            VirtualCCHelper.JsonFileName = newMapInfo.MapName;
                         

                            // LevelSelect must sit on this same GameObject; otherwise GetComponent
                            // returns null and the call throws.
                            var levelSelect = this.GetComponent<LevelSelect>();
                            levelSelect.JumpLevel((int)GameScenes.FightCCEngine);

                        }
                    }
                    
                }


            };
            // The camera stays off until onOpenCameraClicked starts a scan.
            CameraObject.SetActive(false);

            // When remote data finishes loading on the project tab with a category chosen, this
            // leaves for the engine scene and closes the remote panel. Without a category it shows
            // a notice, and on the product tab it does nothing.
            remoteDataMgr.OnLoadRemoteDataEvent += (string path) =>
            {
                if (VirtualCCHelper.type == 1)
                {
                    if (VirtualCCHelper.currentProjectCategory != null)
                    {
                        MtaService.TrackEndPage("Exit_Main_ThinkerX");
                        var levelSelect = this.GetComponent<LevelSelect>();
                        levelSelect.JumpLevel((int)GameScenes.FightCCEngine);
                        remoteGameObject.SetActive(false);
                    }
                    else
                    {
                        ShowNotice("请先选择操作目录");
                    }
                }
            };

            // Hidden until DoLoadRemoteData opens it.
            remoteGameObject.SetActive(false);


            // The coroutine picks the tab after a short delay, once the rest of the scene has
            // started.
            StartCoroutine(LoadData());
        }


        /// <summary>
        /// Pressing T copies the product design with the fixed name below into the current project,
        /// following the same steps as the QR callback. It stays on this screen and reloads the
        /// project list instead of changing scene. currentProjectCategory is dereferenced without a
        /// check, so with no project chosen the key press throws NullReferenceException.
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.T))
            {
                string Ref_mapName = "FactoryMaps-2019-0108-143339";
                
                Debug.Log(Ref_mapName);

                CameraObject.SetActive(false);
            
                var productCategory = VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList
                        .Find(item => item.Name.ToLower().Contains(VirtualCCHelper.DefaultProductName.ToLower()));

                if (productCategory != null)
                {
                    var mapInfo = productCategory.productList.Find(item => item.MapName == Ref_mapName);
            
                    if(mapInfo != null)
                    {

                        string projectName = VirtualCCHelper.currentProjectCategory.Name + "-" + string.Format("{0:yyyy-MMdd-HHmmss}", DateTime.Now);

                        string refMapName = mapInfo.MapName;
                        string refFilePath = VirtualCCHelper.JsonFolderPath + refMapName;
                        string subDirName = VirtualCCHelper.currentProjectCategory.getSubDirName();
                        string availableName = getAvailableName(VirtualCCHelper.JsonFolderPath + subDirName + "/", projectName);
                         
                        string newFilePath = VirtualCCHelper.JsonFolderPath + subDirName + "/" + availableName;
                        string projectDirPath = VirtualCCHelper.JsonFolderPath + subDirName + "/";

                        if (!Directory.Exists(projectDirPath))
                        {
                            Directory.CreateDirectory(projectDirPath);
                        }

                        File.Copy(refFilePath, newFilePath);
                        File.Copy(refFilePath + ".png", newFilePath + ".png");
                        File.Copy(refFilePath + "L.png", newFilePath + "L.png");
                        File.Copy(refFilePath + "CCData", newFilePath + "CCData");
                        File.Copy(refFilePath + "WHData", newFilePath + "WHData");

                        MCCMapInfo newMapInfo = new MCCMapInfo(mapInfo);
                        newMapInfo.MapName = availableName;
                        newMapInfo.isProject = true;
                        newMapInfo.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                        VirtualCCHelper.currentProjectCategory.productList.Add(newMapInfo);
                        VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
 

                        // Reloading the list makes the new copy visible without leaving the
                        // screen.
                        ProjectDataLoad.Dispatch();

                    }
                }
            
            }

        }


        /// <summary>
        /// Waits 0.2 s, then opens the tab matching the stored type. Any value other than 1 opens
        /// the product tab, which also sets type to 2.
        /// </summary>
        IEnumerator LoadData()
        {
            yield return new WaitForSeconds(0.2f);

            if (VirtualCCHelper.type == 1)
            {
                onType1ButtonClicked();
            }
            else
            {
                onType2ButtonClicked();
            }
           
            yield return null;
        }

        #region SliderBtn Event

        /// <summary>
        /// Saves the slider value and interpolates the grid cell size linearly between 520x390 and
        /// 1920x1440. Both ends have a 4:3 ratio, so every step keeps it; for example, 0.5 gives
        /// 520+0.5*1400 = 1220 by 390+0.5*1050 = 915.
        /// </summary>
        private void SliderValueChange(float value)
        {
            PlayerPrefs.SetFloat("ShowDraw", value);

            float minX = 520f;
            float minY = 390f;

            float maxX = 1920f;
            float maxY = 1440f;


            GridLayoutGroup.cellSize = new Vector2(minX + value * (maxX - minX), minY + value * (maxY - minY));
        }

        #endregion

        #region HandleShowItem

        /// <summary>
        /// Empties and hides the thumbnail panel. Destroy takes effect at the end of the frame, so
        /// childCount stays fixed while the loop walks the indices downward.
        /// </summary>
        private void DoCloseShowPanel()
        {
            for (int i = ShowObjectGroup.transform.childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(ShowObjectGroup.transform.GetChild(i).gameObject);
            }

            ShowObject.SetActive(false);
        }

        /// <summary>
        /// Rebuilds one thumbnail per design in the current project category, read from the project
        /// subfolder. It is therefore tied to the project tab, and with no project category chosen
        /// the ForEach call throws outside the try block.
        /// </summary>
        public void DoOpenShowPanel()
        {
            ShowObject.SetActive(true);

            for (int i = ShowObjectGroup.transform.childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(ShowObjectGroup.transform.GetChild(i).gameObject);
            }

            Debug.Log("Start: " + Time.realtimeSinceStartup);

            // Each item has its own try so that a failure skips only that design; the exception is
            // discarded.
            VirtualCCHelper.currentProjectCategory.productList.ForEach(x =>
            {
                try
                {
                    GameObject showItem = Instantiate(_showItemPrefab) as GameObject;
                    showItem.name = "Item-" + x.MapName;

                    // SetParent keeps the world transform by default, which changes the local
                    // scale; resetting it to one lets the grid size the item.
                    showItem.transform.SetParent(ShowObjectGroup.transform);
                    showItem.transform.localScale = Vector3.one;

                    // The prefab must have a RawImage on its first child; if GetChild(0) finds no
                    // child, it throws and the catch skips the item.
                    RawImage showImage = showItem.transform.GetChild(0).GetComponent<RawImage>();

                    // Each thumbnail loads in its own coroutine, so the panel is shown before the
                    // images arrive.
                    StartCoroutine(LoadSprite(showImage, VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + x.MapName));

                    Debug.Log("End path: " + Time.realtimeSinceStartup);
                }
                catch (Exception)
                {

                }
            });


        }

        /// <summary>
        /// On the project tab it opens the remote panel only when a project category is chosen. On
        /// the product tab it shows a notice when no product category is chosen and otherwise does
        /// nothing.
        /// </summary>
        public void DoLoadRemoteData()
        {
            if (VirtualCCHelper.type == 1)
            {
                if (VirtualCCHelper.currentProjectCategory != null)
                {
                    remoteGameObject.SetActive(true);
                }
                else
                {
                    ShowNotice("请先选择操作目录");
                }
            }
            else if (VirtualCCHelper.type == 2)
            {
                if (VirtualCCHelper.currentProductCategory == null)
                {
                    ShowNotice("请先选择操作目录");
                }
            }
        }

        /// <summary>
        /// Loads a design's "L.png" thumbnail through a file URL; path is relative to
        /// JsonFolderPath, such as subfolder plus "/" plus MapName. On an error, the RawImage keeps
        /// the texture it already had.
        /// </summary>
        IEnumerator LoadSprite(RawImage spriteImage, string path)
        {
            path = "file://" + VirtualCCHelper.JsonFolderPath + path + "L.png";
            WWW www = new WWW(path);
            yield return www;

            if (www != null && string.IsNullOrEmpty(www.error))
            {
                Texture2D tex = www.texture;

                spriteImage.texture = www.texture;
            }


        }

        #endregion

        /// <summary>
        /// Shows a one-button notice through CCMainNoticeView; every handler uses it to report a
        /// missing selection or folder.
        /// </summary>
        private void ShowNotice(string content)
        {
            CCMainNoticeView noticeView = noticeViewGameObject.GetComponent<CCMainNoticeView>();
            noticeView.showDialog("提示", content, 1);
        }

        /// <summary>
        /// Opens the order form for the selected project designs that have not been sent
        /// successfully; on the product tab it does nothing.
        /// </summary>
        public void onSendOrderButtonClicked()
        {
            if (VirtualCCHelper.type == 1)
            {
                var selectedMapInfos = new List<MCCMapInfo>();

                VirtualCCHelper.currentProjectCategory.productList.Where(x => x.selected).ToList().ForEach(x =>
                {

                    // A selected design counts as sendable if it has no local order with the same
                    // name, or if that order's status is anything other than SendSuccess.
                    var localOrder = VirtualCCHelper.OrderDB.LocalOrderList.Where(item => item.OrderName == x.MapName).FirstOrDefault();
                    if (localOrder != null)
                    {
                        if (localOrder.OrderStatus != CCOrderStatus.SendSuccess)
                        {
                            selectedMapInfos.Add(x);
                        }
                    }
                    else
                    {
                        selectedMapInfos.Add(x);
                    }

                });

                // The list is empty both when nothing is selected and when every selected design
                // already has a SendSuccess order, and both cases show the same notice.
                if (selectedMapInfos.Count > 0)
                {
                    // 判断是否选择了已经发送成功的产品

                    var retList = new List<MCCMapInfo>();
                    // The same status test is applied again to the filtered list, looking up each
                    // design's order by name.
                    foreach (var mapInfo in selectedMapInfos)
                    {
                        var localOrder = VirtualCCHelper.OrderDB.LocalOrderList.Where(x => x.OrderName == mapInfo.MapName).FirstOrDefault();
                        if (localOrder != null)
                        {
                            if (localOrder.OrderStatus != CCOrderStatus.SendSuccess)
                            {
                                retList.Add(mapInfo);
                            }
                        }
                        else
                        {
                            retList.Add(mapInfo);
                        }
                    }

                    if (retList.Count > 0)
                    {
                        // The order form gets the filtered list. The selection flags are then
                        // cleared on those same objects, and the list is reloaded so their marks
                        // disappear.
                        orderUIGameObject.SetActive(true);

                        CCUISaveView saveView = orderUIGameObject.GetComponent<CCUISaveView>();
                        saveView.selectedMapInfos = selectedMapInfos;
                        saveView.FillUserInfo();

                        foreach (var mapInfo in selectedMapInfos)
                        {
                            mapInfo.selected = false;
                        }

                        ProjectDataLoad.Dispatch();
                    }
                    else
                    {
                        ShowNotice("请选择没有发送订单成功的产品");
                    }
                }
                else
                {
                    ShowNotice("没有选择操作窗型");
                }
            }
        }

        /// <summary>
        /// Reloads only the list of the active tab.
        /// </summary>
        public void onRefreshButtonClicked()
        {
            if (VirtualCCHelper.type == 1)
            {
                ProjectDataLoad.Dispatch();
            }
            else if (VirtualCCHelper.type == 2)
            {
                ProductDataLoad.Dispatch();
            }
        }

        /// <summary>
        /// Imports product designs into the chosen project by copying their files into its
        /// subfolder under new timestamped names.
        /// </summary>
        public void onImportButtonClicked()
        {
            if (VirtualCCHelper.currentProjectCategory != null)
            {
                CCMainImportView importView = importGameObject.GetComponent<CCMainImportView>();
                importView.showDialog("导入");

                // The dialog is reused, so earlier handlers are removed to make one OK press run
                // only this import.
                importView.removeAllDelegate();

                importView.onOkButton += (List<MCCMapInfo> mapInfos) => {

                    foreach (var mapInfo in mapInfos)
                    {

                        // Designs imported within the same second share a projectName;
                        // getAvailableName sees the copy already on disk and moves the last
                        // segment on, so each import gets its own name.
                        string projectName = VirtualCCHelper.currentProjectCategory.Name + "-" + string.Format("{0:yyyy-MMdd-HHmmss}", DateTime.Now);

                        string refMapName = mapInfo.MapName;
                        // As in the QR path, the source is in the product root, not in a project
                        // subfolder.
                        string refFilePath = VirtualCCHelper.JsonFolderPath + refMapName;
                        string subDirName = VirtualCCHelper.currentProjectCategory.getSubDirName();
                        string availableName = getAvailableName(VirtualCCHelper.JsonFolderPath + subDirName + "/", projectName);
                        
                        string newFilePath = VirtualCCHelper.JsonFolderPath + subDirName + "/" + availableName;
                        string projectDirPath = VirtualCCHelper.JsonFolderPath + subDirName + "/";

                        if (!Directory.Exists(projectDirPath))
                        {
                            Directory.CreateDirectory(projectDirPath);
                        }

                        File.Copy(refFilePath, newFilePath);
                        File.Copy(refFilePath + ".png", newFilePath + ".png");
                        File.Copy(refFilePath + "L.png", newFilePath + "L.png");
                        File.Copy(refFilePath + "CCData", newFilePath + "CCData");
                        File.Copy(refFilePath + "WHData", newFilePath + "WHData");

                        MCCMapInfo newMapInfo = new MCCMapInfo(mapInfo);
                        newMapInfo.MapName = availableName;
                        newMapInfo.isProject = true;
                        newMapInfo.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                        VirtualCCHelper.currentProjectCategory.productList.Add(newMapInfo);
                    }

                    // The category is synced and reloaded once after all copies. If a copy throws
                    // partway through, the designs added so far remain in the list but are not
                    // synced.
                    VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();

                    ProjectDataLoad.Dispatch();
                };
            }
            else
            {
                // With no project chosen, the notice depends on whether any project exists yet.
                if (VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Count == 0)
                {
                    ShowNotice("请先新建项目");
                }
                else
                {
                    ShowNotice("请先选择操作目录");
                }
            }
        }

        /// <summary>
        /// Clears IsSend, then leaves for the engine scene only if the active tab has a category
        /// chosen; any type other than 1 or 2 does nothing.
        /// </summary>
        public void onAddButtonClicked()
        {
            VirtualCCHelper.IsSend = false;
            if (VirtualCCHelper.type == 1)
            {
                if (VirtualCCHelper.currentProjectCategory != null)
                {
                    MtaService.TrackEndPage("Exit_Main_ThinkerX");
                    var levelSelect = this.GetComponent<LevelSelect>();
                    levelSelect.JumpLevel((int)GameScenes.FightCCEngine);
                }
                else
                {
                    ShowNotice("请先选择操作目录");
                }
            }
            else if (VirtualCCHelper.type == 2)
            {
                if (VirtualCCHelper.currentProductCategory != null)
                {
                    MtaService.TrackEndPage("Exit_Main_ThinkerX");
                    var levelSelect = this.GetComponent<LevelSelect>();
                    levelSelect.JumpLevel((int)GameScenes.FightCCEngine);
                }
                else
                {
                    ShowNotice("请先选择操作目录");
                }
            }

        }

        /// <summary>
        /// Scanning is offered only on the project tab with a category chosen; the result is
        /// handled by the decode callback wired in Init.
        /// </summary>
        public void onOpenCameraClicked()
        {
            if (VirtualCCHelper.type == 1)
            {
                if (VirtualCCHelper.currentProjectCategory != null)
                {
                    CameraObject.SetActive(true);
                    qrSaner.StartScanQRCode();
                }
                else
                {
                    ShowNotice("请先选择操作目录");
                }
            }
        }

        #region SelectButton onclicked

        /// <summary>
        /// Enters selection mode on the project tab and reloads the list so the items can show
        /// their selected state.
        /// </summary>
        public void onProjectSelectButtonClicked()
        {
            topRightGameObject_project.SetActive(false);

            isSelect = true;
            VirtualCCHelper.MainItemSelectMode = false;

            ProjectDataLoad.Dispatch();
        }

        /// <summary>
        /// Enters selection mode on the product tab by swapping its two top-right groups before
        /// reloading.
        /// </summary>
        public void onProductSelectButtonClicked()
        {
            topRightGameObject_product.SetActive(false);
            topRight1GameObject_product.SetActive(true);

            isSelect = true;
            VirtualCCHelper.MainItemSelectMode = false;

            ProductDataLoad.Dispatch();
        }

        /// <summary>
        /// Deletes every selected design of the active tab after confirmation.
        /// </summary>
        public void onDeleteButtonClicked()
        {
            if (VirtualCCHelper.type == 1)
            {
                List<MCCMapInfo> selectedMapInfos = new List<MCCMapInfo>();

                foreach (MCCMapInfo item in VirtualCCHelper.currentProjectCategory.productList)
                {
                    if (item.selected)
                    {
                        selectedMapInfos.Add(item);
                    }
                }

                if (selectedMapInfos.Count > 0)
                {
                    CCMainConfirmView confirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                    // The confirm text includes the number of selected designs.
                    confirmView.showDialog("提示", string.Format("确定删除“{0}”个窗型吗?", selectedMapInfos.Count));
                    confirmView.removeAllDelegate();

                    // The selection is captured when the dialog opens; OK removes exactly those
                    // objects, and cancelling leaves the list as it was.
                    confirmView.onOkButton += () => {
                        foreach (MCCMapInfo item in selectedMapInfos)
                        {
                            VirtualCCHelper.currentProjectCategory.productList.Remove(item);
                            // Each entry is removed from the list before its files are deleted,
                            // and the category is synced once after the loop.
                            item.DeleteFiles();
                        }

                        VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();

                        ProjectDataLoad.Dispatch();
                    };
                }
                else
                {
                    ShowNotice("没有选择操作窗型");
                }
            }
            else if (VirtualCCHelper.type == 2)
            {
                List<MCCMapInfo> selectedMapInfos = new List<MCCMapInfo>();
                foreach (MCCMapInfo item in VirtualCCHelper.currentProductCategory.productList)
                {
                    if (item.selected)
                    {
                        selectedMapInfos.Add(item);
                    }
                }

                if (selectedMapInfos.Count > 0)
                {
                    CCMainConfirmView confirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                    confirmView.showDialog("提示", string.Format("确定删除“{0}”个窗型吗?", selectedMapInfos.Count));
                    confirmView.removeAllDelegate();

                    confirmView.onOkButton += () => {
                        foreach (MCCMapInfo item in selectedMapInfos)
                        {
                            VirtualCCHelper.currentProductCategory.productList.Remove(item);
                            item.DeleteFiles();
                        }

                        VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();

                        ProductDataLoad.Dispatch();
                    };
                }
                else
                {
                    ShowNotice("没有选择操作窗型");
                }
            }
        }

        /// <summary>
        /// Duplicates every selected design of the active tab next to its source.
        /// </summary>
        public void onCopyButtonClicked()
        {
            if (VirtualCCHelper.type == 1)
            {
                var selectedMapInfos = new List<MCCMapInfo>();
                 
                foreach (MCCMapInfo item in VirtualCCHelper.currentProjectCategory.productList)
                {
                    if (item.selected)
                    {
                        selectedMapInfos.Add(item);
                    }
                }

                if (selectedMapInfos.Count > 0)
                {
                    // 重复克隆
                    foreach (var mapInfo in selectedMapInfos)
                    {

                        // Project designs are read from the project subfolder. Because the
                        // source's own base file exists, getAvailableName never returns refMapName
                        // here; for example, "Kitchen-7" becomes "Kitchen-8" or the next free
                        // number.
                        string refMapName = mapInfo.MapName;
                        string subDirName = VirtualCCHelper.currentProjectCategory.getSubDirName();
                        string refFilePath = VirtualCCHelper.JsonFolderPath + subDirName + "/" + refMapName;
                        string availableName = getAvailableName(VirtualCCHelper.JsonFolderPath + subDirName + "/", refMapName);

                        string newFilePath = VirtualCCHelper.JsonFolderPath + subDirName + "/" + availableName;
                        string projectDirPath = VirtualCCHelper.JsonFolderPath + subDirName + "/";

                        if (!Directory.Exists(projectDirPath))
                        {
                            Directory.CreateDirectory(projectDirPath);
                        }

                        File.Copy(refFilePath, newFilePath);
                        File.Copy(refFilePath + ".png", newFilePath + ".png");
                        File.Copy(refFilePath + "L.png", newFilePath + "L.png");
                        File.Copy(refFilePath + "CCData", newFilePath + "CCData");
                        File.Copy(refFilePath + "WHData", newFilePath + "WHData");

                        MCCMapInfo newMapInfo = new MCCMapInfo(mapInfo);
                        newMapInfo.MapName = availableName;
                        newMapInfo.isProject = true;
                        newMapInfo.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                        // The loop walks the captured list, so the copies added to productList are
                        // not copied again in the same pass.
                        VirtualCCHelper.currentProjectCategory.productList.Add(newMapInfo); 
                    }

                    //重置选择
                    foreach (var mapInfo in selectedMapInfos)
                    {
                        // The originals are unselected after copying so that the reloaded list
                        // shows no selection.
                        mapInfo.selected = false;
                    }

                    VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
                    ProjectDataLoad.Dispatch();
                }
                else
                {
                    ShowNotice("没有选择操作窗型");
                }
            }
            else if (VirtualCCHelper.type == 2)
            {
                var selectedMapInfos = new List<MCCMapInfo>();

                foreach (MCCMapInfo item in VirtualCCHelper.currentProductCategory.productList)
                {
                    if (item.selected)
                    {
                        selectedMapInfos.Add(item); 
                    }
                }

                if (selectedMapInfos.Count > 0)
                {

                    
                    // 重复克隆
                    foreach (var mapInfo in selectedMapInfos)
                    {

                        // Product designs live directly in JsonFolderPath, so there is no
                        // subfolder to create.
                        string refMapName = mapInfo.MapName;
                        string refFilePath = VirtualCCHelper.JsonFolderPath + refMapName;
                        string availableName = getAvailableName(VirtualCCHelper.JsonFolderPath, refMapName);
                        
                        string newFilePath = VirtualCCHelper.JsonFolderPath + availableName;
                      

                        File.Copy(refFilePath, newFilePath);
                        File.Copy(refFilePath + ".png", newFilePath + ".png");
                        File.Copy(refFilePath + "L.png", newFilePath + "L.png");
                        File.Copy(refFilePath + "CCData", newFilePath + "CCData");
                        File.Copy(refFilePath + "WHData", newFilePath + "WHData");

                        MCCMapInfo newMapInfo = new MCCMapInfo(mapInfo);
                        newMapInfo.MapName = availableName;
                        // isProject is false, so the copy stays on the product side.
                        newMapInfo.isProject = false;
                        newMapInfo.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                        VirtualCCHelper.currentProductCategory.productList.Add(newMapInfo);
                       
                    }

                    //重置选择
                    foreach (var mapInfo in selectedMapInfos)
                    {
                        mapInfo.selected = false;
                    }

                    VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
                    ProductDataLoad.Dispatch();

                }
                else
                {
                    ShowNotice("没有选择操作窗型");
                }
            }
        }

        #endregion

        /// <summary>
        /// 获得不会覆盖的文件名称
        /// </summary>
        private string getAvailableName(string dir, string refName)
        {
            // Returns refName unchanged when no file with that name exists in dir. Only the base
            // file is checked, not its ".png" or data siblings.
            if (File.Exists(dir + refName))
            {
                var nameTag = "";
                // TryParse sets suffix to 0 when it fails, which is why the else branch starts
                // counting at 1.
                int suffix = 0;

                // A name whose last '-' segment is an integer counts on from it. For example
                // "Room-2019-0108-143339" splits off "143339" and the search starts from 143340.
                var nameParts = refName.Split('-');
                // Count() > 1 rules out names without a '-'. A last segment too large for int
                // fails TryParse and falls to the else branch, so the whole name gets "-1"
                // appended.
                if (nameParts.Count() > 1 && int.TryParse(nameParts.Last(), out suffix))
                {
                    // nameTag keeps everything up to and including the last '-'.
                    nameTag = refName.Substring(0, refName.LastIndexOf('-') + 1);
                }
                else
                {
                    // A name with no '-', or not ending in an integer, gets "-" appended and starts
                    // counting at 1, so "Door" becomes "Door-1", then "Door-2" if that exists too.
                    nameTag = refName + "-";
                }

                string newName;
                do
                {
                    // The suffix is incremented before the first test, so the parsed number itself
                    // is never reused. Leading zeros are lost: "Room-007" gives "Room-8".
                    suffix++;
                    newName = nameTag + suffix; 
                }
                while (File.Exists(dir + newName));

                return newName;
            }

            return refName;
        }

        /// <summary>
        /// Collects the selected designs of the active tab and hands them to the move dialog; on
        /// any other type, the dialog gets an empty list.
        /// </summary>
        public void onMoveToButtonClicked()
        {
            List<MCCMapInfo> selectedMapInfos = new List<MCCMapInfo>();

            if (VirtualCCHelper.type == 1)
            {
                foreach (MCCMapInfo item in VirtualCCHelper.currentProjectCategory.productList)
                {
                    if (item.selected)
                    {
                        selectedMapInfos.Add(item);
                    }
                }

            }
            else if (VirtualCCHelper.type == 2)
            {
                foreach (MCCMapInfo item in VirtualCCHelper.currentProductCategory.productList)
                {
                    if (item.selected)
                    {
                        selectedMapInfos.Add(item);
                    }
                }
            }

            CCMainMoveToView moveToView = moveToViewGameObject.GetComponentInChildren<CCMainMoveToView>();
            moveToView.showDialog(selectedMapInfos);
        }

        /// <summary>
        /// Leaves selection mode on both tabs, restores their top-right groups, and reloads both
        /// lists.
        /// </summary>
        public void onCancelButtonClicked()
        {
            topRightGameObject_product.SetActive(true);
            topRight1GameObject_product.SetActive(false);

            topRightGameObject_project.SetActive(true);

            isSelect = false;

            ProductDataLoad.Dispatch();
            ProjectDataLoad.Dispatch();
        }
         
        #region 移动 重命名 分享 删除

        /// <summary>
        /// Deletes one design after confirmation, removing it from the active tab's category before
        /// its files are deleted and the category is synced.
        /// </summary>
        public void deleteItem(MCCMapInfo mapInfo)
        {
            if (VirtualCCHelper.type == 1)
            {
                CCMainConfirmView confirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                confirmView.showDialog("提示", string.Format("确定删除“{0}”窗型吗?", mapInfo.MapName));
                confirmView.removeAllDelegate();

                confirmView.onOkButton += () =>
                {
                    VirtualCCHelper.currentProjectCategory.productList.Remove(mapInfo);

                    mapInfo.DeleteFiles();

                    VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();

                    ProjectDataLoad.Dispatch();
                };
            }
            else if (VirtualCCHelper.type == 2)
            {
                CCMainConfirmView confirmView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
                confirmView.showDialog("提示", string.Format("确定删除“{0}”窗型吗?", mapInfo.MapName));
                confirmView.removeAllDelegate();

                confirmView.onOkButton += () => {
                    VirtualCCHelper.currentProductCategory.productList.Remove(mapInfo);

                    mapInfo.DeleteFiles();

                    VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();

                    ProductDataLoad.Dispatch();
                };
            }
        }

        /// <summary>
        /// Duplicates one design next to its source in the active tab's storage, then unselects the
        /// source and reloads.
        /// </summary>
        public void copyItem(MCCMapInfo mapInfo)
        {
            if (VirtualCCHelper.type == 1)
            {
                string refMapName = mapInfo.MapName;
                string subDirName = VirtualCCHelper.currentProjectCategory.getSubDirName();

                // As the bulk copy does, the single-item copy reads from the project subfolder,
                // where project designs are stored.
                string refFilePath = VirtualCCHelper.JsonFolderPath + subDirName + "/" + refMapName;
                string availableName = getAvailableName(VirtualCCHelper.JsonFolderPath + subDirName + "/", mapInfo.MapName);
               
                string newFilePath = VirtualCCHelper.JsonFolderPath + subDirName + "/" + availableName;

                string projectDirPath = VirtualCCHelper.JsonFolderPath + subDirName + "/";

                if (!Directory.Exists(projectDirPath))
                {
                    Directory.CreateDirectory(projectDirPath);
                }

                File.Copy(refFilePath, newFilePath);
                File.Copy(refFilePath + ".png", newFilePath + ".png");
                File.Copy(refFilePath + "L.png", newFilePath + "L.png");
                File.Copy(refFilePath + "CCData", newFilePath + "CCData");
                File.Copy(refFilePath + "WHData", newFilePath + "WHData");

                MCCMapInfo newMapInfo = new MCCMapInfo(mapInfo);
                newMapInfo.MapName = availableName;
                newMapInfo.isProject = true;
                newMapInfo.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                VirtualCCHelper.currentProjectCategory.productList.Add(newMapInfo);
                VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();


                mapInfo.selected = false;

                ProjectDataLoad.Dispatch();
            }
            else if (VirtualCCHelper.type == 2)
            {
                string refMapName = mapInfo.MapName;
                // Product designs are read from the root folder, and the copy is written there
                // too.
                string refFilePath =  VirtualCCHelper.JsonFolderPath + refMapName;
                string availableName = getAvailableName(VirtualCCHelper.JsonFolderPath, refMapName);
                
                string newFilePath = VirtualCCHelper.JsonFolderPath + availableName;

                 
                File.Copy(refFilePath, newFilePath);
                File.Copy(refFilePath + ".png", newFilePath + ".png");
                File.Copy(refFilePath + "L.png", newFilePath + "L.png");
                File.Copy(refFilePath + "CCData", newFilePath + "CCData");
                File.Copy(refFilePath + "WHData", newFilePath + "WHData");

                MCCMapInfo newMapInfo = new MCCMapInfo(mapInfo);
                newMapInfo.MapName = availableName;
                newMapInfo.isProject = false;
                newMapInfo.dateTime = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
                VirtualCCHelper.currentProductCategory.productList.Add(newMapInfo);
                VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();

                mapInfo.selected = false;

                ProductDataLoad.Dispatch();
                
            }
        }

        /// <summary>
        /// Opens the move dialog for a single design by wrapping it in a one-item list.
        /// </summary>
        public void moveToItem(MCCMapInfo mapInfo)
        {
            CCMainMoveToView moveToView = moveToViewGameObject.GetComponentInChildren<CCMainMoveToView>();
            moveToView.showDialog(new List<MCCMapInfo> { mapInfo });
        }

        /// <summary>
        /// Sets a design's display name, prefilled with its location or, if that is empty, its
        /// MapName. Only location changes; no file is renamed. The entered name is checked against
        /// files in the design folder, so entering "Room-2" while a file "Room-2" exists stores
        /// "Room-3".
        /// </summary>
        public void reNameItem(MCCMapInfo mapInfo)
        {
            CCMainGetnameView getnameView = getnameViewGameObject.GetComponent<CCMainGetnameView>();
            getnameView.showDialog("输入窗型名称", string.IsNullOrEmpty(mapInfo.location) ? mapInfo.MapName : mapInfo.location);

            getnameView.removeAllDelegate();
            getnameView.onOkButton += (value) =>
            {
                Debug.Log("Do OK Button  type=" + VirtualCCHelper.type);
                if (VirtualCCHelper.type == 1)
                {
                    string subDirName = VirtualCCHelper.currentProjectCategory.getSubDirName();

                    var availableName = getAvailableName(VirtualCCHelper.JsonFolderPath + subDirName + "/", value);
                    mapInfo.location = availableName;
                    Debug.Log("localtion=" + availableName);
                    VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();

                    ProjectDataLoad.Dispatch();
                }
                else if (VirtualCCHelper.type == 2)
                {
                    var availableName = getAvailableName(VirtualCCHelper.JsonFolderPath, value);

                    mapInfo.location = availableName;
                    VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();

                    ProductDataLoad.Dispatch();
                }
            };
        }

        #endregion

        /// <summary>
        /// Writes MapDB as UTF-8 JSON to the local map file; FileMode.Create replaces any earlier
        /// content. Nothing is written when MapDB is null.
        /// </summary>
        private void SyncMap()
        {
            Debug.Log("SyncMap");

            if (VirtualCCHelper.MapDB != null)
            {
                string jsonString = JsonUtility.ToJson(VirtualCCHelper.MapDB);

                String mapFilePath = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMapFileName;
                FileStream fileStream = new FileStream(mapFilePath, FileMode.Create);
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(jsonString);
                fileStream.Write(bytes, 0, bytes.Length);

                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Switches to the project tab, tells listeners to clear tab 2's data, and reloads the
        /// project list only when a project category is chosen.
        /// </summary>
        public void onType1ButtonClicked()
        {
            VirtualCCHelper.type = 1;

            ClearDataSignal.Dispatch(2);

            projectGameObject.SetActive(true);
            mapGameObject.SetActive(false);

            projectButtonGameObject.GetComponent<Image>().color = VirtualCCHelper.SelectColor;
            mapButtonGameObject.GetComponent<Image>().color = VirtualCCHelper.UnSelectColor;

            if (VirtualCCHelper.currentProjectCategory != null)
            {
                ProjectDataLoad.Dispatch();
 
            }
        }

        /// <summary>
        /// Switches to the product tab, tells listeners to clear tab 1's data, and reloads the
        /// product list only when a product category is chosen.
        /// </summary>
        public void onType2ButtonClicked()
        {
            VirtualCCHelper.type = 2;

            ClearDataSignal.Dispatch(1);

            projectGameObject.SetActive(false);
            mapGameObject.SetActive(true);

            projectButtonGameObject.GetComponent<Image>().color = VirtualCCHelper.UnSelectColor;
            mapButtonGameObject.GetComponent<Image>().color = VirtualCCHelper.SelectColor;

            if (VirtualCCHelper.currentProductCategory != null)
            {
                ProductDataLoad.Dispatch();
               
            }
        }

        /// <summary>
        /// Opens the personal view dialog from its host object.
        /// </summary>
        public void onShowMineViewButtonClicked()
        {
            CCMineView mineView = mineViewGameObject.GetComponent<CCMineView>();

            mineView.showDialog();
        }
    }
}
