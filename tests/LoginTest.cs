/*
 * Exercises the login scene, build index 0, against a local server. xUnit builds a new instance
 * for each test, so the constructor starts a fresh server and Dispose stops it and signs out. Most
 * tests seed PlayerPrefs before the scene starts, type credentials, click the login button and
 * wait for a popup or a scene change. They then check the popup text, the saved preferences,
 * VirtualCCHelper's static login state and the requests that the server recorded in Hits.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Comm;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Jobs 1-5: the login scene against the stand-in server.
    public class LoginTest : IDisposable
    {
        private readonly StandInServer.Server server;
        /// <summary>
        /// Filled by Play.Server with a comma-separated list of hosts; the sign-in tests pass
        /// either all of them or only the first.
        /// </summary>
        private readonly string hosts;

        public LoginTest()
        {
            server = Play.Server(out hosts);
        }

        public void Dispose()
        {
            server.Stop();
            Play.SignOut();
        }

        private static GameObject Find(string path)
        {
            // Single throws unless exactly one object matches the path, so each lookup also checks
            // uniqueness.
            return Engine.Find(path).Single();
        }

        private static void SavedServer()
        {
            // Seeding a saved server lets the scene go straight to sign-in; the first test leaves
            // these keys unset and gets the space dialog instead.
            PlayerPrefs.SetString("ServerIP", "127.0.0.1");
            PlayerPrefs.SetString("ServerName", "Wincc_zhucekongjian024");
        }

        private static string Popup()
        {
            // Returns null while no popup exists, so callers can wait on Popup() != null.
            var popup = UnityEngine.Object.FindObjectsOfType<IdentifyConfirmManager>().LastOrDefault();
            return popup == null ? null : popup.label.text;
        }

        private void SignIn(string name, string password, Func<bool> until, Action seed = null, string to = null)
        {
            // A caller's seed replaces SavedServer rather than adding to it, so a custom seed must
            // set the server keys itself, as the other-space test does.
            Play.Start(0, to ?? hosts, seed: seed ?? SavedServer);
            Play.Do("type LoginBtn/User " + name);
            Play.Do("type LoginBtn/Password " + password);
            // The click must return an empty string from Play.Do. On a timeout the failure message
            // joins the engine log and the server's hits.
            Assert.Equal("", Play.Do("click Login/LoginBtn"));
            Assert.True(Play.Until(until, 60), "no answer; log: " + string.Join("\n", Engine.Log) + string.Join("\n", server.Hits));
        }

        [Fact]
        public void StartMakesTheFoldersFillsTheRememberedLoginAndAsksForASpace()
        {
            // Play.Start returns the data folder whose subfolders are checked below.
            string data = Play.Start(0, hosts, seed: () =>
            {
                PlayerPrefs.SetString("username", "shop");
                PlayerPrefs.SetString("password", "shop123");
            });
            // The engine runs for 0.2 before the checks, so the start has time to make the folders
            // and fill the fields.
            Engine.Run(0.2f);
            foreach (string folder in new[] { "LocalDB", "OrderDB", "Config" })
            {
                Assert.True(Directory.Exists(Path.Combine(data, folder)), folder);
            }
            Assert.Equal("shop", Find("LoginBtn/User").GetComponent<InputField>().text);
            Assert.Equal("shop123", Find("LoginBtn/Password").GetComponent<InputField>().text);
            // No ServerIP is seeded, so the switch-server dialog is open from the start.
            Assert.True(UnityEngine.Object.FindObjectOfType<Assets.Scripts.Views.SwitchServerView>().dialogGameObject.activeSelf);
        }

        [Fact]
        public void TheRegisterServerRefusesASpaceAndCancelHidesTheDialog()
        {
            Play.Start(0, hosts);
            var view = UnityEngine.Object.FindObjectOfType<Assets.Scripts.Views.SwitchServerView>();
            Engine.Run(0.1f);
            // The OK handler is called directly, with no registration code typed, and the register
            // server refuses it.
            Play.Do("call switchServerDialog SwitchServerView.onOkButtonClicked");
            Assert.True(Play.Until(() => view.ShowMessage.activeSelf, 60));
            Assert.Equal("注册码不正确，请联系示例公司工程师！", view.ShowMessage.GetComponent<Text>().text);
            Assert.Contains(server.Hits, h => h.Host == "register.example" && h.Query.Contains("r=register/confirm"));
            // A refused space is not saved: ServerIP stays empty.
            Assert.Equal("", PlayerPrefs.GetString("ServerIP"));
            Play.Do("call switchServerDialog SwitchServerView.onCancelButtonClicked");
            Assert.False(view.dialogGameObject.activeSelf);
        }

        [Fact]
        public void AWrongPasswordShowsTheServersMessage()
        {
            SignIn("shop", "wrong", () => Popup() != null);
            Assert.Equal("提醒: 用户名或密码错误", Popup());
            // A failed sign-in leaves the remembered user name unset.
            Assert.Equal("", PlayerPrefs.GetString("username"));
        }

        // The server answers only under the spaces it holds: on another space the sign-in gets a 404.
        [Fact]
        public void ASpaceThatTheServerDoesNotHoldAnswersNotFound()
        {
            // The seed keeps the same address but names a space that the server does not hold, so
            // the requests land under that space's path and get a 404.
            SignIn("shop", "shop123", () => Popup() != null, () =>
            {
                PlayerPrefs.SetString("ServerIP", "127.0.0.1");
                PlayerPrefs.SetString("ServerName", "Other_space");
            });
            Assert.Equal("提醒: 当前服务端版本过旧，请更新后登陆", Popup());
            Assert.Contains(server.Hits, h => h.Path.StartsWith("/Other_space/api/") && h.Status == 404);
            // AgencyId stays 0 here, unlike the 5 that an ordinary account's sign-in sets.
            Assert.Equal(0, VirtualCCHelper.AgencyId);
        }

        [Fact]
        public void AnOrdinaryAccountGetsItsTokenAndEndsExpired()
        {
            SignIn("shop", "shop123", () => Popup() != null);
            Assert.Equal("提醒: 当前账户已过期,请及时续费", Popup());
            Assert.False(string.IsNullOrEmpty(VirtualCCHelper.Access_token));
            Assert.False(VirtualCCHelper.IsFactoryUser);
            // 5 is the shop account's agency in the server data, the same AgencyId that MainTest's
            // orders post.
            Assert.Equal(5, VirtualCCHelper.AgencyId);
            Assert.Equal("shop", PlayerPrefs.GetString("username"));
            Assert.Equal("shop123", PlayerPrefs.GetString("password"));
            Engine.Run(0.5f);
            // Half a second later the login scene is still active, so an expired account does not
            // move on.
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

            // A password with characters that mean something in a URL signs in as well.
            var users = server.Store.Table("users");
            // '#' and '&' end or split a value in a URL unless encoded, so this password checks
            // that it reaches the server intact.
            users[0]["password"] = "shop#1&2";
            server.Store.Save("users", users);
            // Signing out between attempts clears the first sign-in's state before the next one.
            Play.SignOut();
            SignIn("shop", "shop#1&2", () => Popup() != null);
            Assert.Equal("提醒: 当前账户已过期,请及时续费", Popup());

            // With the user centre unreachable the token request gets no response, and the validity check still runs.
            Play.SignOut();
            SignIn("shop", "shop#1&2", () => Popup() != null, to: hosts.Split(',')[0]);
            Assert.Equal("提醒: 当前账户已过期,请及时续费", Popup());
            // The token is now empty, yet the same expiry popup still appears.
            Assert.Equal("", VirtualCCHelper.Access_token);
        }

        [Fact]
        public void AFactoryAccountGoesToTheFactoryMainSceneThroughTheLoadingBar()
        {
            // The loading bar shows and fills a step a frame, its text telling the percentage; when full the scene loads.
            SignIn("factory", "factory123", () => UnityEngine.Object.FindObjectOfType<LoadingScene>().processBar.fillAmount is > 0 and < 1);
            // The wait above ends mid-load, while the fill is strictly between 0 and 1, so these
            // checks see the bar partly filled.
            LoadingScene loading = UnityEngine.Object.FindObjectOfType<LoadingScene>();
            Assert.True(loading.GetComponent<Canvas>().enabled);
            // The label shows the fill as a rounded whole percent; for example, a fill of 0.456
            // shows 46%.
            Assert.Equal($"加载进度：{Mathf.RoundToInt(loading.processBar.fillAmount * 100)}%", loading.infoObject.GetComponent<Text>().text);
            // The scene is still the login scene while the bar fills; the factory main scene is
            // build index 3.
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.True(Play.Until(() => SceneManager.GetActiveScene().buildIndex == 3));
            Assert.True(VirtualCCHelper.IsFactoryUser);
            Assert.Equal("示例工厂", VirtualCCHelper.FactoryName);
            // A factory account makes no access-token request in the whole sign-in.
            Assert.DoesNotContain(server.Hits, h => h.Path.EndsWith("accessToken"));
        }

        [Fact]
        public void OfflineTheFourDayRuleAndTheSavedCredentialsAreChecked()
        {
            Action saved = () =>
            {
                PlayerPrefs.SetString("username", "shop");
                PlayerPrefs.SetString("password", "shop123");
                // The last login is five days before now, beyond the four days that the test name
                // allows offline; the format is year-month-day with 24-hour time.
                PlayerPrefs.SetString("lastLoginTime", string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now.AddDays(-5)));
            };
            // With offline set, nothing reaches the server, as the final Assert.Empty on Hits
            // confirms across both starts.
            Play.Start(0, hosts, offline: true, seed: () => { SavedServer(); saved(); });
            Play.Do("click Login/LoginBtn");
            Assert.True(Play.Until(() => Popup() != null));
            Assert.Equal("当前离线登录已过期,请在线登录", Popup());
            // Its OK hides it.
            GameObject popup = UnityEngine.Object.FindObjectOfType<IdentifyConfirmManager>().gameObject;
            // The popup's object name is looked up at run time, so the click path is built from
            // it.
            Assert.Equal("", Play.Do("click " + popup.name + "/button_Ok"));
            Assert.True(Play.Until(() => !popup.activeSelf, 2));

            Play.Start(0, hosts, offline: true, seed: () =>
            {
                SavedServer();
                saved();
                // The second start is within the limit, but the password typed below differs from
                // the saved one.
                PlayerPrefs.SetString("lastLoginTime", string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
            });
            Play.Do("type LoginBtn/Password other");
            Play.Do("click Login/LoginBtn");
            Engine.Run(0.5f);
            // The mismatched offline password shows no popup and leaves the scene at 0.
            Assert.Null(Popup());
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            // No request was made in either offline attempt.
            Assert.Empty(server.Hits);
        }

        [Fact]
        public void ExitAsksFirstAndADoubleClickSwitchesTheLanguage()
        {
            Play.Start(0, hosts, seed: SavedServer);
            // DoExit only opens the confirmation; QuitRequested stays false until its OK is
            // pressed.
            Play.Do("call LoginBtn LoginIdentify.DoExit");
            var confirm = UnityEngine.Object.FindObjectOfType<Assets.Scripts.Views.CCMainConfirmView>();
            Assert.Equal("确定退出应用吗?", confirm.contentTextGameObject.GetComponent<Text>().text);
            Assert.False(Engine.QuitRequested);
            Play.Do("call confirmViewGameObject CCMainConfirmView.onOkButtonClicked");
            Assert.True(Engine.QuitRequested);

            Play.Start(0, hosts, seed: SavedServer);
            // The two clicks make the double click, and the wait allows time for the preference to
            // be written after them.
            Play.Do("click LanguageBtn");
            Play.Do("click LanguageBtn");
            Assert.True(Play.Until(() => PlayerPrefs.GetString("LocalLanguage") == "English", 2));
            Assert.Equal("English", VirtualCCHelper.LocalLanguage);
        }
    }
}
