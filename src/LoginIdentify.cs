/*
 * Drives the login screen. Start restores remembered credentials and the chosen server; the login
 * button then either checks saved credentials offline or calls the server online. An online
 * success fills VirtualCCHelper's user fields through InitUserInfo and persists credentials
 * through SaveLoginInfo. Factory users then go straight to scene 3, while everyone else goes
 * through an access-token request whose callback checks the soft_days value before loading scene
 * 1. Notices are shown by instantiating the prefab loaded in Awake, and the login button stays
 * disabled until the first request ends in any way.
 */
using System;
using BestHTTP;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Comm;
using Assets.Scripts.Views;

//获取验证码，登陆时候进行验证，是否有服务器，账号窗口是否有资料
public class LoginIdentify : MonoBehaviour
{
    //用户名对象
    public GameObject User;
    //密码对象
    public GameObject Password;
    //提示信息
    public GameObject ShowMessage;
    //记住当前账号
    public GameObject rememberPassword;
    //验证时间通过后---...弹窗
    public GameObject confirmViewGameObject;
    //退出应用按钮
    public GameObject exitAppButton;
    //切换服务器按钮
    public GameObject switchServerButton;
    public GameObject switchServerDialog;

    //登陆按钮
    private Button loginButton;

    //用户名输入组件
    private InputField _userField;
    //密码输入组件
    private InputField _passwordField;
    //记住密码组件
    private Toggle _rememberPasswordToggle;
    //认证结果信息
    private string identifyResult;
    //认证提示窗口
    private UnityEngine.Object identifyPrefab;

    private LevelSelect levelSelect;
    private string _username;
    private string _password;
    /// <summary>
    /// Set from the response's soft_days before the token request is sent, and read by
    /// OnRequestUserFinished when that request completes.
    /// </summary>
    private int dayTime; //记录当前账号授权时间
    // Use this for initialization
    void Awake()
    {
        mtaManager = MtaManager.GetInstance();
        levelSelect = GetComponent<LevelSelect>();
        // Loaded once; each notice instantiates a new copy of it.
        identifyPrefab = Resources.Load("Prefab/UI/IdentifyTimeConfirm", typeof(GameObject));
    }
    /// <summary>
    /// Assigned in Awake so it is ready when Start sends the scene message.
    /// </summary>
    MtaManager mtaManager;
    void Start()
    {
        //发送场景信息
        mtaManager.SendSceneMsg(CCSceneEnum.LoginScene);

        //登陆按钮
        loginButton = GetComponent<Button>();
        loginButton.onClick.AddListener(() => { OnButtonClick(); });

        Button switchServerButtonScript = switchServerButton.GetComponent<Button>();
        switchServerButtonScript.onClick.AddListener(() => { OnSwitchServerButtonClick(); });

        //用户名输入组件
        if (User != null)
            _userField = User.GetComponent<InputField>();
        //密码输入组件
        if (Password != null)
            _passwordField = Password.GetComponent<InputField>();
        //记住密码组件
        if (rememberPassword != null)
        {
            _rememberPasswordToggle = rememberPassword.GetComponent<Toggle>();
            // Defaults to 1, so on first launch the toggle starts on and the fields are filled
            // from whatever username and password are stored.
            int isRemember = PlayerPrefs.GetInt("rememberPassword", 1);
            if (isRemember == 1)
            {
                _rememberPasswordToggle.isOn = true;
                string temUserName = PlayerPrefs.GetString("username");
                string temPassword = PlayerPrefs.GetString("password");

                _userField.text = temUserName;
                _passwordField.text = temPassword;
            }
            else
            {
                _rememberPasswordToggle.isOn = false;
            }
        }
        if (ShowMessage)
        {
            ShowMessage.SetActive(false);
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            exitAppButton.SetActive(false);
        }
        //更新当前使用的服务器ip
        updateServerIP();
    }

