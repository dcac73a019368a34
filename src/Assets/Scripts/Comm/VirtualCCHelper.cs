/*
 * Holds the app's process-wide state as static fields: server endpoints, scene object registries,
 * the drawing-relation tree, cached data tables, and fixed profile sizes in metres and
 * millimetres. It also supplies geometry, rounding, lookup and request-building helpers that read
 * that state. Scene objects are registered in two dictionaries, one from GameObject to CCBase and
 * one from integer ID to CCBase. The ID and GameObject lookups join through the shared CCBase
 * instance, so both maps must be kept in step. Endpoint properties are rebuilt from ServerIP and
 * ServerName on every read, and the BestHTTP request builders expect AdminAccess_token and
 * DomainID to be filled before they run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Net;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BestHTTP;
using Assets.Scripts.Views;
using Assets.Scripts.Interface;
using TorleRo;
using Assets.Scripts.Models;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// Static class, so every field below is shared by the whole process and starts from its
    /// initializer value at each launch; nothing here resets them.
    /// </summary>
    public static class VirtualCCHelper
    {
        public static List<DesignCatelogDataForMob> DesignCatelogDataList;

        //设计库数据
        public static List<DesignDataForMob> DesignDataList;

        public static Registers SpaceRegisters;

        /// <summary>
        /// Last touched scene object; GetCurrentTouch reads it and redirects side-bar children to
        /// their parent.
        /// </summary>
        public static GameObject CurrentGameObject = null;

        /// <summary>
        /// 最上层文件夹article_maker
        /// </summary>
        public static string RootFolderPath;

        /// <summary>
        /// 放置Json的文件夹路径
        /// </summary>
        public static string JsonFolderPath;

        /// <summary>
        /// Json文件名称
        /// </summary>
        public static string JsonFileName;

        public static string OrderFolderPath;

        public static string ConfigFolderPath;

        public static string RegisterId;

        public static List<cc_design_mobile> RemoteData;

        public static string WebFX = "http://www.sales-site.example/mobilecc.html";

        public static string WebZC = "http://vip.account-center.example/web/sp/register-cc/dist/#/register?type=2";

        /// <summary>
        /// 保存场景中GameObject和CCBase脚本
        /// </summary>
        public static Dictionary<GameObject, CCBase> ObjectScript = new Dictionary<GameObject, CCBase>();

        /// <summary>
        /// 保存场景中GameObject的ID和CCBase脚本
        /// </summary>
        public static Dictionary<int, CCBase> ReleationMap = new Dictionary<int, CCBase>();

        /// <summary>
        /// 画图层次关系树
        /// </summary>
        public static BoTree<int> DrawTree = new BoTree<int>();

        /// <summary>
        /// 默认节点
        /// </summary>
        public static GameObject RootGroupObject = null;
        public static GameObject EventObject = null;
        public static GameObject UGUIObject = null;
        public static GameObject BackgroundObject = null;
        public static GameObject VAncillaryLineObject = null;
        public static GameObject HAncillaryLineObject = null;
        public static GameObject TotalCameraObject = null;
        public static GameObject TDCameraObject = null;
        public static GameObject CaptureCameraObject = null;
        /// <summary>
        /// This field has the same name as its type, so C# still lets EventSystem.current in
        /// IsOnUGUI reach UnityEngine's static property rather than a member of this field.
        /// </summary>
        public static EventSystem EventSystem = null;
        public static GraphicRaycaster GraphicRaycaster = null;
        public static CCCenterView ccCenterView = null;

        /// <summary>
        /// 当前场景中存在的各个图层的关系
        /// </summary>
        public static ShowMode MCCShowMode = ShowMode.None;

        /// <summary>
        /// RGBA in the 0–1 range: full red, 0.42 green, no blue, opaque. UnSelectColor below is
        /// opaque black.
        /// </summary>
        public static Color SelectColor = new Color(1, 0.42f, 0, 1.0f);
        public static Color UnSelectColor = new Color(0, 0, 0, 1.0f);

        public static string LocalLanguage = "Chinese";

        public static bool IsSyncServerData = false;

        public static int SyncServerLoadingValue = 0;

        /// <summary>
        /// Host used by every endpoint property that appends port 8089 and ServerName. The getters
        /// concatenate on each read, so reassigning this field at run time retargets all of them on
        /// the next access.
        /// </summary>
        public static string ServerIP = "minit001.sales-site.example";

        /// <summary>
        /// Path segment inserted after the port in the same endpoint properties.
        /// </summary>
        public static string ServerName = "Wincc_zhucekongjian024";

        public static bool LoadProductFlag = false;

        public static bool AutoAdsorptive = true;

        #region kshow项目所需数据 add 20181018

        //用户中心 API URL
        public static string UCenterApiWeb = "https://ucenter.account-center.example";
        //ERP地址
        public static string ErpApiWeb = "http://sunr.sales-site.example";

        //ucenter获取token的ID,Secret,access_token
        public static string AccessToken_ID = "YOUR_ACCESS_TOKEN_ID";
        public static string AccessToken_Secret = "YOUR_ACCESS_TOKEN_SECRET";
        /// <summary>
        /// Starts empty; no member of this class writes it.
        /// </summary>
        public static string Access_token = string.Empty;
        //后台网站ID
        public static string AppID = "YOUR_APP_ID";
        /// <summary>
        /// Concatenated unquoted into the GraphQL text by Request_Space, so it must hold the domain
        /// ID before that builder runs.
        /// </summary>
        public static string DomainID = string.Empty;
        #endregion

        //新的ServerURL
        public static string GetVersionServerURL = "http://update-bucket.example/MobileCCVersion/Update_MobileCCSVThree.json";

        public static string Client_id = "YOUR_CLIENT_ID";
        public static string Client_secret = "YOUR_CLIENT_SECRET";
        public static string AdminUserName = "admin@account-center.example";
        public static string AdminPasswd = "YOUR_ADMIN_PASSWORD";
        /// <summary>
        /// Both space-query builders format this into SpaceURL. No member of this class stores a
        /// token here, so the caller must set it before building those requests.
        /// </summary>
        public static string AdminAccess_token = string.Empty;
        /// <summary>
        /// Gets the access token URL.
        /// </summary>
        /// <value>The access token URL.</value>
        public static string GetAccessToken
        {
            // Rebuilt from UCenterApiWeb on each read, so reassigning that field retargets the
            // token request.
            get
            {
                return UCenterApiWeb + "/api/oauth/accessToken";
            }
        }

        public static string GetDomainID
        {
            get
            {
                // The caller fills {0} with an access token through string.Format.
                return UCenterApiWeb + "/api/user/domain?access_token={0}";
            }
        }

        public static string GetColor
        {
            get
            {
                // Three placeholders filled in order: access token, app ID and domain ID.
                return ErpApiWeb + "/api/sunroom/colorcard?access_token={0}&app_id={1}&domain_id={2}";
            }
        }

        public static string RalmeRelUrl = "http://dc.data-hub.example/";

        public static string LoginToCC
        {
            get
            {
                // The placeholders are name, password and cmcode. Nothing here escapes them, so
                // the caller must encode them for a query string.
                return "http://" + ServerIP + ":8089/" + ServerName + "/api/Users/AuthenticateUserForMobileCC?name={0}&password={1}&cmcode={2}";
            }
        }

        public static string LoginToCCold
        {
            get
            {
                // Takes the same three parameters as LoginToCC, sent to a different action.
                return "http://" + ServerIP + ":8089/" + ServerName + "/api/Users/AuthenticateUser?name={0}&password={1}&cmcode={2}";
            }
        }

        /// <summary>
        /// Gets the get product UR.
        /// </summary>
        /// <value>The get product UR.</value>
        public static string GetProductURL
        {
            get
            {
                // Factory users get the whole product list; everyone else gets the agency route.
                // AgencyId is read when this property is read, so it must already be set before
                // the URL is built.
                if (IsFactoryUser)
                {
                    return "http://" + ServerIP + ":8089/" + ServerName + "/api/product/getproductlist";
                }
                else
                {
                    return "http://" + ServerIP + ":8089/" + ServerName + "/api/product/byagent/" + VirtualCCHelper.AgencyId;
                }
            }
        }

        /// <summary>
        /// Gets the JSON server UR.
        /// </summary>
        /// <value>The JSO n server UR.</value>
        public static string JsonServerURL
        {
            get
            {
                return "http://" + ServerIP + ":8089/" + ServerName + "/api/OrderFromForKS/PostPendingOrderbyKS";
            }
        }

        public static string JsonServerFactoryURL
        {
            get
            {
                return "http://" + ServerIP + ":8089/" + ServerName + "/api/OrderFromForKS/PostPendingOrderByScan";
            }
        }

        /// <summary>
        /// Gets the get order group image UR.
        /// </summary>
        /// <value>The get order group image UR.</value>
        public static string GetOrderGroupImageURL
        {
            get
            {
                // {0} receives the ids query value.
                return "http://" + ServerIP + ":8089/" + ServerName + "/api/OrderFromForKS/GetOrderGroupImage?ids={0}";
            }
        }

        public static string GetAgentPriceURL
        {
            get
            {
                // Two path placeholders, filled in order by the caller.
                return "http://" + ServerIP + ":8089/" + ServerName + "/api/consumer/script/{0}/money/by/{1}";
            }
        }

        public static string GetOrderStatusURL
        {
            get
            {
                return "http://" + ServerIP + ":8089/" + ServerName + "/api/OrderFromForKS/GetOrderStatus?ids={0}";
            }
        }

        public static string PostCCDesignMobileURL
        {
            get
            {
                return "http://" + ServerIP + ":8089/" + ServerName + "/api/CCDesignMobile/Postcc_design_mobile";
            }
        }

        public static string DelCCDesignMobileURL
        {
            get
            {
                // {0} is the id of the design record to delete.
                return "http://" + ServerIP + ":8089/" + ServerName + "/api/CCDesignMobile/Deletecc_design_mobile?id={0}";
            }
        }

        public static string GetDesignMobileURL
        {
            get
            {
                return "http://" + ServerIP + ":8089/" + ServerName + "/api/CCDesignMobile/GetDesignMobile";
            }
        }

        public static string GetDesignlistURL
        {
            get
            {
                return "http://" + ServerIP + ":8089/" + ServerName + "/api/designlibrary/getdesignlist";
            }
        }

        public static string GetDesignCateLogURL
        {
            get
            {
                return "http://" + ServerIP + ":8089/" + ServerName + "/api/designlibrary/getdesigncatelog";
            }
        }

        public static string GetRegisterDataURL
        {
            get
            {
                // RalmeRelUrl already ends with a slash, so no separator is added here; {0} takes
                // the register ID.
                return VirtualCCHelper.RalmeRelUrl + "api/zenravan-service/public/api/register/{0}/register";
            }
        }

        public static string SpaceURL
        {
            get
            {
                // Fixed GraphQL endpoint that does not derive from ServerIP. Both space builders
                // put AdminAccess_token into {0}.
                return "http://api.data-hub.example/graphql?access_token={0}";
            }
        }

        //HTTP请求拿到ADmin用户的Access_token
        public static BestHTTP.HTTPRequest Request_AdminAccessToken(OnRequestFinishedDelegate OnRequestFinish, BestHTTP.HTTPMethods methods)
        {
            // This method only builds the request. The caller must send it, and OnRequestFinish
            // then receives the outcome.
            string url = VirtualCCHelper.GetAccessToken;
            HTTPRequest httpRequest = new HTTPRequest(new Uri(url), BestHTTP.HTTPMethods.Post, OnRequestFinish);
            httpRequest.SetHeader("Content-Type", "application/json; charset=UTF-8");
            httpRequest.AddField("client_id", VirtualCCHelper.Client_id);
            httpRequest.AddField("client_secret", VirtualCCHelper.Client_secret);
            // Uses a password grant with the static admin account fields. The token in the reply
            // is not stored by this method, so the callback has to save it wherever later requests
            // expect it.
            httpRequest.AddField("grant_type", "password");
            httpRequest.AddField("username", VirtualCCHelper.AdminUserName);
            httpRequest.AddField("password", VirtualCCHelper.AdminPasswd);
            // After three seconds BestHTTP ends the request as timed out and still calls
            // OnRequestFinish, so the handler must not assume a response is present.
            httpRequest.Timeout = TimeSpan.FromSeconds(3);
            return httpRequest;
        }
        //拿到单个空间信息数据
        public static BestHTTP.HTTPRequest Request_Space(OnRequestFinishedDelegate OnRequestFinish, BestHTTP.HTTPMethods methods)
        {
            // Reflection over RegisterData's public properties supplies the GraphQL selection set.
            // Adding or renaming a property there changes the fields requested, and each one must
            // exist in the server schema. .NET does not guarantee the order of GetProperties.
            IEnumerable<string> RealName = typeof(RegisterData).GetProperties().Select(x => x.Name);
            // DomainID and the constant register_type 2 are concatenated unquoted. With DomainID 7
            // and properties P and Q, the text becomes query fetchRegister {
            // register(domain_id:7,register_type:2) { P Q}}.
            var queryStr = "query fetchRegister { " + " register(domain_id:" + VirtualCCHelper.DomainID +
                            ",register_type:" + 2 + ") { " + string.Join(" ", RealName.ToList().ToArray()) + "}}";

            // The admin token travels in the URL, so it must be obtained before this builder runs.
            var url = string.Format(VirtualCCHelper.SpaceURL, VirtualCCHelper.AdminAccess_token);

            HTTPRequest httpRequest = new HTTPRequest(new Uri(url), BestHTTP.HTTPMethods.Post, OnRequestFinish);
            httpRequest.SetHeader("Content-Type", "application/json; charset=UTF-8");
            // The whole query goes in a single form field named query.
            httpRequest.AddField("query", queryStr);
            httpRequest.Timeout = TimeSpan.FromSeconds(3);
            return httpRequest;
        }

        //拿到多户型数据
        public static BestHTTP.HTTPRequest Request_AllSpaceInfo(string domainIDs, OnRequestFinishedDelegate OnRequestFinish, BestHTTP.HTTPMethods methods)
        {
            // Builds the same reflected selection set as Request_Space, here nested under data.
            IEnumerable<string> RealName = typeof(RegisterData).GetProperties().Select(x => x.Name);
            // domainIDs is inserted verbatim between the parentheses, so the caller must supply a
            // GraphQL literal such as [3,5]. The reply also asks for pagination total next to the
            // rows.
            var queryStr = "query fetchRegister { " + " registers (domain_ids:" + domainIDs + ") { pagination{total} data {" + string.Join(" ", RealName.ToList().ToArray()) + "}}}";
            // Logs the full query text on every call.
            Debug.Log("query:" + queryStr);
            var url = string.Format(VirtualCCHelper.SpaceURL, VirtualCCHelper.AdminAccess_token);
            HTTPRequest httpRequest = new HTTPRequest(new Uri(url), BestHTTP.HTTPMethods.Post, OnRequestFinish);
            httpRequest.SetHeader("Content-Type", "application/json; charset=UTF-8");
            httpRequest.AddField("query", queryStr);
            httpRequest.Timeout = TimeSpan.FromSeconds(3);
            return httpRequest;
        }

        /// <summary>
        /// Format strings that match the two rounding precisions. 0.## prints at most two decimals
        /// and drops trailing zeros, so 3 gives "3" and 1200.5 gives "1200.5". #0.00000 always
        /// prints five decimals, so 0.12 gives "0.12000".
        /// </summary>
        public static string MMAccuracy = "0.##";

        public static string MAccuracy = "#0.00000";

        public static int PixelThreshold = 2;

        public static CommandType CmdType = CommandType.None;

        public static string deviceName;

        public static bool isIphoneX;

        public static bool IsLoadCCServerMap = false;

        /// <summary>
        /// Texture cache keyed by int; this class never removes entries.
        /// </summary>
        public static Dictionary<int, Texture> TextureDicDB = new Dictionary<int, Texture>();

        public static MCCProductCategoryInfoData ProductCategoryInfoData;

        public static MCCProductCategoryInfo currentProductCategory;

        public static MCCProjectCategoryInfoData ProjectCategoryInfoData;

        public static MCCProjectCategoryInfo currentProjectCategory;

        public static ProductInfoData ProductInfoData;

        public static UserDB UserDB;

        public static MCCOrderDB OrderDB;

        public static MCCMainOrderDB MainOrderDB;

        public static MCCMapDB MapDB;

        public static MCCSettingDB SettingDB;

        public static FactoryMaps FactoryMaps;

        public static JsonERPColor CurrentERPColorData;

        public static string ExportPort = "9527";

        public static float ULength = 0.6f;

        public static float VLength = 0.6f;

        public static string LoadMapName;

        /// <summary>
        /// This metre/millimetre pair, like the pairs below, is stored as two independent fields.
        /// Changing one does not update the other, so both must be edited together (0.12 m ↔ 120
        /// mm).
        /// </summary>
        public static float SunHouseSquareTubeWidthM = 0.12f;

        public static float SunHouseSquareTubeWidthMM = 120f;

        public static string ExportMode = "fbx";

        public static string ExportName;

        public static string ExportPath;

        public static string ExportCCCmdPath;

        public static string UserName;

        public static string Handler;

        public static int AgencyId;

        public static string Role;

        public static string FactoryName;

        public static float AncillaryThreshold = 30.0f;

        public static bool DragMode = true;

        /// <summary>
        /// Untyped lists for undo and redo; this class only creates them, so the element types and
        /// the push/pop order are defined by their users.
        /// </summary>
        public static ArrayList undoList = new ArrayList();

        public static ArrayList redoList = new ArrayList();

        public static bool TBOribitEnable = true;

        public static bool LoadCorner = false;

        public static CustomerOrderData CustomerOrderData;

        /// <summary>
        /// The main GU.
        /// </summary>
        public static GameObject MainGUI;

        public static GameObject ConfirmGUI;

        public static GameObject SignatureGUI;

        public static Material ProfileMat;

        public static Material TwoDMat;

        public static Material ThreeDMat;

        public static ParaConfigStruct ParaConfig = new ParaConfigStruct();

        public static List<int> filterIds = new List<int>();

        public static string filterStr = string.Empty;

        public static string TargetScheme = "cc://";

        public static int type = 1;

        /// <summary>
        /// A tolerance for float comparisons made elsewhere. The geometry helpers in this class use
        /// float.Epsilon or exact equality instead.
        /// </summary>
        public static float FloatEpsilon = 0.00001f;

        public static GameObject CurrentJoinBarCorner;

        public static int CurrentLoadMapMode = 0;

        /// <summary>
        /// Switches GetProductURL between the full product list and the agency list.
        /// </summary>
        public static bool IsFactoryUser = false;

        public static bool IsSunHouse = false;

        /// <summary>
        /// Static initializers run top to bottom, so this field must stay above DefaultProductName,
        /// which copies its value once when the type is initialized. Reassigning it later does not
        /// change DefaultProductName.
        /// </summary>
        public static string FactoryMapsName = "FactoryMaps";

        // 扫码时查找图纸的默认分类，即厂家图库
        public static string DefaultProductName = FactoryMapsName;

        public static bool IsSend = false;

        public static bool KJLData = false;

        public static string KJLDataPath = string.Empty;

        /// <summary>
        /// AddDownFile checks remote existence under this folder, whatever folder path it is given
        /// for the list entries.
        /// </summary>
        public static string FactorRemoteFolder = "MobileCC/Maps/xge";

        public static string SendMapsRemoteFolder = "MobileCC/SendMaps";

        public static bool MainItemSelectMode = false;

        #region 本地数据库相关参数 add 20180918

        //保存生产Json table name
        public static string LocalProduceFileName = "ProduceJson";

        //保存用户信息 Json table name
        public static string LocalUserFileName = "UserJson";

        //保存产品信息列表 Json table name
        public static string LocalOrderInfoFileName = "OrderInfoJson";

        //保存整单产品信息列表 Json table name
        public static string LocalMainOrderInfoFileName = "MainOrderInfoJson";

        //保存地图文件 Json table name
        public static string LocalMapFileName = "MapJson";

        //保存商品分类列表 Json table name
        public static string LocalProductCategoryFileName = "CategoryJson";

        //保存项目分类列表 Json table name
        public static string LocalProjectCategoryFileName = "ProjectCategoryJson";

        //保存Setting分类列表 Json table name
        public static string LocalSettingFileName = "SettingJson";

        //保存FactoryMaps列表 Json table name
        public static string LocalFactoryMapsFileName = "FactoryMapsJson";

        //保存ERP颜色表列表 Json table name 
        public static string LocalERPColorFileName = "ColorJson";

        //是否保存记录到本地 Json table name
        public static bool SaveToLocalDB = true;

        #endregion

        public static int orderID = 1;

        public static int ChoiceProduceID = 0;

        /// <summary>
        /// 外框宽度
        /// </summary>
        public static float LinerWidth = 0.01f;

        /// <summary>
        /// 外框半宽
        /// </summary>
        public static float HalfLinerWidth = 0.5f * LinerWidth;

        /// <summary>
        /// Frame, mullion and leaf profile widths in metres.
        /// </summary>
        public static float _frameWidthM = 0.041f;

        public static float _mullionWidthM = 0.054f;

        public static float _leafWidthM = 0.054f;

        public static float LinePressingWidthM = 0.02f;

        public static float LinePressingWidthMM = 20f;

        public static float LockHalfWidthM = 0.018f;

        public static float LockHalfWidthMM = 18f;

        /// <summary>
        /// Pairs with LockhalfLengthMM, whose name is cased differently.
        /// </summary>
        public static float LockHalfLengthM = 0.08f;

        public static float LockhalfLengthMM = 80f;

        public static float HingeHalfWidthM = 0.01f;

        public static float HingeHalfWidthMM = 10f;

        public static float HingeHalfLengthM = 0.04f;

        public static float HingehalfLengthMM = 40f;

        public static float JoinBarWidthM = 0.055f;

        public static float JoinBarWidthMM = 55f;

        public static float AroundCornerHeadWidthM = 0.1f;

        public static float AroundCornerHeadWidthMM = 100f;

        public static float AroundCornerSideWidthM = 0.1f;

        public static float AroundCornerSideWidthMM = 100f;

        /// <summary>
        /// Sizes used for info labels, in scene units.
        /// </summary>
        public static float InfoLabelBase = 0.1f;

        public static float InfoLabelWidth = 0.05f;

        public static float InfoLabelTextWidth = 0.3f;

        public static float InfoLabelLineWidth = 0.01f;
        #region UTIL
        /// <summary>
        /// 从本地文件路径加载文本
        /// </summary>
        public static string LoadFile(string fullPath)
        {
            // A missing file returns the literal word error instead of throwing, so callers
            // compare the result against that word. A file whose whole content is that word cannot
            // be told apart from a missing one.
            FileInfo fileInfo = new FileInfo(fullPath);

            if (!fileInfo.Exists)
            {
                return "error";
            }

            StreamReader reader = null;

            // File.OpenText decodes the file as UTF-8, and ReadToEnd returns the whole file as one
            // string.
            reader = File.OpenText(fullPath);

            string str = reader.ReadToEnd();

            reader.Close();

            reader.Dispose();

            return str;
        }

        public static string LoadFile(string path, string name)
        {
            // Joins path and name with a double slash before the existence check and the open.
            FileInfo fileInfo = new FileInfo(path + "//" + name);

            if (!fileInfo.Exists)
            {
                return "error";
            }

            StreamReader sr = null;

            sr = File.OpenText(path + "//" + name);

            string s;

            // The loop breaks on its first pass, so only the first line is returned, without its
            // line terminator. An empty file gives null.
            while ((s = sr.ReadLine()) != null)
            {
                break;
            }

            sr.Close();

            sr.Dispose();

            return s;
        }

        /// <summary>
        /// Wraps any angle into [0, 360) by adding or removing whole turns. For example, -30 → 330,
        /// 725 → 365 → 5, and 360 → 0. NaN fails both tests and is returned unchanged. An infinite
        /// input never leaves its loop.
        /// </summary>
        public static float CalAngle(float _value)
        {
            if (_value < 0)
            {
                while (true)
                {
                    _value = _value + 360;

                    if (_value >= 0) break;
                }
            }
            else if (_value >= 360)
            {
                while (true)
                {
                    _value = _value - 360;

                    if (_value < 360) break;
                }
            }

            return _value;
        }

        /// <summary>
        /// Returns the signed angle from vector1 to vector2 in degrees, in (-180, 180], positive
        /// counterclockwise. The cross product gives the sine term and the dot product the cosine
        /// term, and Atan2 cancels their shared length factor. (1,0) to (0,1) gives sin 1, cos 0 →
        /// 90; the reverse order gives -90. A zero vector gives 0.
        /// </summary>
        public static float AngleBetween(Vector2 vector1, Vector2 vector2)
        {
            double sin = vector1.x * vector2.y - vector2.x * vector1.y;
            double cos = vector1.x * vector2.x + vector1.y * vector2.y;

            return (float)(Math.Atan2(sin, cos) * (180 / Math.PI));
        }

        /// <summary>
        /// Multiplies by π/180; for example, 180 gives about 3.14159 as a float.
        /// </summary>
        public static float ConvertDegreesToRadians(double degrees)
        {
            return (float)((Math.PI / 180) * degrees);
        }

        public static float ConvertRadiansToDegrees(double Radians)
        {
            return (float)(Radians / (Math.PI / 180));
        }

        /// <summary>
        /// Rounds each component to five decimals (0.01 mm when units are metres) through decimal,
        /// so ties go away from zero. A NaN or infinite component makes the decimal conversion
        /// throw OverflowException.
        /// </summary>
        public static Vector3 RoundM(Vector3 _value)
        {
            decimal x = Math.Round((decimal)_value.x, 5, MidpointRounding.AwayFromZero);
            decimal y = Math.Round((decimal)_value.y, 5, MidpointRounding.AwayFromZero);
            decimal z = Math.Round((decimal)_value.z, 5, MidpointRounding.AwayFromZero);

            return new Vector3((float)x, (float)y, (float)z);
        }

        /// <summary>
        /// Rounds to two decimals. The float converts to decimal at about seven significant digits
        /// first, so -0.125 becomes -0.13 and 12.345 becomes 12.35.
        /// </summary>
        public static Vector3 RoundMM(Vector3 _value)
        {
            decimal x = Math.Round((decimal)_value.x, 2, MidpointRounding.AwayFromZero);
            decimal y = Math.Round((decimal)_value.y, 2, MidpointRounding.AwayFromZero);
            decimal z = Math.Round((decimal)_value.z, 2, MidpointRounding.AwayFromZero);

            return new Vector3((float)x, (float)y, (float)z);
        }

        /// <summary>
        /// Two-component version of the five-decimal rounding, with the same overflow rule.
        /// </summary>
        public static Vector2 RoundM(Vector2 _value)
        {
            decimal x = Math.Round((decimal)_value.x, 5, MidpointRounding.AwayFromZero);
            decimal y = Math.Round((decimal)_value.y, 5, MidpointRounding.AwayFromZero);

            return new Vector2((float)x, (float)y);
        }

        /// <summary>
        /// Two-component version of the two-decimal rounding.
        /// </summary>
        public static Vector2 RoundMM(Vector2 _value)
        {
            decimal x = Math.Round((decimal)_value.x, 2, MidpointRounding.AwayFromZero);
            decimal y = Math.Round((decimal)_value.y, 2, MidpointRounding.AwayFromZero);

            return new Vector2((float)x, (float)y);
        }

        /// <summary>
        /// Scalar five-decimal rounding; GaldevexRoundM below does the same.
        /// </summary>
        public static float RoundM(float _value)
        {
            decimal x = Math.Round((decimal)_value, 5, MidpointRounding.AwayFromZero);

            return (float)x;
        }

        /// <summary>
        /// Scalar two-decimal rounding, away from zero on ties.
        /// </summary>
        public static float RoundMM(float _value)
        {
            decimal x = Math.Round((decimal)_value, 2, MidpointRounding.AwayFromZero);

            return (float)x;
        }

        /// <summary>
        /// Gives the same result as RoundM(float).
        /// </summary>
        public static float GaldevexRoundM(float _value)
        {
            decimal x = Math.Round((decimal)_value, 5, MidpointRounding.AwayFromZero);

            return (float)x;
        }

        /// <summary>
        ///  通过GameObject得到对应ID
        /// </summary>
        /// <param name="gameObject"></param>
        /// <returns></returns>
        public static int GetIDByCCGameObject(GameObject gameObject)
        {
            // Works in two steps. It finds the CCBase registered for the object, then scans
            // ReleationMap for the entry holding that same instance, which is linear in the number
            // of registered objects. A null argument makes TryGetValue throw
            // ArgumentNullException.
            CCBase ccBase = null;

            VirtualCCHelper.ObjectScript.TryGetValue(gameObject, out ccBase);
            if (ccBase == null)
            {
                return -1;
            }

            // If one script is registered under several IDs, the first one in dictionary
            // enumeration order is returned. Returns -1 when either step finds nothing.
            foreach (KeyValuePair<int, CCBase> kvp in VirtualCCHelper.ReleationMap)
            {
                if (kvp.Value == ccBase)
                {
                    return kvp.Key;
                }
            }

            return -1;
        }

        /// <summary>
        /// 根据ID拿到对应GameObject
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public static GameObject GetCCGameObjectByID(int _id)
        {
            // The reverse join: finds the ID's CCBase, then scans ObjectScript for the GameObject
            // holding that same instance. Returns null if either step fails.
            CCBase ccBase = null;
            VirtualCCHelper.ReleationMap.TryGetValue(_id, out ccBase);

            if (ccBase == null)
            {
                return null;
            }

            foreach (KeyValuePair<GameObject, CCBase> kvp in VirtualCCHelper.ObjectScript)
            {
                if (kvp.Value == ccBase)
                {
                    return kvp.Key;
                }
            }

            return null;
        }

        public static CCBase GetCCBaseByGameObject(GameObject gameObject)
        {
            // Unlike the two joins above, this guards null so TryGetValue cannot throw. Unity's
            // overloaded == also treats a destroyed object as null here.
            if (gameObject == null)
            {
                return null;
            }

            CCBase ccBase = null;

            VirtualCCHelper.ObjectScript.TryGetValue(gameObject, out ccBase);

            return ccBase;
        }

        /// <summary>
        /// 根据ID拿到对应CCBase
        /// </summary>
        /// <returns>The CC base by identifier.</returns>
        /// <param name="_id">Identifier.</param>
        public static CCBase GetCCBaseByID(int _id)
        {
            CCBase ccBase = null;

            // Returns null when the ID is not registered.
            VirtualCCHelper.ReleationMap.TryGetValue(_id, out ccBase);

            return ccBase;
        }

        public static GameObject GetCurrentTouch()
        {
            GameObject go = VirtualCCHelper.CurrentGameObject;

            if (go == null)
            {
                return null;
            }

            // A touch on a child whose SelfManager typeName equals the name of a BarPosition side
            // (Left, Right, Top or Bottom) is redirected to that child's parent, so callers act on
            // the containing object. Any other object, or one without SelfManager, is returned as
            // it is.
            SelfManager selfManager = go.GetComponent<SelfManager>();

            if (selfManager != null)
            {
                if (selfManager.typeName == BarPosition.Left.ToString()
                    || selfManager.typeName == BarPosition.Right.ToString()
                    || selfManager.typeName == BarPosition.Top.ToString()
                    || selfManager.typeName == BarPosition.Bottom.ToString())
                {
                    return go.transform.parent.gameObject;
                }
            }

            return go;
        }

        /// <summary>
        ///  拿到最上部
        /// </summary>
        public static Vector2 GetLineUpPt(Vector2 _lineStart, Vector2 _lineEnd, Vector2 _oriPt, float _width)
        {
            // Moves _oriPt by _width times the Normal of the line through the two points.
            // GetLineDownPt moves the same amount the opposite way, so for the same inputs the two
            // results mirror each other about _oriPt.
            Line line = new Line(_lineStart, _lineEnd);
            UnitPoint pt = new UnitPoint((double)_oriPt.x, (double)_oriPt.y);
            UnitPoint nextPt = pt.Move(line.Normal * _width);

            return new Vector2((float)nextPt.X, (float)nextPt.Y);
        }

        /// <summary>
        /// 拿到最下部
        /// </summary>
        /// <param name="_width"></param>
        public static Vector2 GetLineDownPt(Vector2 _lineStart, Vector2 _lineEnd, Vector2 _oriPt, float _width)
        {
            Line line = new Line(_lineStart, _lineEnd);
            UnitPoint pt = new UnitPoint((double)_oriPt.x, (double)_oriPt.y);
            UnitPoint nextPt = pt.Move(-line.Normal * _width);

            return new Vector2((float)nextPt.X, (float)nextPt.Y);
        }

        /// <summary>
        /// 计算两条直线的交点（不一定在线段内）
        /// </summary>
        /// <param name="lineFirstStar"></param>
        /// <param name="lineFirstEnd"></param>
        /// <param name="lineSecondStar"></param>
        /// <param name="lineSecondEnd"></param>
        /// <returns></returns>
        public static Vector2 GetIntersection(Vector2 lineFirstStar, Vector2 lineFirstEnd, Vector2 lineSecondStar, Vector2 lineSecondEnd)
        {
            // Bit 1 of state marks the first line as non-vertical with slope k1, and bit 2 does
            // the same for the second line. The switch picks the formula from that pair.
            int state = 0;

            //声明变量保存斜率和b（y=kx+b中的b）  
            float k1 = 0, b1 = 0, k2 = 0, b2 = 0;

            //计算斜率和b，并且设置返回值  
            if (lineFirstStar.x != lineFirstEnd.x)
            {
                k1 = (lineFirstEnd.y - lineFirstStar.y) / (lineFirstEnd.x - lineFirstStar.x);

                state |= 1;
            }
            if (lineSecondStar.x != lineSecondEnd.x)
            {
                k2 = (lineSecondEnd.y - lineSecondStar.y) / (lineSecondEnd.x - lineSecondStar.x);

                state |= 2;
            }

            switch (state)
            {
                case 0:
                    // Both lines are vertical, so neither has a slope form. The origin is returned
                    // whether they coincide or are parallel, so (0,0) also stands for "no single
                    // intersection".
                    if (lineFirstStar.x == lineSecondStar.x)
                    {
                        return new Vector2(0f, 0f);
                    }
                    else
                    {
                        return new Vector2(0f, 0f);
                    }

                // Only the first line has a slope. x is the vertical second line's x, and y = y1 +
                // k1·(x − x1). For example, first line (0,0)-(2,2) with second line x = 1 gives
                // (1,1).
                case 1:
                    {
                        float x = lineSecondStar.x; float y = (lineFirstStar.x - x) * (-k1) + lineFirstStar.y;

                        return new Vector2(x, y);
                    }
                // The mirror case: the first line is vertical and the second line's slope k2 gives
                // y.
                case 2:
                    {
                        float x = lineFirstStar.x; float y = (lineSecondStar.x - x) * (-k2) + lineSecondStar.y;

                        return new Vector2(x, y);
                    }
                // Both lines are sloped. Solving k1(x−x1)+y1 = k2(x−x2)+y2 gives x = (k1x1 − k2x2
                // − y1 + y2)/(k1 − k2). For (0,0)-(1,1) and (0,2)-(1,1): k1 = 1, k2 = −1, x = 2/2
                // = 1, y = 1.
                case 3:
                    {
                        float x = 0, y = 0;

                        // Exactly equal slopes also return the origin. Nearly equal slopes divide
                        // by a tiny k1 − k2 and produce a very distant point.
                        if (k1 == k2)
                        {
                            return new Vector2(0f, 0f);
                        }
                        else
                        {
                            x = (k1 * lineFirstStar.x - k2 * lineSecondStar.x - lineFirstStar.y + lineSecondStar.y) / (k1 - k2);
                            y = k1 * x - k1 * lineFirstStar.x + lineFirstStar.y;
                        }

                        return new Vector2(x, y);
                    }
            }
            return new Vector2(0f, 0f);
        }

        /// <summary>
        /// 拿到弧线圆心
        /// </summary>
        public static Vector2 GetArcCenterPt(Vector2 leftPt, Vector2 topPt, Vector2 rightPt)
        {
            // Finds the centre of the circle through the three points. Each chord's midpoint is
            // paired with a point one unit along the negated Normal of that chord, giving one line
            // per chord, and the intersection of the two lines is returned. Three collinear points
            // make the lines parallel, and GetIntersection then returns (0,0).
            Vector2 leftTopCenterPt = (leftPt + topPt) * 0.5f;
            Line leftTopLine = new Line(leftPt, topPt);
            UnitPoint leftTopPt = new UnitPoint(leftTopCenterPt);
            UnitPoint leftTopNextPt = leftTopPt.Move(-leftTopLine.Normal * 1);
            Vector2 leftTopLast = leftTopNextPt.ToVector2();

            Vector2 rightTopCenterPt = (rightPt + topPt) * 0.5f;
            Line rightTopLine = new Line(rightPt, topPt);
            UnitPoint rightTopPt = new UnitPoint(rightTopCenterPt);
            UnitPoint rightTopNextPt = rightTopPt.Move(-rightTopLine.Normal * 1);
            Vector2 rightTopLast = rightTopNextPt.ToVector2();

            return VirtualCCHelper.GetIntersection(leftTopCenterPt, leftTopLast, rightTopCenterPt, rightTopLast);
        }

        /// <summary>
        /// 线段与圆的交点
        /// </summary>
        /// <param name="ptStart"></param>
        /// <param name="ptEnd"></param>
        /// <param name="ptCenter"></param>
        /// <param name="Radius2"></param>
        /// <param name="ptInter1"></param>
        /// <param name="ptInter2"></param>
        /// <returns></returns>
        public static bool LineInterCircle(Vector2 ptStart, Vector2 ptEnd, Vector2 ptCenter, double Radius2, ref Vector2 ptInter1, ref Vector2 ptInter2)
        {
            // Radius2 is the squared radius, since it is compared with squared distances. Both x
            // components are set to 65536 and keep that value when the matching hit falls outside
            // the segment; this is how a caller tells a hit from a miss even when true is
            // returned. The y components are left as passed in.
            ptInter1.x = ptInter2.x = 65536; ptInter2.x = ptInter2.x = 65536;

            // A zero-length segment makes the direction NaN. Every later test is then false, and
            // the method returns true with both sentinels still in place.
            float Vector_Length = (float)Math.Sqrt((ptEnd.x - ptStart.x) * (ptEnd.x - ptStart.x) + (ptEnd.y - ptStart.y) * (ptEnd.y - ptStart.y));

            Vector2 Vector_Direction = Vector2.zero;
            Vector_Direction.x = (ptEnd.x - ptStart.x) / Vector_Length;
            Vector_Direction.y = (ptEnd.y - ptStart.y) / Vector_Length;

            Vector2 Vector_SourceToCenter = Vector2.zero;
            Vector_SourceToCenter.x = ptCenter.x - ptStart.x;
            Vector_SourceToCenter.y = ptCenter.y - ptStart.y;

            // m is the projection of start→centre onto the unit direction, and n is the squared
            // distance from start to centre. Radius2 − n + m² is the squared half-chord, which is
            // negative when the line misses the circle.
            float m = Vector_SourceToCenter.x * Vector_Direction.x + Vector_SourceToCenter.y * Vector_Direction.y;
            float m_2 = m * m;

            float n = Vector_SourceToCenter.x * Vector_SourceToCenter.x + Vector_SourceToCenter.y * Vector_SourceToCenter.y;

            if (Radius2 - n + m_2 < 0)
                return false;

            float sqrt = (float)Math.Sqrt(Radius2 - n + m_2);

            // The near hit lies at m minus the half-chord and the far hit at m plus it. Each is
            // kept only if it lies within [0, length]. For segment (0,0)-(10,0), centre (5,0) and
            // Radius2 4: m = 5, n = 25, half-chord 2, so the hits are (3,0) and (7,0).
            float dDist = m - sqrt;

            if ((dDist > -float.Epsilon) && ((dDist - Vector_Length) < float.Epsilon))
            {

                ptInter1.x = ptStart.x + dDist * Vector_Direction.x;
                ptInter1.y = ptStart.y + dDist * Vector_Direction.y;
            }

            dDist = m + sqrt;

            if ((dDist > -float.Epsilon) && (dDist - Vector_Length) < float.Epsilon)
            {

                ptInter2.x = ptStart.x + dDist * Vector_Direction.x;
                ptInter2.y = ptStart.y + dDist * Vector_Direction.y;
            }

            // Returns true whenever the infinite line meets the circle, even if neither hit lies
            // on the segment.
            return true;
        }

        /// <summary>
        /// 直线与圆的交点
        /// </summary>
        public static bool StraightLineInterCircle(Vector2 ptStart, Vector2 ptEnd, Vector2 ptCenter, double Radius2, ref Vector2 ptInter1, ref Vector2 ptInter2)
        {
            // Stretches the input to run from 10 lengths before ptStart to 10 lengths after it (9
            // beyond ptEnd), then repeats the segment test. Hits farther out than that still come
            // back as 65536 sentinels.
            Vector2 ptTemp = ptStart - 10.0f * (ptEnd - ptStart);
            Vector2 ptTemp2 = ptStart + 10.0f * (ptEnd - ptStart);

            ptStart = ptTemp;
            ptEnd = ptTemp2;

            ptInter1.x = ptInter2.x = 65536; ptInter2.x = ptInter2.x = 65536;

            float Vector_Length = (float)Math.Sqrt((ptEnd.x - ptStart.x) * (ptEnd.x - ptStart.x) + (ptEnd.y - ptStart.y) * (ptEnd.y - ptStart.y));

            Vector2 Vector_Direction = Vector2.zero;
            Vector_Direction.x = (ptEnd.x - ptStart.x) / Vector_Length;
            Vector_Direction.y = (ptEnd.y - ptStart.y) / Vector_Length;

            Vector2 Vector_SourceToCenter = Vector2.zero;
            Vector_SourceToCenter.x = ptCenter.x - ptStart.x;
            Vector_SourceToCenter.y = ptCenter.y - ptStart.y;

            float m = Vector_SourceToCenter.x * Vector_Direction.x + Vector_SourceToCenter.y * Vector_Direction.y;
            float m_2 = m * m;

            float n = Vector_SourceToCenter.x * Vector_SourceToCenter.x + Vector_SourceToCenter.y * Vector_SourceToCenter.y;

            if (Radius2 - n + m_2 < 0)
                return false;

            float sqrt = (float)Math.Sqrt(Radius2 - n + m_2);

            float dDist = m - sqrt;

            if ((dDist > -float.Epsilon) && ((dDist - Vector_Length) < float.Epsilon))
            {

                ptInter1.x = ptStart.x + dDist * Vector_Direction.x;
                ptInter1.y = ptStart.y + dDist * Vector_Direction.y;
            }

            dDist = m + sqrt;

            if ((dDist > -float.Epsilon) && (dDist - Vector_Length) < float.Epsilon)
            {

                ptInter2.x = ptStart.x + dDist * Vector_Direction.x;
                ptInter2.y = ptStart.y + dDist * Vector_Direction.y;
            }

            return true;
        }

        /// <summary>
        /// 触摸点是否在两点之间
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="touchpt"></param>
        /// <returns></returns>
        public static bool CheckPtIn(Vector3 p1, Vector3 p2, Vector3 touchpt)
        {
            // A strict box test in x and y only. p1 must be the lower-left corner and p2 the
            // upper-right one, a point on an edge counts as outside, and z is ignored.
            if (touchpt.x > p1.x && touchpt.x < p2.x && touchpt.y > p1.y && touchpt.y < p2.y)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断点是否在多边形内
        /// </summary>
        /// <param name="polygonPoints"></param>
        /// <param name="checkPoint"></param>
        /// <returns></returns>
        public static bool IsInPolygon(Vector2 checkPoint, List<Vector2> polygonPoints)
        {
            // A ray-crossing test. Each edge from p1 (vertex i) to p2 (the previous vertex j) that
            // straddles checkPoint.y, with the point on the required side, flips inside. Either
            // winding works, and an empty list returns false. For the square
            // (0,0),(1,0),(1,1),(0,1) and point (0.5,0.5), only the edge from (1,1) to (1,0)
            // passes its branch, giving one flip and true.
            bool inside = false;

            int count = polygonPoints.Count;

            Vector2 p1, p2;

            int j = count - 1;

            for (int i = 0; i < count; i++)
            {
                p1 = polygonPoints[i];
                p2 = polygonPoints[j];

                // The first branch handles p1.y ≤ y < p2.y and needs the point left of p1→p2
                // (positive cross product). The else branch handles p2.y ≤ y < p1.y with the
                // opposite sign, so both branches test the same side of the edge taken upward.
                if (checkPoint.y < p2.y)
                {
                    if (p1.y <= checkPoint.y && (checkPoint.y - p1.y) * (p2.x - p1.x) > (checkPoint.x - p1.x) * (p2.y - p1.y))
                    {

                        inside = !inside;
                    }
                }
                else if (checkPoint.y < p1.y && (checkPoint.y - p1.y) * (p2.x - p1.x) < (checkPoint.x - p1.x) * (p2.y - p1.y))
                {

                    inside = !inside;
                }
                j = i;
            }

            return inside;
        }

        /// <summary>
        /// 保存要下载的文件列表
        /// </summary>
        /// <param name="urlList"></param>
        public static void AddDownFile(ref List<string> urlList, string _foldPath, string _fileName)
        {
            // Checks once whether a zipped bundle exists remotely. If it does, the list gets only
            // the zip; otherwise it gets the five loose files (base name, .png, L.png, CCData,
            // WHData), the same set LoadFileList builds.
            bool DoesObjectRemoteExist = false;

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // On iPhone the check is a blocking HTTP HEAD through JudgeFileExist, using
                // OssApi's URL prefix. Other platforms ask OssApi with the object key. Both look
                // under FactorRemoteFolder; _foldPath only prefixes the list entries.
                string urlName = string.Format("{0}/{1}/{2}.zip", OssApi.GetInstance().FileUrlPrefix, VirtualCCHelper.FactorRemoteFolder, _fileName);
                DoesObjectRemoteExist = VirtualCCHelper.JudgeFileExist(urlName);
            }
            else
            {
                DoesObjectRemoteExist = OssApi.GetInstance().DoesObjectExist(string.Format("{0}/{1}.zip", VirtualCCHelper.FactorRemoteFolder, _fileName));
            }

            if (DoesObjectRemoteExist)
            {
                // urlList is only appended to and never cleared, so repeated calls accumulate
                // entries.
                urlList.Add(_foldPath + _fileName + ".zip");
            }
            else
            {
                string preStr = _foldPath + _fileName;

                urlList.Add(preStr);

                urlList.Add(preStr + ".png");

                urlList.Add(preStr + "L.png");

                urlList.Add(preStr + "CCData");

                urlList.Add(preStr + "WHData");
            }
        }

        /// <summary>
        /// Sends a synchronous HEAD request with a one-second timeout, and only status 200 counts
        /// as existing. GetResponse throws WebException for error statuses and on timeout, and an
        /// invalid URL throws in the Uri constructor. All of these land in the catch, which logs
        /// and returns false.
        /// </summary>
        public static bool JudgeFileExist(string url)
        {

            try
            {

                HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.CreateDefault(new Uri(url));

                request.Method = "HEAD";

                request.Timeout = 1 * 1000;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return (int)response.StatusCode == 200;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("exception:" + ex.Message.ToString());
                return false;
            }
        }

        public static string GetURLFileName(string _url)
        {
            // Unescapes first, so %20 becomes a space, then returns the text after the last slash:
            // a/b/c%20d.zip gives c d.zip. A query string stays attached, and a string without
            // slashes comes back whole.
            string[] str = WWW.UnEscapeURL(_url).Split('/');

            return str[str.Length - 1];
        }

        public static void UpdateTextSize(TextMesh _textMesh, InfoLabelType _infoLabelType)
        {
            // Level1 through Level5 raise characterSize from 0.5 to 1.5 in steps of 0.25. Any
            // other level gets 1, the same as Level3.
            if (_infoLabelType == InfoLabelType.Level1)
            {
                _textMesh.characterSize = 0.5f;
            }
            else if (_infoLabelType == InfoLabelType.Level2)
            {
                _textMesh.characterSize = 0.75f;
            }
            else if (_infoLabelType == InfoLabelType.Level3)
            {
                _textMesh.characterSize = 1f;
            }
            else if (_infoLabelType == InfoLabelType.Level4)
            {
                _textMesh.characterSize = 1.25f;
            }
            else if (_infoLabelType == InfoLabelType.Level5)
            {
                _textMesh.characterSize = 1.5f;
            }
            else
            {
                _textMesh.characterSize = 1f;
            }
        }

        public static void SetLeafRotation(GameObject target, LeafOpenWay leafOpenWay, int angle)
        {
            // Replaces the local rotation rather than adding to it, so a new angle does not
            // accumulate. InwardLeft, InwardLeftDown, OutwardRight and OutwardRightUp turn +angle
            // about Y. OutwardLeft, OutwardLeftUp, InwardRight and InwardRightDown turn −angle
            // about Y. InwardDown and OutwardUp both turn −angle about X. Any other value leaves
            // the identity rotation.
            Quaternion rotation = Quaternion.identity;

            if (leafOpenWay == LeafOpenWay.InwardLeft)
            {
                rotation = Quaternion.Euler(0.0f, angle, 0.0f);
            }
            else if (leafOpenWay == LeafOpenWay.OutwardLeft)
            {
                rotation = Quaternion.Euler(0.0f, -angle, 0.0f);
            }
            else if (leafOpenWay == LeafOpenWay.InwardDown)
            {
                rotation = Quaternion.Euler(-angle, 0.0f, 0.0f);
            }
            else if (leafOpenWay == LeafOpenWay.OutwardUp)
            {
                rotation = Quaternion.Euler(-angle, 0.0f, 0.0f);
            }
            else if (leafOpenWay == LeafOpenWay.InwardLeftDown)
            {
                rotation = Quaternion.Euler(0.0f, angle, 0.0f);
            }
            else if (leafOpenWay == LeafOpenWay.OutwardLeftUp)
            {
                rotation = Quaternion.Euler(0.0f, -angle, 0.0f);
            }
            else if (leafOpenWay == LeafOpenWay.InwardRight)
            {
                rotation = Quaternion.Euler(0.0f, -angle, 0.0f);
            }
            else if (leafOpenWay == LeafOpenWay.OutwardRight)
            {
                rotation = Quaternion.Euler(0.0f, angle, 0.0f);
            }
            else if (leafOpenWay == LeafOpenWay.InwardRightDown)
            {
                rotation = Quaternion.Euler(0.0f, -angle, 0.0f);
            }
            else if (leafOpenWay == LeafOpenWay.OutwardRightUp)
            {
                rotation = Quaternion.Euler(0.0f, angle, 0.0f);
            }

            target.transform.localRotation = rotation;
        }

        //转换开启方式
        public static int MCCToCCLeafOpenWay(int value)
        {
            // A fixed table from 0–13 to the other numbering. 0, 1 and 2 keep their value, while
            // for example 3 → 6 and 9 → 15. Anything outside 0–13 gives 0, the same as input 0.
            int result = 0;

            if (value == 0)
            {
                result = 0;
            }
            else if (value == 1)
            {
                result = 1;
            }
            else if (value == 2)
            {
                result = 2;
            }
            else if (value == 3)
            {
                result = 6;
            }
            else if (value == 4)
            {
                result = 9;
            }
            else if (value == 5)
            {
                result = 10;
            }
            else if (value == 6)
            {
                result = 3;
            }
            else if (value == 7)
            {
                result = 4;
            }
            else if (value == 8)
            {
                result = 7;
            }
            else if (value == 9)
            {
                result = 15;
            }
            else if (value == 10)
            {
                result = 16;
            }
            else if (value == 11)
            {
                result = 17;
            }
            else if (value == 12)
            {
                result = 18;
            }
            else if (value == 13)
            {
                result = 19;
            }

            return result;
        }

        public static int CCToMCCLeafOpenWay(int value)
        {
            // The exact inverse of MCCToCCLeafOpenWay on its fourteen outputs (6 → 3, 15 → 9), so
            // a round trip returns the start value. Inputs outside that set, such as 5, map to 0.
            int result = 0;

            if (value == 0)
            {
                result = 0;
            }
            else if (value == 1)
            {
                result = 1;
            }
            else if (value == 2)
            {
                result = 2;
            }
            else if (value == 6)
            {
                result = 3;
            }
            else if (value == 9)
            {
                result = 4;
            }
            else if (value == 10)
            {
                result = 5;
            }
            else if (value == 3)
            {
                result = 6;
            }
            else if (value == 4)
            {
                result = 7;
            }
            else if (value == 7)
            {
                result = 8;
            }
            else if (value == 15)
            {
                result = 9;
            }
            else if (value == 16)
            {
                result = 10;
            }
            else if (value == 17)
            {
                result = 11;
            }
            else if (value == 18)
            {
                result = 12;
            }
            else if (value == 19)
            {
                result = 13;
            }

            return result;
        }

        //转换压线路径
        public static string MCCToCCSashPathWay(string value)
        {
            // Swaps hyphens for underscores, and CCToMCCSashPathWay swaps them back. A round trip
            // is exact only if the original had no underscores. A null value throws
            // NullReferenceException.
            return value.Replace('-', '_');
        }

        public static string CCToMCCSashPathWay(string value)
        {
            return value.Replace('_', '-');
        }

        /// <summary>
        /// 根据id拿到Bottree对应的树形图节点列表
        /// </summary>
        /// <param name="boTree"></param>
        /// <param name="descending">让相关度最高的排最下方，有遮挡关系上方会覆盖下方(默认顺序排序)</param>
        /// <returns></returns>
        public static List<int> GetAllReleationID(BoTree<int> boTree, Boolean descending = true)
        {
            // Finds the DrawTree node whose Data equals boTree.Data, so the walk uses the
            // registered node's children rather than those of the instance passed in. boTree must
            // not be null, and an ID missing from DrawTree.Nodes yields an empty list. Each ID
            // appears once and only if ReleationMap holds it.
            List<int> intBoTreeList = new List<int>();

            BoTree<int> treeNode = GetBoTree(boTree.Data);

            TraverseID(treeNode, intBoTreeList);

            if (descending)
            {
                // Sorting replaces traversal order: with the default true the largest ID comes
                // first, whatever the tree shape.
                intBoTreeList = intBoTreeList.OrderByDescending(x => x).ToList();
            }
            else
            {
                intBoTreeList = intBoTreeList.OrderBy(x => x).ToList();
            }

            return intBoTreeList;
        }

        /// <summary>
        /// A post-order walk: children are collected before their parent. A cycle in ReleationData
        /// would recurse without end.
        /// </summary>
        private static void TraverseID(BoTree<int> _boTree, List<int> _boTreeList)
        {
            if (_boTree == null)
            {
                return;
            }

            _boTree.ReleationData.ForEach(x =>
            {
                TraverseID(x, _boTreeList);
            });

            if (!_boTreeList.Contains(_boTree.Data))
            {
                // Copies all ReleationMap keys into a new list for every node visited, then uses
                // it as a membership test.
                List<int> idList = VirtualCCHelper.ReleationMap.Select(item => item.Key).ToList();

                if (idList.Contains(_boTree.Data))
                {
                    _boTreeList.Add(_boTree.Data);
                }
            }
        }

        /// <summary>
        /// 收藏数据专用
        /// </summary>
        /// <param name="boTree"></param>
        /// <param name="descending"></param>
        public static List<int> GetContionReleationID(BoTree<int> boTree, Boolean descending = true)
        {
            // A null tree returns null rather than an empty list.
            if (boTree == null)
            {
                return null;
            }

            List<int> intBoTreeList = new List<int>();

            BoTree<int> treeNode = GetBoTree(boTree.Data);

            // The walk receives the argument itself; only its Data is used to find which DrawTree
            // nodes contain it.
            TraverseContionID(boTree, intBoTreeList);

            if (descending)
            {
                intBoTreeList = intBoTreeList.OrderByDescending(x => x).ToList();
            }
            else
            {
                intBoTreeList = intBoTreeList.OrderBy(x => x).ToList();
            }

            return intBoTreeList;
        }

        private static void TraverseContionID(BoTree<int> _boTree, List<int> _boTreeList)
        {
            if (_boTree == null)
            {
                return;
            }

            //转换成纯树形结构
            List<BoTree<int>> boTreeList = DrawTree.Nodes.OrderByDescending(x => x.Data).ToList<BoTree<int>>();

            // Tests every DrawTree node, largest Data first. If _boTree's ID appears anywhere
            // below a node in ReleationData, that node's ID is added, so the result is every node
            // containing the given one. Unlike TraverseID, ReleationMap is not consulted. The cost
            // is the number of nodes times the size of each subtree.
            boTreeList.ForEach(x =>
            {
                bool bContions = false;

                // The flag starts false for each node because IsContionsKey only ever sets it to
                // true.
                IsContionsKey(_boTree, x, ref bContions);

                if (bContions)
                {
                    if (!_boTreeList.Contains(x.Data))
                    {
                        _boTreeList.Add(x.Data);
                    }
                }
            });
        }

        /// <summary>
        /// 是否包含根节点
        /// </summary>
        /// <param name="_boTree"></param>
        /// <param name="_currentBoTree"></param>
        /// <returns></returns>
        private static void IsContionsKey(BoTree<int> _boTree, BoTree<int> _currentBoTree, ref bool _bContions)
        {
            // Depth-first over all descendants of _currentBoTree, matching by Data value. It keeps
            // walking after a match and never clears the flag. A cycle would recurse without end.
            if (_currentBoTree == null)
            {
                return;
            }

            for (int i = 0; i < _currentBoTree.ReleationData.Count; i++)
            {
                IsContionsKey(_boTree, _currentBoTree.ReleationData[i], ref _bContions);

                if (_currentBoTree.ReleationData[i].Data == _boTree.Data)
                {
                    _bContions = true;
                }
            }
        }

        /// <summary>
        /// 通过ID拿到对应DBTree里面的节点
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public static BoTree<int> GetBoTree(int _id)
        {
            // A linear scan with no early exit, so when several nodes share the ID the last one
            // wins. Returns null when none matches.
            BoTree<int> boTree = null;

            DrawTree.Nodes.ForEach(x =>
            {
                if (x.Data == _id)
                {
                    boTree = x;
                }
            });

            return boTree;
        }

        /// <summary>
        /// 布尔值转换为整形
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public static int TransBoolToInt(Boolean _value)
        {
            return _value ? 1 : 0;
        }

        /// <summary>
        /// 整型值转换为布尔值
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public static Boolean TransIntToBool(int _value)
        {
            // Any non-zero value, including a negative one, is true.
            if (_value == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 根据墙的长宽计算图框最大长宽
        /// </summary>
        public static void GetMinMaxXY(ref float minX, ref float maxX, ref float minY, ref float maxY)
        {
            // The four ref values are only ever widened, never reset, so the caller's seeds become
            // part of the result. Seed the minimums high and the maximums low to get the true
            // extent; an empty ReleationMap returns the seeds unchanged. Each recognised type adds
            // its P1M corner plus its size; P1M (1,2) with WidthM 3 and HeightM 4 lifts maxX to at
            // least 4 and maxY to at least 6.
            foreach (KeyValuePair<int, CCBase> kvp in VirtualCCHelper.ReleationMap)
            {
                if (kvp.Value.TypeName == "Frame")
                {
                    if (kvp.Value.P1M.x < minX)
                    {
                        minX = kvp.Value.P1M.x;
                    }

                    if (kvp.Value.P1M.y < minY)
                    {
                        minY = kvp.Value.P1M.y;
                    }

                    if (kvp.Value.P1M.x + kvp.Value.WidthM > maxX)
                    {
                        maxX = kvp.Value.P1M.x + kvp.Value.WidthM;
                    }

                    if (kvp.Value.P1M.y + kvp.Value.HeightM > maxY)
                    {
                        maxY = kvp.Value.P1M.y + kvp.Value.HeightM;
                    }
                }

                if (kvp.Value.TypeName == "FrameUC")
                {
                    // TypeName decides the cast. If TypeName says FrameUC but the object's class
                    // differs, as returns null and the next line throws.
                    FrameUC frameUC = kvp.Value as FrameUC;

                    if (frameUC.P1M.x < minX)
                    {
                        minX = frameUC.P1M.x;
                    }

                    if (frameUC.P1M.y < minY)
                    {
                        minY = frameUC.P1M.y;
                    }

                    if (frameUC.P1M.x + frameUC.WidthM > maxX)
                    {
                        maxX = frameUC.P1M.x + frameUC.WidthM;
                    }

                    if (frameUC.P1M.y + frameUC.HeightM > maxY)
                    {
                        maxY = frameUC.P1M.y + frameUC.HeightM;
                    }
                }

                if (kvp.Value.TypeName == "FrameA")
                {
                    FrameA frameUC = kvp.Value as FrameA;

                    if (frameUC.P1M.x < minX)
                    {
                        minX = frameUC.P1M.x;
                    }

                    if (frameUC.P1M.y < minY)
                    {
                        minY = frameUC.P1M.y;
                    }

                    if (frameUC.P1M.x + frameUC.WidthM > maxX)
                    {
                        maxX = frameUC.P1M.x + frameUC.WidthM;
                    }

                    if (frameUC.P1M.y + frameUC.HeightM > maxY)
                    {
                        maxY = frameUC.P1M.y + frameUC.HeightM;
                    }
                }

                if (kvp.Value.TypeName == "FrameTF")
                {
                    FrameTF frameUC = kvp.Value as FrameTF;

                    if (frameUC.P1M.x < minX)
                    {
                        minX = frameUC.P1M.x;
                    }

                    if (frameUC.P1M.y < minY)
                    {
                        minY = frameUC.P1M.y;
                    }

                    if (frameUC.P1M.x + frameUC.WidthM > maxX)
                    {
                        maxX = frameUC.P1M.x + frameUC.WidthM;
                    }

                    if (frameUC.P1M.y + frameUC.HeightM > maxY)
                    {
                        maxY = frameUC.P1M.y + frameUC.HeightM;
                    }
                }

                if (kvp.Value.TypeName == "FrameBEW")
                {
                    // FrameBEW measures with BEWWidthM and MaxHeight instead of WidthM and
                    // HeightM.
                    FrameBEW frameUC = kvp.Value as FrameBEW;

                    if (frameUC.P1M.x < minX)
                    {
                        minX = frameUC.P1M.x;
                    }

                    if (frameUC.P1M.y < minY)
                    {
                        minY = frameUC.P1M.y;
                    }

                    if (frameUC.P1M.x + frameUC.BEWWidthM > maxX)
                    {
                        maxX = frameUC.P1M.x + frameUC.BEWWidthM;
                    }

                    if (frameUC.P1M.y + frameUC.MaxHeight > maxY)
                    {
                        maxY = frameUC.P1M.y + frameUC.MaxHeight;
                    }
                }

                if (kvp.Value.TypeName == "FrameTR")
                {
                    // The height also includes TriagnelHeightM on top.
                    FrameTR frameUC = kvp.Value as FrameTR;

                    if (frameUC.P1M.x < minX)
                    {
                        minX = frameUC.P1M.x;
                    }

                    if (frameUC.P1M.y < minY)
                    {
                        minY = frameUC.P1M.y;
                    }

                    if (frameUC.P1M.x + frameUC.WidthM > maxX)
                    {
                        maxX = frameUC.P1M.x + frameUC.WidthM;
                    }

                    if (frameUC.P1M.y + frameUC.HeightM + frameUC.TriagnelHeightM > maxY)
                    {
                        maxY = frameUC.P1M.y + frameUC.HeightM + frameUC.TriagnelHeightM;
                    }
                }

                if (kvp.Value.TypeName == "FrameSA")
                {
                    // FrameSA, FrameCA and FrameCAS add ArcHeightM to the height.
                    FrameSA frameUC = kvp.Value as FrameSA;

                    if (frameUC.P1M.x < minX)
                    {
                        minX = frameUC.P1M.x;
                    }

                    if (frameUC.P1M.y < minY)
                    {
                        minY = frameUC.P1M.y;
                    }

                    if (frameUC.P1M.x + frameUC.WidthM > maxX)
                    {
                        maxX = frameUC.P1M.x + frameUC.WidthM;
                    }

                    if (frameUC.P1M.y + frameUC.HeightM + frameUC.ArcHeightM > maxY)
                    {
                        maxY = frameUC.P1M.y + frameUC.HeightM + frameUC.ArcHeightM;
                    }
                }

                if (kvp.Value.TypeName == "FrameCA")
                {
                    FrameCA frameUC = kvp.Value as FrameCA;

                    if (frameUC.P1M.x < minX)
                    {
                        minX = frameUC.P1M.x;
                    }

                    if (frameUC.P1M.y < minY)
                    {
                        minY = frameUC.P1M.y;
                    }

                    if (frameUC.P1M.x + frameUC.WidthM > maxX)
                    {
                        maxX = frameUC.P1M.x + frameUC.WidthM;
                    }

                    if (frameUC.P1M.y + frameUC.HeightM + frameUC.ArcHeightM > maxY)
                    {
                        maxY = frameUC.P1M.y + frameUC.HeightM + frameUC.ArcHeightM;
                    }
                }

                if (kvp.Value.TypeName == "FrameCAS")
                {
                    FrameCAS frameUC = kvp.Value as FrameCAS;

                    if (frameUC.P1M.x < minX)
                    {
                        minX = frameUC.P1M.x;
                    }

                    if (frameUC.P1M.y < minY)
                    {
                        minY = frameUC.P1M.y;
                    }

                    if (frameUC.P1M.x + frameUC.WidthM > maxX)
                    {
                        maxX = frameUC.P1M.x + frameUC.WidthM;
                    }

                    if (frameUC.P1M.y + frameUC.HeightM + frameUC.ArcHeightM > maxY)
                    {
                        maxY = frameUC.P1M.y + frameUC.HeightM + frameUC.ArcHeightM;
                    }
                }
            }
        }

        #endregion

        //按下是否是Ugui
        public static bool IsOnUGUI()
        {
            // On mobile only the first touch is tested, through ClickIsOverUI; with no touch the
            // result is false. The Windows player and editor use the current EventSystem's pointer
            // test. Every other platform, the macOS editor included, returns false.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount > 0)
                {
                    if (ClickIsOverUI.Instance.IsPointerOverUIObject(Input.GetTouch(0).position))
                    {
                        return true;
                    }
                }
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                return EventSystem.current.IsPointerOverGameObject();
            }

            return false;
        }

        /// <summary>
        /// 拿到层次参数
        /// </summary>
        /// <param name="layerName"></param>
        /// <returns></returns>
        public static float GetZValue(string layerName)
        {
            // Only the OpenWay layer is offset, by −0.001 on Z, which separates it from geometry
            // drawn at Z 0. Every other name gets 0.
            if (layerName == "OpenWay")
            {
                return -0.001f;
            }

            return 0f;
        }

        /// <summary>
        /// An extension on any T that works for enum values. Reflection finds the field named by
        /// ToString and returns its Description text, or the name itself when that attribute is
        /// absent. If no field matches, fieldInfo is null and a NullReferenceException follows;
        /// this happens with a combined flags value such as "A, B", an undefined number such as 99,
        /// or a non-enum type.
        /// </summary>
        public static string GetDescriptionByName<T>(this T enumItemName)
        {
            System.Reflection.FieldInfo fieldInfo = enumItemName.GetType().GetField(enumItemName.ToString());

            DescriptionAttribute[] enumAttributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (enumAttributes != null && enumAttributes.Length > 0)
            {
                return enumAttributes[0].Description;
            }

            return enumItemName.ToString();
        }

        #region kshow项目 add 20181009

        /// <summary>
        /// 得到商品信息参数
        /// </summary>
        /// <param name="_productID">Product identifier.</param>
        public static ProductInfoKS GetProductInfo(int _productID)
        {
            // Takes the first product with a matching Id; ProductInfoData must already be loaded.
            ProductInfoKS productInfo = VirtualCCHelper.ProductInfoData.ProductInfoList.Where(item => item.Id == _productID).ToList().FirstOrDefault();

            //防止赋值引用关系
            var productStr = JsonUtility.ToJson(productInfo);

            // Only fields that JsonUtility serializes survive the round trip, so anything it skips
            // comes back with default values in the copy.
            return JsonUtility.FromJson<ProductInfoKS>(productStr);
        }

        /// <summary>
        /// 获取某个文件夹下的所有文件
        /// </summary>
        public static void LoadFileList(ref List<string> fileList, string fullPath)
        {
            // Clears the list first, then adds five path names in the order base, CCData, WHData,
            // .png, L.png. It builds names only and never reads the folder.
            fileList.Clear();

            fileList.Add(fullPath);

            fileList.Add(fullPath + "CCData");

            fileList.Add(fullPath + "WHData");

            fileList.Add(fullPath + ".png");

            fileList.Add(fullPath + "L.png");
        }

        #endregion
    }
}
