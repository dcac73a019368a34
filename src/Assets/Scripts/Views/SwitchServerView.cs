/*
 * Registration dialog view. Start fills the inputs from saved preferences. The OK button sends the
 * company name and code over HttpClient and, if the reply is accepted, stores the server details
 * in VirtualCCHelper and PlayerPrefs, hides the dialog, raises onOkButton and reloads the current
 * scene. Init copies previously saved server details into VirtualCCHelper. Cancel only hides the
 * dialog and raises onCancelButton.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Warensoft.Unity.Communication.Client;
using Newtonsoft.Json;
using Assets.Scripts.Comm;
namespace Assets.Scripts.Views
{
    public class SwitchServerView : strange.extensions.mediation.impl.View
    {
        public GameObject dialogBgGameObject;
        public GameObject dialogGameObject;
        public GameObject inputFieldGameObject;
        public GameObject inputFieldPasswordGameObject;


        public delegate void okButtonEventHandler();
        public delegate void cancelButtonEventHandler();
        public event okButtonEventHandler onOkButton;
        public event cancelButtonEventHandler onCancelButton;
        public GameObject ShowMessage;

        /// <summary>
        /// Stays null until Start runs, and onOkButtonClicked sends its request through it.
        /// </summary>
        HttpClient httpClient=null;
        internal void Init()
        {
            Debug.Log("Init");
            updateServerIP();
        }
        // Use this for initialization
        void Start()
        {
            Debug.Log("Start");
            ShowMessage.SetActive(false);
            httpClient = UnityCommunicationManager.CreateInstance().GetHttpClient();
            // Saved company name and code prefill the inputs; the fixed defaults apply only when
            // nothing was saved.
            String company = PlayerPrefs.GetString("CompanyName","家装门窗门店专用系统");
            inputFieldGameObject.GetComponent<InputField>().text = company;
            String pwd = PlayerPrefs.GetString("CompanySN","000000");
            inputFieldPasswordGameObject.GetComponent<InputField>().text = pwd;

        }

        /// <summary>
        /// Each loop walks an array returned by GetInvocationList, so removing handlers during the
        /// loop does not change the array being walked.
        /// </summary>
        public void removeAllDelegate()
        {
            if (onOkButton != null)
            {
                Delegate[] invokeList = onOkButton.GetInvocationList();

                for (int i = 0; i < invokeList.Length; i++)
                {
                    onOkButton -= (invokeList[i] as okButtonEventHandler);
                }
            }
            if (onCancelButton != null)
            {
                Delegate[] invokeList = onCancelButton.GetInvocationList();

                for (int i = 0; i < invokeList.Length; i++)
                {
                    onCancelButton -= (invokeList[i] as cancelButtonEventHandler);
                }
            }
        }
        void showMessage(String message)
        {
            ShowMessage.GetComponent<Text>().text = message;
            if(ShowMessage)
            {
                ShowMessage.SetActive(true);

            }
            // Every call starts its own two-second timer, so a second message shown within two
            // seconds is hidden when the first timer ends.
            StartCoroutine(CloseMessage());
        }
        IEnumerator CloseMessage()
        {
            yield return new WaitForSeconds(2);
            ShowMessage.SetActive(false);
        }
        public void showDialog(string title)
        {
            dialogBgGameObject.SetActive(true);
            dialogGameObject.SetActive(true);
        }
        private void updateServerIP()
        {
            // The three values are copied only when both IP and name are non-empty; the register
            // id goes along even if it is empty.
            string register_id = PlayerPrefs.GetString("RegisterId", string.Empty);
            string server_ip = PlayerPrefs.GetString("ServerIP", string.Empty);
            string server_name = PlayerPrefs.GetString("ServerName", string.Empty);
            if (server_ip.Length > 0 && server_name.Length > 0)
            {
                VirtualCCHelper.RegisterId = register_id;
                VirtualCCHelper.ServerIP = server_ip;
                VirtualCCHelper.ServerName = server_name;
            }
        }

        public void onOkButtonClicked()
        {
            String company = inputFieldGameObject.GetComponent<InputField>().text;
            String pwd = inputFieldPasswordGameObject.GetComponent<InputField>().text;
            // An empty name or code stops here with a message, before any request is sent.
            if (String.IsNullOrEmpty(company) || String.IsNullOrEmpty(pwd))
            {
                this.showMessage("名称和注册码不能为空！");
                return;

            }

            try
            {
                String reqUrl = "http://register.example/appindex/?r=register/confirm&company={0}&sn={1}";
                // Both values are URL-escaped, so characters such as spaces or & in the company
                // name stay inside their query parameters.
                String reqUri = String.Format(reqUrl, Uri.EscapeDataString(company), Uri.EscapeDataString(pwd));
                httpClient.BeginGetHttpContent(reqUri, delegate (String result)
                {
                    // Fills in keys that have no value, e.g. {"a":,"b":1} becomes {"a":"","b":1},
                    // which the JSON parser accepts.
                    result = result.Replace(":,", ":\"\",");
                    print(result);
                    RegisterData regData = JsonConvert.DeserializeObject<RegisterData>(result);
                    // A null result or an id of 0 counts as a rejected code.
                    if (regData == null || (int.Parse(regData.id)==0))
                    {
                        this.showMessage("注册码不正确，请联系示例公司工程师！");
                        return;
                    }
                    // When wincc_url is exactly "localhost", the empty-field check is skipped;
                    // otherwise both url and path must be non-empty.
                    if (regData.wincc_url.CompareTo("localhost")!=0) {
                        if (string.IsNullOrEmpty(regData.wincc_url) || string.IsNullOrEmpty(regData.wincc_path))
                        {
                            this.showMessage("后台服务未开启，请联系示例公司工程师！");
                            return;
                        }

                    }
                    Debug.Log("registerid=" + regData.id);
                    VirtualCCHelper.RegisterId = regData.id;
                    VirtualCCHelper.ServerIP = regData.wincc_url;
                    VirtualCCHelper.ServerName = regData.wincc_path;
                    PlayerPrefs.SetString("RegisterId", VirtualCCHelper.RegisterId);
                    PlayerPrefs.SetString("ServerIP", VirtualCCHelper.ServerIP);
                    PlayerPrefs.SetString("ServerName", VirtualCCHelper.ServerName);
                    PlayerPrefs.SetString("CompanyName", company);
                    PlayerPrefs.SetString("CompanySN", pwd);
                    // Reads the just-saved values back into VirtualCCHelper.
                    updateServerIP();
                    dialogBgGameObject.SetActive(false);
                    dialogGameObject.SetActive(false);
                    if (onOkButton != null)
                    {
                        // Handlers run before preferences are wiped and rewritten and before the
                        // scene reloads.
                        onOkButton();
                    }
                    // DeleteAll clears every saved key, then the five registration values are
                    // written again, so only they remain.
                    PlayerPrefs.DeleteAll();

                    PlayerPrefs.SetString("RegisterId", VirtualCCHelper.RegisterId);
                    PlayerPrefs.SetString("ServerIP", VirtualCCHelper.ServerIP);
                    PlayerPrefs.SetString("ServerName", VirtualCCHelper.ServerName);
                    PlayerPrefs.SetString("CompanyName", company);
                    PlayerPrefs.SetString("CompanySN", pwd);

                    // Reloads the active scene by its build index, restarting it with the new
                    // server settings.
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                });

               
            }catch(Exception)
            {
            }
        }
        /// <summary>
        /// Nothing is saved on cancel; the dialog is hidden and subscribers are notified.
        /// </summary>
        public void onCancelButtonClicked()
        {
            dialogBgGameObject.SetActive(false);
            dialogGameObject.SetActive(false);
            if (onCancelButton != null)
            {
                onCancelButton();
            }
        }
    }
}