    /// <summary>
    /// 更新当前使用的服务器ip
    /// </summary>
    private void updateServerIP()
    {
        string registerId = PlayerPrefs.GetString("RegisterId", string.Empty);
        string serverIP = PlayerPrefs.GetString("ServerIP", string.Empty);
        string serverName = PlayerPrefs.GetString("ServerName", string.Empty);

        // Stored server settings, including RegisterId, are applied only when both the IP and the
        // name are non-empty; otherwise the switch-server dialog opens so a server can be chosen.
        if (serverIP.Length > 0 && serverName.Length > 0)
        {
            VirtualCCHelper.RegisterId = registerId;
            VirtualCCHelper.ServerIP = serverIP;
            VirtualCCHelper.ServerName = serverName;
        }
        else
        {
            OnSwitchServerButtonClick();
        }
    }

    /// <summary>
    /// 切换服务器地址弹框
    /// </summary>
    private void OnSwitchServerButtonClick()
    {
        switchServerDialog.GetComponent<SwitchServerView>().showDialog("切换空间");
    }

    /// <summary>
    /// 登录按钮
    /// </summary>
    private void OnButtonClick()
    {
        // Offline mode lets the login succeed only against the credentials stored by
        // SaveLoginInfo, and only while the stored login time is fewer than 4 days away.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            //获取上次登录信息，是否超过30天时间
            string username = PlayerPrefs.GetString("username","11111");
            string password = PlayerPrefs.GetString("password","111111");
            // With no stored time, the default is the current time, which gives 0 days;
            // Convert.ToDateTime parses the same yyyy-MM-dd HH:mm:ss format that SaveLoginInfo
            // writes.
            string loginTime = PlayerPrefs.GetString("lastLoginTime", string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
            DateTime dateTime = Convert.ToDateTime(loginTime);
            DateTime theDateTime = DateTime.Now;
            TimeSpan timeSpan = theDateTime.Subtract(dateTime);
            Debug.Log("Day:" + timeSpan.Days);
            // Math.Abs also rejects a stored time 4 or more days in the future; 3 days 23 hours
            // gives Days = 3 and passes.
            if (Math.Abs(timeSpan.Days)>=4)
            {
                GameObject objConfirm = Instantiate(identifyPrefab) as GameObject;
                objConfirm.SetActive(true);
                IdentifyConfirmManager confirmManager = objConfirm.GetComponent<IdentifyConfirmManager>();
                if (confirmManager != null)
                    confirmManager.UpdateLabel("当前离线登录已过期,请在线登录");
                return;
            }
            // A mismatch returns without any message.
            if (_userField.text == username && _passwordField.text == password)
            {
                string companyName = PlayerPrefs.GetString("CompanyName", "示例空间");
                System.Collections.Generic.Dictionary<string, string> customEventInfo = new System.Collections.Generic.Dictionary<string, string>();
                customEventInfo.Add("SpaceInfo", companyName);
                customEventInfo.Add("UserInfo", username);
                // Offline logins report the space and the user to MtaService before loading scene
                // 1.
                MtaService.TrackCustomKVEvent("LoginInfo", customEventInfo);
                UnityEngine.SceneManagement.SceneManager.LoadScene(1);
            }
            return;
        }
        else
        {
            _username = _userField.text;
            _password = _passwordField.text;
            // Prevents a second submission until one of the handlers below re-enables the button.
            loginButton.interactable = false;
            try
            {
                // LoginToCC is a format string that takes the escaped username, the escaped
                // password and the literal "mobilecc" as its third argument.
                string url = string.Format(VirtualCCHelper.LoginToCC, WWW.EscapeURL(_userField.text), WWW.EscapeURL(_passwordField.text), "mobilecc");
                // CatchIgnore handles only WWWErrorException: it shows a message and ends the
                // stream, so the success handler does not run after an HTTP error.
                ObservableWWW.Get(url).CatchIgnore<string, UniRx.WWWErrorException>
                    ((UniRx.WWWErrorException ex) =>
                     {
                         loginButton.interactable = true;
                         string temInfo = "当前服务端版本过旧，请更新后登陆 ";
                         // The error body is parsed as ResponseValue; a 404 or a null result keeps
                         // the default text, and any other status shows the server's Message.
                         ResponseValue responW = JsonUtility.FromJson<ResponseValue>(ex.Text);
                         if (responW != null)
                         {
                             if (responW.StatusCode == 404)
                             {
                                 temInfo = "当前服务端版本过旧，请更新后登陆";
                             }
                             else
                             {
                                 temInfo = responW.Message;
                             }
                         }
                         LoginFailInfo("提醒: " + temInfo);
                     }).Subscribe(successInfo =>
                {
                    Debug.Log("success:" + successInfo);
                    loginButton.interactable = true;
                    mtaManager.MtaSendLoginInfo();
                    // InitUserInfo must run before the IsFactoryUser check below, because it sets
                    // that flag.
                    AuthenticateUser aUser = JsonUtility.FromJson<AuthenticateUser>(successInfo);
                    InitUserInfo(aUser);
                    SaveLoginInfo();
                    if (VirtualCCHelper.IsFactoryUser)
                    {
                        levelSelect.JumpLevel(3);
                    }
                    else
                    {
                        dayTime = aUser.soft_days;
                        // Sends a BestHTTP POST with the client id, the client secret and a
                        // password grant; OnRequestUserFinished runs on success, on failure or
                        // after the 3-second timeout.
                        HTTPRequest request = new HTTPRequest(new Uri(VirtualCCHelper.GetAccessToken), HTTPMethods.Post, OnRequestUserFinished);
                        request.SetHeader("Content-Type", "application/json; charset=UTF-8");
                        request.AddField("client_id", VirtualCCHelper.AccessToken_ID);
                        request.AddField("client_secret", VirtualCCHelper.AccessToken_Secret);
                        request.AddField("grant_type", "password");
                        request.AddField("username", _username);
                        request.AddField("password", _password);
                        request.Timeout = TimeSpan.FromSeconds(3);
                        request.Send();
                    }
                },
                failInfo =>
                {
                    // Covers any other error on the stream; it only logs and re-enables the
                    // button.
                    Debug.Log("Fail:" + failInfo); loginButton.interactable = true;
                });
            }
            catch (Exception e)
            {
                //信息提示
                Debug.Log("111:" + e);
                // Catches only exceptions thrown while building or starting the request, not those
                // raised later inside the callbacks.
                loginButton.interactable = true;
            }
        }
    }

