/*
 * Drives the panel that saves and sends the selected designs as a customer order. The panel fills
 * the customer fields from the current project category or from a user picker. It builds one
 * detail row per design, and each row's events record that design's product, count and note. A
 * send creates a new order header and makes local order records for designs that have none. It
 * skips designs already marked SendSuccess, writes a one-design snapshot file for each of the
 * rest, and posts them all in one JSON body. A success reply updates local order status and IDs,
 * adds a main order, and rewrites the local stores. State is shared through VirtualCCHelper
 * statics.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Models;
using BestHTTP;
using cn.bmob.extensions;
using cn.bmob.io;
using Newtonsoft.Json;
using strange.extensions.mediation.impl;
using strange.extensions.promise.api;
using strange.extensions.promise.impl;
using strange.extensions.signal.impl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using Warensoft.Unity.Communication.Client;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Awake does all listener wiring, so it happens once per object even though the panel is shown
    /// and hidden many times; showing it again only runs OnEnable.
    /// </summary>
    public class CCUISaveView : View   
    {
        private string file;

        /// <summary>
        /// Awake fetches an InputField from each of these four objects, and the fields are read on
        /// every send.
        /// </summary>
        public GameObject CustomNameObject;
        public GameObject TelephoneObject;
        public GameObject AddressObject;
        public GameObject OtherObject;

        private InputField inputFieldCustomName;
        private InputField inputFieldTelephone;
        private InputField inputFieldAddress;
        private InputField inputFieldOther;
        private Dictionary<int, int> TopDropDownDic = new Dictionary<int, int>();
        private Dictionary<int, int> SecondDropDownDic = new Dictionary<int, int>();
        private Dictionary<int, int> ThirdDropDownDic = new Dictionary<int, int>();
        public GameObject SendBtnObj;
        public GameObject SendFactoryBtnObj;
        public GameObject CancelObj;
        public GameObject PriceObj;
        public GameObject OrderPriceUIObj;
        public GameObject Background;
        public GameObject UserObject;
        public GameObject UserSelectObject;
        public GameObject UserGroup;
        public GameObject UserBtnOkObject;
        public GameObject UserBtnCancelObject;
        public GameObject SaveToLocalGameObject;
        public Signal<string> SaveSignal = new Signal<string>();
        /// <summary>
        /// Dispatched at the end of a successful send reply, after the main order and order stores
        /// have been written to disk, so listeners read updated data.
        /// </summary>
        public Signal ProjectDataChangedSignal = new Signal();
        /// <summary>
        /// Reset to 0 in OnEnable and copied into VirtualCCHelper.ChoiceProduceID on each send.
        /// </summary>
        int scriptId = 0;
        private UnityEngine.Object userPrefab;
        /// <summary>
        /// Index of the picked user, or -1 for no pick. DoSelect sets it and UpdateUserInfo reads
        /// it; opening or cancelling the picker resets it to -1.
        /// </summary>
        private int SelectID;
        /// <summary>
        /// Set true in OnEnable and false once a picked user is confirmed.
        /// </summary>
        private bool addUserFlag = true;
        /// <summary>
        /// The row events in InitProduce fill these three maps, keyed by the design object, and
        /// DoPrice and the send builders read them. Each row keeps only its latest reported value;
        /// a design with no count entry is sent with count 1.
        /// </summary>
        private Dictionary<MCCMapInfo, ProductInfoKS> selectedMapInfosDic =new Dictionary<MCCMapInfo, ProductInfoKS>();
        private Dictionary<MCCMapInfo, int> countDic = new Dictionary<MCCMapInfo, int>();
        private Dictionary<MCCMapInfo, string> otherInfoDic = new Dictionary<MCCMapInfo, string>();
        /// <summary>
        /// Set by the caller before FillUserInfo. InitProduce, DoPrice and SendOrder all iterate
        /// it, so it must not be null when any of them runs.
        /// </summary>
        public List<MCCMapInfo> selectedMapInfos;
        /// <summary>
        /// Shared client from the communication manager; both send paths post through it and get
        /// their reply through a callback.
        /// </summary>
        private HttpClient httpClient;
        /// <summary>
        /// Prefab for one detail row, instantiated once per selected design in InitProduce.
        /// </summary>
        private UnityEngine.Object _itemPrefab;
        public GameObject TargetGroup;
        public GameObject orderListViewGameObject;
        /// <summary>
        /// Loads both prefabs by Resources path and caches the input fields. It wires the send
        /// buttons through UniRx click streams and the other controls through onClick and
        /// onValueChanged listeners, then hides the user picker.
        /// </summary>
        private void Awake()
        {
            SelectID = -1;
            userPrefab = Resources.Load("Prefab/UI/UserItem", typeof(GameObject));
            _itemPrefab = UnityEngine.Resources.Load("Prefab/UI/OrderDetailItem", typeof(GameObject));
            inputFieldCustomName = CustomNameObject.GetComponent<InputField>();
            inputFieldTelephone = TelephoneObject.GetComponent<InputField>();
            inputFieldAddress = AddressObject.GetComponent<InputField>();
            inputFieldOther = OtherObject.GetComponent<InputField>();

            // Both send buttons go through DoSend. The second passes true, so SendOrder routes to
            // the factory endpoint instead of the agent one.
            SendBtnObj.GetComponent<Button>()
                .OnClickAsObservable()
                .Subscribe(_ =>
                {
                    DoSend();
                });

            SendFactoryBtnObj.GetComponent<Button>()
                .OnClickAsObservable()
                .Subscribe(_ =>
                {
                    DoSend(true);
                });

            Button btnCancel = this.CancelObj.GetComponent<Button>();
            btnCancel.onClick.AddListener(delegate ()
            {
                DoCancel();
            });

            Button btnPrice = this.PriceObj.GetComponent<Button>();
            btnPrice.onClick.AddListener(delegate ()
            {
                DoPrice();
            });
            Button btnUser = this.UserObject.GetComponent<Button>();
            btnUser.onClick.AddListener(DoOpenUser);
            Button btnUserOk = this.UserBtnOkObject.GetComponent<Button>();
            btnUserOk.onClick.AddListener(DoUserSelectOk);
            Button btnUserCancel = this.UserBtnCancelObject.GetComponent<Button>();
            btnUserCancel.onClick.AddListener(DoUserSelectCancel);
            Toggle toggle = this.SaveToLocalGameObject.GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(DoValueChanged);
            UserSelectObject.SetActive(false);
            Debug.Log("Role:" + VirtualCCHelper.Role);
            // The price button stays visible only when VirtualCCHelper.Role equals this exact
            // string; any other role, including an empty one, hides it.
            if (VirtualCCHelper.Role != "老板")
            {
                PriceObj.SetActive(false);
            }
            httpClient = UnityCommunicationManager.CreateInstance().GetHttpClient();
        }
        /// <summary>
        /// Copies the customer fields from the current project category, then rebuilds the detail
        /// rows. Call it after selectedMapInfos is set, because InitProduce walks that list.
        /// </summary>
        public void FillUserInfo()
        {
            MCCProjectCategoryInfo target = VirtualCCHelper.currentProjectCategory;
            inputFieldCustomName.text = target.Name;
            inputFieldTelephone.text = target.Telephone;
            inputFieldAddress.text = target.Address;
            inputFieldOther.text = target.otherInfo;
            InitProduce();
        }

        /// <summary>
        /// Only stores the toggle state in VirtualCCHelper.SaveToLocalDB; this class never reads it
        /// back.
        /// </summary>
        private void DoValueChanged(bool saveToLocal)
        {
            Debug.Log("Save To Local DB :" + saveToLocal);
            VirtualCCHelper.SaveToLocalDB = saveToLocal;
        }

        private void DoUserSelectCancel()
        {
            SelectID = -1;
            UserSelectObject.SetActive(false);
        }
        /// <summary>
        /// Applies the pick before closing. With no pick (SelectID -1) UpdateUserInfo changes
        /// nothing, so typed text stays.
        /// </summary>
        private void DoUserSelectOk()
        {
            UpdateUserInfo();
            addUserFlag = false;
            UserSelectObject.SetActive(false);
        }
        private void UpdateUserInfo()
        {
            // Uses SelectID as a list index. Any value outside 0..Count-1 leaves the fields
            // untouched; with 3 users, 3 or -1 do nothing and 2 fills from the last user. The
            // other-info field is never filled here.
            if (SelectID >= 0 && SelectID < VirtualCCHelper.UserDB.UserList.Count)
            {
                inputFieldCustomName.text = VirtualCCHelper.UserDB.UserList[SelectID].Name;
                inputFieldTelephone.text = VirtualCCHelper.UserDB.UserList[SelectID].TelePhone;
                inputFieldAddress.text = VirtualCCHelper.UserDB.UserList[SelectID].Address;
            }
        }

        /// <summary>
        /// Rebuilds the picker from scratch on each opening: it clears the old items, then makes
        /// one item per user with its text children filled by name.
        /// </summary>
        private void DoOpenUser()
        {
            SelectID = -1;
            UserSelectObject.SetActive(true);
            // Destroy takes effect at the end of the frame, so the downward loop only queues
            // removal of every old item before new ones are added.
            for (int i = UserGroup.transform.childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(UserGroup.transform.GetChild(i).gameObject);
            }
            foreach (UserInfo item in VirtualCCHelper.UserDB.UserList)
            {
                GameObject userItem = UnityEngine.Object.Instantiate(userPrefab) as GameObject;
                // SetParent keeps world position by default, which can leave a changed scale under
                // a scaled parent; resetting localScale keeps items at prefab size.
                userItem.transform.SetParent(this.UserGroup.transform);
                userItem.transform.localScale = Vector3.one;

                var _button = userItem.GetComponent<Button>();
                // The foreach variable is fresh on each pass, so each button's handler reports its
                // own user's Id.
                _button.onClick.AddListener(delegate ()
                {                
                    DoSelect(_button,item.Id);
                });

                // Children are matched by exact name, "Adress" spelling included. A child with any
                // other name is left as the prefab set it.
                foreach (Transform child in userItem.transform)
                {
                    if (child.gameObject.name == "ID")
                    {
                        child.GetComponent<Text>().text = item.Id.ToString();
                    }
                    else if (child.gameObject.name == "Name")
                    {
                        child.GetComponent<Text>().text = item.Name;
                    }
                    else if (child.gameObject.name == "Telephone")
                    {
                        child.GetComponent<Text>().text = item.TelePhone;
                    }
                    else if (child.gameObject.name == "Adress")
                    {
                        child.GetComponent<Text>().text = item.Address;
                    }
                }
            }
        }


      
        /// <summary>
        /// Only records the clicked user's Id; confirming with the OK button applies it.
        /// </summary>
        private void DoSelect(Button button,int id)
        {
            SelectID = id;

        }
        /// <summary>
        /// Opens the price view and hands it two lists built in the order of selectedMapInfos, so
        /// index i in each belongs to the same design. The view then fills itself through
        /// FillUserInfo.
        /// </summary>
        private void DoPrice()
        {
            OrderPriceUIObj.SetActive(true);
            CCOrderPriceView view = OrderPriceUIObj.GetComponent<CCOrderPriceView>();
            view.selectedMapInfos = selectedMapInfos;
            List<CustomerDesignData> customerDesignList = new List<CustomerDesignData>();
            List<ProductInfoKS> productInfoKSList = new List<ProductInfoKS>();
            foreach (var item in selectedMapInfos)
            {
                // For MapName "A" the path is JsonFolderPath + "/" + subdirectory + "/ACCData".
                string filePath = VirtualCCHelper.JsonFolderPath + "/"
                                    + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/"
                                    + item.MapName + "CCData";
                // A missing design file yields the literal text "error", which is stored as
                // JsonContent as it is.
                string jsonData = this.LoadFile(filePath);
                CustomerDesignData customerDesignData = new CustomerDesignData();
                // Every design entry built in this class gets id 10.
                customerDesignData.id = 10;
                if (countDic.ContainsKey(item))
                {
                    // Count comes from the row's last onCountChanged value, otherwise 1.
                    customerDesignData.count =countDic[item];
                }
                else
                {
                    customerDesignData.count = 1;
                }

                if (otherInfoDic.ContainsKey(item))
                {
                    customerDesignData.note = otherInfoDic[item];
                }

                customerDesignData.DesignAttrList = new List<cc_customer_design_attr>();
                if (selectedMapInfosDic.ContainsKey(item))
                {
                    ProductInfoKS PK = selectedMapInfosDic[item];
                    customerDesignData.name = PK.Name;
                    customerDesignData.script_id = PK.Id;
                    // Each order format becomes one attribute. The label 樘数 takes the current
                    // count instead of its stored value, so a count of 3 gives "3". The labels 总宽
                    // and 总高 are also parsed into width and height.
                    foreach (var orderFormat in PK.OrderFormats)
                    {
                        Dictionary<int, string> pairs = new Dictionary<int, string>();
                        pairs.Add(orderFormat.id, orderFormat.value);
                        cc_customer_design_attr cc_Customer_Design_Attr = new cc_customer_design_attr();
                        cc_Customer_Design_Attr.Id = orderFormat.id;
                        cc_Customer_Design_Attr.label = orderFormat.label;
                        cc_Customer_Design_Attr.name = orderFormat.name;
                        if (orderFormat.label.CompareTo("樘数")==0)
                        {
                            cc_Customer_Design_Attr.value = customerDesignData.count.ToString();
                        }
                        else
                        {
                            cc_Customer_Design_Attr.value = orderFormat.value;
                        }
                        if (orderFormat.label.CompareTo("总宽")==0)
                        {
                            // double.Parse uses the current culture and throws on a non-numeric
                            // value, which ends DoPrice before the view receives its lists.
                            customerDesignData.width = double.Parse(orderFormat.value);
                        }else if (orderFormat.label.CompareTo("总高") == 0)
                        {
                            customerDesignData.height = double.Parse(orderFormat.value);
                        }
                        customerDesignData.DesignAttrList.Add(cc_Customer_Design_Attr);
                    }
                    
                }
                customerDesignData.JsonContent = jsonData;

                string filePath_image = VirtualCCHelper.JsonFolderPath + "/"
                                    + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/"
                                    + item.MapName + ".png";
                // Reads the plain .png, not the "L.png" the send paths upload; a missing file
                // gives null image bytes.
                customerDesignData.ContentImage = LoadImage(filePath_image);
                customerDesignList.Add(customerDesignData);

                if (selectedMapInfosDic.ContainsKey(item))
                {
                    ProductInfoKS PK = selectedMapInfosDic[item];
                    productInfoKSList.Add(PK);
                }else
                {
                   
                    // A design with no product picked gets an empty ProductInfoKS, so
                    // productInfoKSList stays index-aligned with customerDesignList.
                    productInfoKSList.Add(new ProductInfoKS());
                }
              
            }
            view.customerDesignList = customerDesignList;
            view.productInfoKSList = productInfoKSList;

            view.FillUserInfo();
        }
        private void DoCancel()
        {
            this.DoClose();
        }

        /// <summary>
        /// Hides both the backdrop and the panel; OnEnable resets scriptId and addUserFlag the next
        /// time it is shown.
        /// </summary>
        private void DoClose()
        {
            Background.SetActive(false);
           
            gameObject.SetActive(false);
        }
        /// <summary>
        /// Returns silently, with no message, when there is no network, no product data, or an
        /// empty customer name or phone. The address may be empty.
        /// </summary>
        private void DoSend(bool isFactory = false)
        {
            if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
            {
                return;
            }
            if (VirtualCCHelper.ProductInfoData==null)
            {
                return;
            }
            if (inputFieldCustomName.text == null || inputFieldCustomName.text.Length < 1 ||
                inputFieldTelephone.text == null || inputFieldTelephone.text.Length < 1)
            {
                return;
            }

            string orderName = inputFieldCustomName.text + "-" + String.Format("{0:yyyy-MMdd-HHmmss}", DateTime.Now);

            // Each send gets its own header, which its local orders keep, so a later send changes
            // none of them.
            VirtualCCHelper.CustomerOrderData = new CustomerOrderData();
            // Post-increment: with orderID 5, this header gets id 5 and the counter moves on to 6.
            VirtualCCHelper.CustomerOrderData.id = VirtualCCHelper.orderID++;
            VirtualCCHelper.CustomerOrderData.guid = Guid.NewGuid().ToString();
            VirtualCCHelper.CustomerOrderData.agency_id = VirtualCCHelper.AgencyId;
            VirtualCCHelper.CustomerOrderData.customer_name = this.inputFieldCustomName.text;
            VirtualCCHelper.CustomerOrderData.customer_phone = this.inputFieldTelephone.text;
            VirtualCCHelper.CustomerOrderData.customer_addr = this.inputFieldAddress.text;
            VirtualCCHelper.CustomerOrderData.handler = VirtualCCHelper.Handler;
            VirtualCCHelper.ChoiceProduceID = scriptId;

            // The post is started and the panel closes at once; the reply is handled later in the
            // send callback.
            this.SendOrder(isFactory);
            this.DoCancel();
        }
        /// <summary>
        /// Picks the designs to send. Each design is matched to the first local order whose
        /// OrderName equals its MapName; designs already at SendSuccess are skipped, and designs
        /// with no record get a new UnSend one. With A sent, B failed and C new, B and C are sent
        /// and C gets a record. If none qualify, an order with an empty design list is still
        /// posted.
        /// </summary>
        private void SendOrder(bool isFactory = false)
        {
            List<MCCMapInfo> needSendMapInfos = new List<MCCMapInfo>();
            foreach (MCCMapInfo mapInfo in this.selectedMapInfos)
            {
                MCCOrderInfo orderInfo = null;
                foreach (var item in VirtualCCHelper.OrderDB.LocalOrderList)
                {
                    if (item.OrderName == mapInfo.MapName)
                    {
                        orderInfo = item;
                        break;
                    }
                }
                if (orderInfo != null)
                {
                    if (orderInfo.OrderStatus != CCOrderStatus.SendSuccess)
                    {
                        needSendMapInfos.Add(mapInfo);
                    }
                }
                else
                {
                    this.InitOrder(mapInfo);
                    needSendMapInfos.Add(mapInfo);
                }

            }
            if (!isFactory) {
                this.SendJson(needSendMapInfos);
            }
            else
            {
                this.SendJsonFactory(needSendMapInfos);
            }
            // Runs right after the post starts, so new UnSend records reach disk before any reply
            // arrives.
            this.SyncLocalData();
        }

        /// <summary>
        /// Creates a local UnSend record for a design that has none, linked to the current send's
        /// header, and writes the order store at once. A send with n new designs writes that file n
        /// times before SyncLocalData writes it again.
        /// </summary>
        private void InitOrder(MCCMapInfo mapInfo)
        {
           
            MCCOrderInfo orderInfo = new MCCOrderInfo();
            orderInfo.mapId = mapInfo.MapID;
            orderInfo.OrderName =mapInfo.MapName;
            orderInfo.OrderStatus = CCOrderStatus.UnSend;
            orderInfo.OrderTime =DateTime.Now.ToString();
            orderInfo.customerOrderData =VirtualCCHelper.CustomerOrderData;
            // Uses the same GuidString that the send paths put in customerDesignData.guid, so
            // reply entries keyed by that guid match this record.
            orderInfo.guid = mapInfo.GuidString;


            if (!VirtualCCHelper.OrderDB.LocalOrderList.Contains(orderInfo))
            {
                VirtualCCHelper.OrderDB.LocalOrderList.Add(orderInfo);
            }

            this.SyncOrder();
        }
        /// <summary>
        /// Returns the whole file as text. A missing file gives the literal "error"; any read
        /// failure is thrown to the caller.
        /// </summary>
        private string LoadFile(string fullPath)
        {

            FileInfo fileInfo = new FileInfo(fullPath);
            if (!fileInfo.Exists)
            {
                return "error";
            }
            StreamReader sr = null;
            sr = File.OpenText(fullPath);

            string input = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();

            return input;
        }
        /// <summary>
        /// Reads the whole file into one array with a single Read call; returns null when the file
        /// is missing.
        /// </summary>
        private byte[] LoadImage(string fullPath)
        {
            FileInfo fileInfo = new FileInfo(fullPath);
            if (!fileInfo.Exists)
            {
                
                return null;
            }

            FileStream fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read);
            fs.Seek(0, SeekOrigin.Begin);
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, (int)fs.Length);
            fs.Close();
            fs.Dispose();
            fs = null;
            return bytes;
        }

        /// <summary>
        /// Builds one design entry per design as DoPrice does, and also sets guid and location. It
        /// uploads each design's "L.png" and stores its URL, then writes a one-design snapshot per
        /// design before posting all designs together to JsonServerURL. Without a success reply
        /// only an error is logged, and records keep a status other than SendSuccess, so the next
        /// send includes them again.
        /// </summary>
        private void SendJson(List<MCCMapInfo> needSendMapInfos)
        {
            Debug.Log("Send To Agent");
            CustomerOrderMapper customerOrderMapper = new CustomerOrderMapper();
            // The timestamp is set on the shared header, so snapshots and the combined post carry
            // the same create_time.
            VirtualCCHelper.CustomerOrderData.create_time = DateTime.Now;
            customerOrderMapper.CustomerOrderData = VirtualCCHelper.CustomerOrderData;
            // The mapper's list is reused as a one-item list for each snapshot, while
            // customerDesignList gathers every design for the final post.
            customerOrderMapper.CustomerDesignList = new List<CustomerDesignData>();
            List<CustomerDesignData> customerDesignList = new List<CustomerDesignData>();
            foreach (var item in needSendMapInfos)
            {
                string filePath = VirtualCCHelper.JsonFolderPath + "/" 
                    + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/"
                    + item.MapName + "CCData";
                string jsonData = this.LoadFile(filePath);
                CustomerDesignData customerDesignData = new CustomerDesignData();
                customerDesignData.id = 10;
                customerDesignData.guid = item.GuidString;
                customerDesignData.count = countDic.ContainsKey(item) ? countDic[item] : 1;
                // Only the agent path sets location; the factory path leaves it unset.
                customerDesignData.location = item.location;

                if (otherInfoDic.ContainsKey(item))
                {
                    customerDesignData.note = otherInfoDic[item];
                }
                customerDesignData.DesignAttrList = new List<cc_customer_design_attr>();
                if (selectedMapInfosDic.ContainsKey(item))
                {
                    ProductInfoKS PK = selectedMapInfosDic[item];
                    customerDesignData.name = PK.Name;
                    customerDesignData.script_id = PK.Id;
                    foreach (var orderFormat in PK.OrderFormats)
                    {
                        Dictionary<int,string> pairs = new Dictionary<int, string>();
                        pairs.Add(orderFormat.id, orderFormat.value);
                        cc_customer_design_attr cc_Customer_Design_Attr = new cc_customer_design_attr();
                        cc_Customer_Design_Attr.Id = orderFormat.id;
                        cc_Customer_Design_Attr.label = orderFormat.label;
                        cc_Customer_Design_Attr.name = orderFormat.name;
                        if (orderFormat.label.CompareTo("樘数") == 0)
                        {
                            cc_Customer_Design_Attr.value = customerDesignData.count.ToString();
                        }
                        else
                        {
                            cc_Customer_Design_Attr.value = orderFormat.value;
                        }
                        // double.Parse throws on a non-numeric value and ends the whole send.
                        if (orderFormat.label.CompareTo("总宽") == 0)
                        {
                            customerDesignData.width = double.Parse(orderFormat.value);
                        }
                        else if (orderFormat.label.CompareTo("总高") == 0)
                        {
                            customerDesignData.height = double.Parse(orderFormat.value);
                        }
                        customerDesignData.DesignAttrList.Add(cc_Customer_Design_Attr);
                    }

                }
                customerDesignData.JsonContent = jsonData;

               var file = VirtualCCHelper.JsonFolderPath + "/" 
                    + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/"
                    + item.MapName + "L.png";
                var fileKeyName = item.MapName + "L.png";
                // For MapName "A" the remote key is SendMapsRemoteFolder + "/AL.png", and
                // thumb_url becomes FileUrlPrefix/SendMapsRemoteFolder/AL.png.
                OssApi.GetInstance().UploadFile(file, string.Format("{0}/{1}", VirtualCCHelper.SendMapsRemoteFolder, fileKeyName));
                customerDesignData.thumb_url = string.Format("{0}/{1}/{2}", OssApi.GetInstance().FileUrlPrefix, VirtualCCHelper.SendMapsRemoteFolder, fileKeyName);

               
                customerDesignList.Add(customerDesignData);

                // Clearing first makes each snapshot hold the header plus exactly this one design.
                customerOrderMapper.CustomerDesignList.Clear();
                customerOrderMapper.CustomerDesignList.Add(customerDesignData);
                string jsonMapper = JsonUtility.ToJson(customerOrderMapper);
                byte[] data = Encoding.UTF8.GetBytes(jsonMapper);
                // The name is joined without a separator, so OrderFolderPath must end with one for
                // the file to land inside that folder.
                var file_sendOrder = VirtualCCHelper.OrderFolderPath + item.MapName;
                // FileMode.Create replaces an older snapshot of the same design name.
                var fileStream_sendOrder = new FileStream(file_sendOrder, FileMode.Create);
                fileStream_sendOrder.Write(data, 0, data.Length);
                if (fileStream_sendOrder != null)
                {
                    fileStream_sendOrder.Close();
                }
            }
            // The full list replaces the one-item snapshot list, so the post carries every design.
            customerOrderMapper.CustomerDesignList = customerDesignList;
            string orderJson = JsonUtility.ToJson(customerOrderMapper);
            Debug.Log("send json=" + orderJson);

            byte[] postBytes = Encoding.UTF8.GetBytes(orderJson);

            // The reply string is parsed with JsonUtility into RtnJson; rtnInfo, custGuid and
            // custorderGuid drive the steps below.
            this.httpClient.BeginPostHttpContent(VirtualCCHelper.JsonServerURL, postBytes, delegate (string result)
            {
                Debug.Log("Result:" + result);
                RtnJson rtnJson = JsonUtility.FromJson<RtnJson>(result);

                // A substring test: any rtnInfo containing "success" counts as success.
                CCOrderStatus _status = rtnJson.rtnInfo.Contains("success")
                    ? CCOrderStatus.SendSuccess
                    : CCOrderStatus.SendFail;
                if (_status != CCOrderStatus.SendSuccess)
                {
                    Debug.LogError("发送失败：" + rtnJson.rtnInfo);
                    return;
                }

                rtnJson.custGuid.ForEach(x=> {
                    Debug.Log("MainGUID:"+ x.key+ "  order:" + x.value);
                });

                needSendMapInfos.ForEach(item=> {

                    // Only designs in this send are updated, each through the first local order
                    // whose OrderName equals its MapName.
                    MCCOrderInfo currentCCOrderInfo = VirtualCCHelper.OrderDB.LocalOrderList.Find(order => order.OrderName == item.MapName);
                    if (currentCCOrderInfo != null)
                    {
                        currentCCOrderInfo.OrderStatus = _status;
                        // Each local order's CCOrderID is looked up by its design guid, as
                        // CCChildOrderItem reads the reply; with no match it becomes an empty string.
                        RtnJsonItem _rtnOrderItem = rtnJson.custorderGuid.Find(order => order.key == currentCCOrderInfo.guid);
                        currentCCOrderInfo.CCOrderID = _rtnOrderItem != null ? _rtnOrderItem.value : string.Empty;
                    }

                });

                // The first custGuid entry is taken as the main order, and its key is checked
                // against stored main orders so a repeated reply adds no second entry.
                RtnJsonItem MainOrder = rtnJson.custGuid.FirstOrDefault();

                if (VirtualCCHelper.MainOrderDB!=null&& !VirtualCCHelper.MainOrderDB.LocalMainOrderList.Exists(item=>item.guid== MainOrder.key))
                {
                    // Built from the mapper, which by now holds the full design list, and given
                    // every guid pair from the reply.
                    MCCMainOrderItem _mMainOrderItem = new MCCMainOrderItem(customerOrderMapper);
                    _mMainOrderItem.orderID = MainOrder.value;
                    rtnJson.custorderGuid.ForEach(item =>
                    {
                        _mMainOrderItem.CustomerDesignGuidList.Add(item);
                    });
                    VirtualCCHelper.MainOrderDB.LocalMainOrderList.Add(_mMainOrderItem);
                }

                // Main orders are written before orders, and the signal fires last so listeners
                // see both files current.
                SyncMainOrder();
                SyncOrder();
                ProjectDataChangedSignal.Dispatch();
            });
        }

        /// <summary>
        /// Does the same as SendJson except for three points: it posts to JsonServerFactoryURL,
        /// leaves location unset and does not log the request body. Its reply handling updates
        /// local orders and the main order store in the same way.
        /// </summary>
        private void SendJsonFactory(List<MCCMapInfo> needSendMapInfos)
        {
            Debug.Log("Send To Factory");
            CustomerOrderMapper customerOrderMapper = new CustomerOrderMapper();
            VirtualCCHelper.CustomerOrderData.create_time = DateTime.Now;
            customerOrderMapper.CustomerOrderData = VirtualCCHelper.CustomerOrderData;
            customerOrderMapper.CustomerDesignList = new List<CustomerDesignData>();
            List<CustomerDesignData> customerDesignList = new List<CustomerDesignData>();
            foreach (var item in needSendMapInfos)
            {
                string filePath = VirtualCCHelper.JsonFolderPath + "/" 
                    + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/"
                    + item.MapName + "CCData";
                string jsonData = this.LoadFile(filePath);
                CustomerDesignData customerDesignData = new CustomerDesignData();
                customerDesignData.id = 10;
                customerDesignData.guid = item.GuidString;
                customerDesignData.count = countDic.ContainsKey(item) ? countDic[item] : 1;
                if (otherInfoDic.ContainsKey(item))
                {
                    customerDesignData.note = otherInfoDic[item];
                }

                customerDesignData.DesignAttrList = new List<cc_customer_design_attr>();
                if (selectedMapInfosDic.ContainsKey(item))
                {
                    ProductInfoKS PK = selectedMapInfosDic[item];
                    customerDesignData.name = PK.Name;
                    customerDesignData.script_id = PK.Id;
                    foreach (var orderFormat in PK.OrderFormats)
                    {
                        Dictionary<int, string> pairs = new Dictionary<int, string>();
                        pairs.Add(orderFormat.id, orderFormat.value);
                        cc_customer_design_attr cc_Customer_Design_Attr = new cc_customer_design_attr();
                        cc_Customer_Design_Attr.Id = orderFormat.id;
                        cc_Customer_Design_Attr.label = orderFormat.label;
                        cc_Customer_Design_Attr.name = orderFormat.name;
                        if (orderFormat.label.CompareTo("樘数") == 0)
                        {
                            cc_Customer_Design_Attr.value = customerDesignData.count.ToString();
                        }
                        else
                        {
                            cc_Customer_Design_Attr.value = orderFormat.value;
                        }
                        if (orderFormat.label.CompareTo("总宽") == 0)
                        {
                            customerDesignData.width = double.Parse(orderFormat.value);
                        }
                        else if (orderFormat.label.CompareTo("总高") == 0)
                        {
                            customerDesignData.height = double.Parse(orderFormat.value);
                        }
                        customerDesignData.DesignAttrList.Add(cc_Customer_Design_Attr);
                    }

                }
                customerDesignData.JsonContent = jsonData;

                var file = VirtualCCHelper.JsonFolderPath + "/" 
                    + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/"
                    + item.MapName + "L.png";
                var fileKeyName = item.MapName + "L.png";
                // Uploads the same "L.png" under the same remote key as the agent path, so both
                // endpoints get matching thumb_url values.
                OssApi.GetInstance().UploadFile(file, string.Format("{0}/{1}", VirtualCCHelper.SendMapsRemoteFolder, fileKeyName));
                customerDesignData.thumb_url = string.Format("{0}/{1}/{2}", OssApi.GetInstance().FileUrlPrefix, VirtualCCHelper.SendMapsRemoteFolder, fileKeyName);

                customerDesignList.Add(customerDesignData);

                customerOrderMapper.CustomerDesignList.Clear();
                customerOrderMapper.CustomerDesignList.Add(customerDesignData);
                string jsonMapper = JsonUtility.ToJson(customerOrderMapper);
                byte[] data = Encoding.UTF8.GetBytes(jsonMapper);
                // As in the agent path, this overwrites the same per-design snapshot file.
                var file_sendOrder = VirtualCCHelper.OrderFolderPath + item.MapName;
                var fileStream_sendOrder = new FileStream(file_sendOrder, FileMode.Create);
                fileStream_sendOrder.Write(data, 0, data.Length);
                if (fileStream_sendOrder != null)
                {
                    fileStream_sendOrder.Close();
                }
            }
            customerOrderMapper.CustomerDesignList = customerDesignList;
            string orderJson = JsonUtility.ToJson(customerOrderMapper);
            byte[] postBytes = Encoding.UTF8.GetBytes(orderJson);
            this.httpClient.BeginPostHttpContent(VirtualCCHelper.JsonServerFactoryURL, postBytes, delegate (string result)
            {
                Debug.Log("Result:" + result);
                RtnJson rtnJson = JsonUtility.FromJson<RtnJson>(result);

                CCOrderStatus _status = rtnJson.rtnInfo.Contains("success")
                    ? CCOrderStatus.SendSuccess
                    : CCOrderStatus.SendFail;
                if (_status != CCOrderStatus.SendSuccess)
                {
                    Debug.LogError("发送失败：" + rtnJson.rtnInfo);
                    return;
                }
                rtnJson.custGuid.ForEach(x => {
                    Debug.Log("MainGUID:" + x.key + "  order:" + x.value);
                });
                needSendMapInfos.ForEach(item => {

                    MCCOrderInfo currentCCOrderInfo = VirtualCCHelper.OrderDB.LocalOrderList.Find(order => order.OrderName == item.MapName);
                    if (currentCCOrderInfo != null)
                    {
                        currentCCOrderInfo.OrderStatus = _status;
                        RtnJsonItem _rtnOrderItem = rtnJson.custorderGuid.Find(order => order.key == currentCCOrderInfo.guid);
                        currentCCOrderInfo.CCOrderID = _rtnOrderItem != null ? _rtnOrderItem.value : string.Empty;
                    }

                });

                // Like the agent path, the first custGuid entry is the main order key checked for
                // duplicates.
                RtnJsonItem MainOrder = rtnJson.custGuid.FirstOrDefault();
                if (VirtualCCHelper.MainOrderDB != null && !VirtualCCHelper.MainOrderDB.LocalMainOrderList.Exists(item => item.guid == MainOrder.key))
                {
                    MCCMainOrderItem _mMainOrderItem = new MCCMainOrderItem(customerOrderMapper);
                    _mMainOrderItem.orderID = MainOrder.value;
                    rtnJson.custorderGuid.ForEach(item =>
                    {
                        _mMainOrderItem.CustomerDesignGuidList.Add(item);
                    });
                    VirtualCCHelper.MainOrderDB.LocalMainOrderList.Add(_mMainOrderItem);
                }

                SyncMainOrder();
                SyncOrder();
                ProjectDataChangedSignal.Dispatch();
            });
        }

        /// <summary>
        /// Serializes with Newtonsoft, which also includes public properties, while the send paths
        /// use JsonUtility, which handles only serializable fields, so the two bodies can differ.
        /// </summary>
        public void RequestJson(CustomerOrderMapper customerOrderMapper)
        {

            string jsonData = JsonConvert.SerializeObject(customerOrderMapper);
            Debug.Log("RequestJson=" + jsonData);
            StartCoroutine(SendRequest(jsonData));


        }

        /// <summary>
        /// Posts the body as raw JSON to the factory URL in a coroutine, so it needs this object
        /// active. It waits up to 3 seconds and only logs the outcome; no local order or store is
        /// changed.
        /// </summary>
        private IEnumerator SendRequest(string postData)
        {
            using (UnityWebRequest www = new UnityWebRequest(VirtualCCHelper.JsonServerFactoryURL, "POST"))
            {
                byte[] postBytes = Encoding.UTF8.GetBytes(postData);//把数据转换为byte数组
                www.uploadHandler = new UploadHandlerRaw(postBytes);
                www.downloadHandler = new DownloadHandlerBuffer();
                www.SetRequestHeader("Content-Type", "application/json");
                www.timeout = 3;
                yield return www.SendWebRequest();
                if (www.isHttpError || www.isNetworkError)
                {
                    Debug.LogError(www.error);
                }
                else
                {
                    Debug.Log("results=" + www.downloadHandler.text);
                    // A 200 reply logs the body again; other non-error codes are logged once,
                    // above.
                    if (www.responseCode == 200)
                    {
                        Debug.Log(www.downloadHandler.text);
                    }
                }
            }
        }

        /// <summary>
        /// Only builds the request. The caller must send it, and OnRequestFinish receives the
        /// outcome; the timeout is 3 seconds.
        /// </summary>
        public static HTTPRequest Request_PostOrderToCCDesignVersion(CustomerOrderMapper customerOrderMapper, OnRequestFinishedDelegate OnRequestFinish)
        {
            HTTPRequest request = new HTTPRequest(new Uri(VirtualCCHelper.JsonServerFactoryURL), HTTPMethods.Post, OnRequestFinish);
            request.SetHeader("Content-Type", "application/json; charset=UTF-8");
            string postData = Newtonsoft.Json.JsonConvert.SerializeObject(customerOrderMapper);
            Debug.Log(postData);
            request.RawData = System.Text.Encoding.Default.GetBytes(postData);

            request.Timeout = TimeSpan.FromSeconds(3);

            return request;
        }
        /// <summary>
        /// Overwrites the main order file with a full JSON snapshot of MainOrderDB; FileMode.Create
        /// truncates the old content first.
        /// </summary>
        private void SyncMainOrder()
        {
            if (VirtualCCHelper.MainOrderDB != null)
            {
                string jsonString = JsonUtility.ToJson(VirtualCCHelper.MainOrderDB);
                var file = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMainOrderInfoFileName;
                var fileStream = new FileStream(file, FileMode.Create);
                byte[] data = Encoding.UTF8.GetBytes(jsonString);
                fileStream.Write(data, 0, data.Length);

                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }
        /// <summary>
        /// Writes a full snapshot of each local store. The two category stores use their own sync
        /// methods; the others are rewritten here through FileMode.Create.
        /// </summary>
        private void SyncLocalData()
        {
            SyncProduce();
            SyncUser();
            SyncOrder();
            SyncMap();
            SyncProductCategory();
            SyncProjectCategory();
        }
        /// <summary>
        /// Rewrites the product file from ProductInfoData; nothing is written while it is null.
        /// </summary>
        private void SyncProduce()
        {
            if (VirtualCCHelper.ProductInfoData != null)
            {
                string jsonString = JsonUtility.ToJson(VirtualCCHelper.ProductInfoData);
                var file = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalProduceFileName;
                var fileStream = new FileStream(file, FileMode.Create);
                byte[] data = Encoding.UTF8.GetBytes(jsonString);
                fileStream.Write(data, 0, data.Length);

                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }
        /// <summary>
        /// Rewrites the user file from UserDB; nothing is written while it is null.
        /// </summary>
        private void SyncUser()
        {
            if (VirtualCCHelper.UserDB != null)
            {
                string jsonString = JsonUtility.ToJson(VirtualCCHelper.UserDB);
                var file = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalUserFileName;
                var fileStream = new FileStream(file, FileMode.Create);
                byte[] data = Encoding.UTF8.GetBytes(jsonString);
                fileStream.Write(data, 0, data.Length);

                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Rewrites the order file from OrderDB. InitOrder, SyncLocalData and the send callbacks
        /// all call it, so it runs several times per send.
        /// </summary>
        private void SyncOrder()
        {
            if (VirtualCCHelper.OrderDB != null)
            {
                string jsonString = JsonUtility.ToJson(VirtualCCHelper.OrderDB);
                var file = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalOrderInfoFileName;
                var fileStream = new FileStream(file, FileMode.Create);
                byte[] data = Encoding.UTF8.GetBytes(jsonString);
                fileStream.Write(data, 0, data.Length);

                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Writes MapDB's JSON to the map file under the UserDB null check.
        /// </summary>
        private void SyncMap()
        {
            if (VirtualCCHelper.UserDB != null)
            {
                string jsonString = JsonUtility.ToJson(VirtualCCHelper.MapDB);
                var file = VirtualCCHelper.ConfigFolderPath + VirtualCCHelper.LocalMapFileName;
                var fileStream = new FileStream(file, FileMode.Create);
                byte[] data = Encoding.UTF8.GetBytes(jsonString);
                fileStream.Write(data, 0, data.Length);

                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }
        private void SyncProductCategory()
        {
            if (VirtualCCHelper.ProductCategoryInfoData != null)
            {
                VirtualCCHelper.ProductCategoryInfoData.SyncProductCategory();
            }
        }
        private void SyncProjectCategory()
        {
            if (VirtualCCHelper.ProjectCategoryInfoData != null)
            {
                VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();
            }
        }

        /// <summary>
        /// Runs on each showing, so the confirmed-pick flag and scriptId start fresh every time the
        /// panel opens.
        /// </summary>
        private void OnEnable()
        {
            addUserFlag = true;
            scriptId = 0;
        }
        /// <summary>
        /// Rebuilds one detail row per selected design; the edit dictionaries below are keyed by
        /// the design and are not cleared, so old edits carry over to designs shown
        /// again.
        /// </summary>
        private void InitProduce()
        {

            // Old rows are queued for destruction and removed at the end of the frame.
            for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(TargetGroup.transform.GetChild(i).gameObject);
            }
            // Frees assets no longer referenced and forces a full collection on every rebuild,
            // which can stall a frame.
            Resources.UnloadUnusedAssets();
            GC.Collect();
            int seq = 0;
            foreach (MCCMapInfo mapInfo in this.selectedMapInfos)
            {
                GameObject detailItem = UnityEngine.Object.Instantiate(_itemPrefab) as GameObject;
                // Rows are named Item-0, Item-1 and so on, in selectedMapInfos order.
                detailItem.name = "Item-" + seq;
                detailItem.transform.SetParent(this.TargetGroup.transform);
                detailItem.transform.localScale = Vector3.one;

                var orderDesignView = detailItem.GetComponent<CCOrderDetailItemView>();
                // Each handler captures its own mapInfo. Remove-then-Add replaces any older entry,
                // so the row's latest value wins.
                orderDesignView.onProductInfoKSChanged += (ProductInfoKS productInfoKS) =>
                {
                    if (selectedMapInfosDic.ContainsKey(mapInfo))
                    {
                        selectedMapInfosDic.Remove(mapInfo);
                    }
                    selectedMapInfosDic.Add(mapInfo, productInfoKS);

                };

                orderDesignView.onCountChanged += (int count) =>
                {

                    if (countDic.ContainsKey(mapInfo))
                    {
                        countDic.Remove(mapInfo);
                    }
                    countDic.Add(mapInfo, count);
                };

                orderDesignView.onOtherInfoChanged += (string otherInfo) =>
                {
                    if (otherInfoDic.ContainsKey(mapInfo))
                    {
                        otherInfoDic.Remove(mapInfo);
                    }
                    otherInfoDic.Add(mapInfo, otherInfo);
                };
                // Handlers are attached before initItem, so any event it raises during setup is
                // already recorded.
                orderDesignView.initItem(mapInfo);
                seq++;
            }

        }

        /// <summary>
        /// Public so a UI button can call it; it only shows the order list view.
        /// </summary>
        public void onOrderListButtonClicked()
        {
            orderListViewGameObject.SetActive(true);
        }
    }
}
