/*
 * Reports analytics events through MtaService. Scene and save events carry only the local time.
 * The login event carries the company and user names read from PlayerPrefs and then ends a page
 * track. MtaManager is created lazily on the first GetInstance call and the same object is
 * returned afterwards.
 */
namespace Assets.Scripts.Comm
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;

    public class MtaManager
    {
        private static MtaManager instance = null;
        public static MtaManager GetInstance()
        {
            if (instance == null)
                instance = new MtaManager();
            return instance;
        }

        public void SendSceneMsg(CCSceneEnum ccScene)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            // The time is written as a four-digit year, a hyphen, the month and day run together,
            // a hyphen, then 24-hour hours, minutes and seconds.
            dict.Add("Time", string.Format("{0:yyyy-MMdd-HHmmss}", System.DateTime.Now));
            // The event id is the enum member's name, so renaming a CCSceneEnum member changes the
            // id that gets reported.
            MtaService.TrackCustomKVEvent(ccScene.ToString(), dict);
        }

        // 统计登录空间名称和人员名称
        public void MtaSendLoginInfo()
        {

            // Each PlayerPrefs read falls back to a fixed default when the key is absent, so both
            // SpaceInfo and UserInfo always have a value.
            string companyName = PlayerPrefs.GetString("CompanyName", "示例公司");  // 公司名称
            string usrName = PlayerPrefs.GetString("username", "Test");  // 用户名
            Dictionary<string, string> dict = new Dictionary<string, string>();//（ SpaceInfo 登录的空间名称， UserInfo 登录的用户名称） );            
            dict.Add("SpaceInfo", companyName);
            dict.Add("UserInfo", usrName);
            MtaService.TrackCustomKVEvent("LoginInfo", dict);   // 自定义事件 LoginInfo
            // The page track is ended right after the login event is sent.
            MtaService.TrackEndPage("Exit_Login_ZenraVan");
        }

        // 保存画图数据
        public void MtaSendSaveInfo()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("Time", string.Format("{0:yyyy-MMdd-HHmmss}", System.DateTime.Now));
            MtaService.TrackCustomKVEvent("SaveDraw", dict);   // 自定义事件 SaveDraw
        }
    }
}