    /// <summary>
    /// 设置用户服务器权限信息
    /// </summary>
    /// <param name="authenticateUser"></param>
    void InitUserInfo(AuthenticateUser authenticateUser)
    {

        // An empty or "0" customer_id marks a factory user, whose AgencyId is the user's own id
        // and whose FactoryName is the user's name.
        if (authenticateUser.User.customer_id == string.Empty || authenticateUser.User.customer_id=="0")
        {
            //010101 工厂及专员账户以user的id为准
            VirtualCCHelper.AgencyId = authenticateUser.id;
            VirtualCCHelper.IsFactoryUser = true;
            VirtualCCHelper.FactoryName = authenticateUser.name;
        }
        else
        {
            VirtualCCHelper.IsFactoryUser = false;
            // Otherwise customer_id is parsed into AgencyId, so a non-numeric value makes
            // Int32.Parse throw.
            VirtualCCHelper.AgencyId = Int32.Parse((authenticateUser.User.customer_id == string.Empty ? "0" : authenticateUser.User.customer_id));
        }
        VirtualCCHelper.Role = authenticateUser.role;
        VirtualCCHelper.Handler = authenticateUser.name;
        VirtualCCHelper.UserName = _username;
    }

    /// <summary>
    /// 保存登录信息
    /// </summary>
    void SaveLoginInfo()
    {
        //最后一次登录的用户名
        PlayerPrefs.SetString("username", _username);
        //是否记住密码
        if (_rememberPasswordToggle.isOn)
        {
            // The password and login time are stored only when the toggle is on, and the offline
            // check in OnButtonClick relies on both.
            PlayerPrefs.SetInt("rememberPassword", 1);
            //最后一次登录的账户名和密码
            PlayerPrefs.SetString("password", _password);
            PlayerPrefs.SetString("lastLoginTime", string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
        }
        else
        {
            // With the toggle off, the stored password and login time are overwritten, and Start
            // no longer fills the fields.
            PlayerPrefs.SetInt("rememberPassword", 0);
            PlayerPrefs.SetString("password", null);
            PlayerPrefs.SetString("lastLoginTime", null);
        }
    }

    /// <summary>
    /// 弹出登陆信息
    /// </summary>
    /// <param name="_value"></param>
    void LoginFailInfo(string _value)
    {
        // Each call instantiates a new notice from the prefab and sets its text when the notice
        // has an IdentifyConfirmManager.
        GameObject objConfirm = Instantiate(identifyPrefab) as GameObject;
        objConfirm.SetActive(true);
        IdentifyConfirmManager confirmManager = objConfirm.GetComponent<IdentifyConfirmManager>();
        if (confirmManager != null)
            confirmManager.UpdateLabel(_value);
    }

    /// <summary>
    /// 获取授权码
    /// </summary>
    private void OnRequestUserFinished(HTTPRequest originalRequest, HTTPResponse response)
    {
        // The token is stored only for a successful response whose code is 0; the validity check
        // runs regardless, so a failed or timed-out token request still lets the login continue.
        if (response != null && response.IsSuccess)
        {
            var temInfo = System.Text.Encoding.UTF8.GetString(response.Data);
            UcenterUser user = JsonConvert.DeserializeObject<UcenterUser>(temInfo);
            if (user != null && user.code == 0)
            {
                VirtualCCHelper.Access_token = user.data.access_token;
            }
        }
        //有效时间检测
        CheckValidityDate(dayTime);
    }
    /// <summary>
    /// 检测时间是否还有效
    /// </summary>
    /// <param name="dayTime"></param>
    private void CheckValidityDate(int dayTime)
    {
        // A notice is instantiated in every case, even when more than 15 days remain and the scene
        // loads at once.
        LevelSelect _levelSelect = GetComponent<LevelSelect>();
        int nextID = 1;
        GameObject objConfirm = Instantiate(identifyPrefab) as GameObject;
        objConfirm.SetActive(true);
        IdentifyConfirmManager confirmManager = objConfirm.GetComponent<IdentifyConfirmManager>();
        if (confirmManager != null)
        {
            // For example, 30 days loads scene 1 at once, 10 days shows 10 days remaining and
            // loads only when the user confirms with true, and 0 or fewer shows the expired notice
            // and stays on this screen. Without an IdentifyConfirmManager, nothing happens.
            if (dayTime > 15)
            {
                _levelSelect.JumpLevel(nextID);
            }
            if (dayTime > 0 && dayTime <= 15)
            {
                confirmManager.UpdateLabel(string.Format("提醒: 当前剩余有效期{0}天,请及时续费", dayTime));
                confirmManager.OnIdentifyConfirm += (bool value) =>
                {
                    if (value)
                    {
                        _levelSelect.JumpLevel(nextID);
                    }
                };
            }

            if (dayTime <= 0)
            {
                confirmManager.UpdateLabel(string.Format("提醒: 当前账户已过期,请及时续费"));
            }
        }
    }

    /// <summary>
    /// The shape of a JSON error body; JsonUtility fills these public fields by matching their
    /// names.
    /// </summary>
    public class ResponseValue
    {
        public string Message;
        public int StatusCode;
    }

    /// <summary>
    /// 退出应用
    /// </summary>
    public void DoExit()
    {
        var temView = confirmViewGameObject.GetComponent<CCMainConfirmView>();
        temView.showDialog("提示", "确定退出应用吗?");
        // Clearing the handlers first keeps repeated exit presses from queuing several Quit
        // callbacks.
        temView.removeAllDelegate();
        //删除之前的委托
        temView.onOkButton += delegate ()
        {
            Application.Quit();
        };
    }
}
