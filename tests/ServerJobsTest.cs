using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Comm;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    // The factory library's job through the stand-in server (job 16).
    public class ServerJobsTest : IDisposable
    {
        private readonly StandInServer.Server server;
        private readonly string hosts;

        public ServerJobsTest()
        {
            server = Play.Server(out hosts);
            // OssApi makes its bucket once a process; a real store keeps it for the next test's server.
            Directory.CreateDirectory(server.Store.BucketPath("your-bucket-name"));
        }

        public void Dispose()
        {
            server.Stop();
            Play.SignOut();
        }

        // The factory account signs in, draws from its library, and its save uploads the design.
        [Fact]
        public void AFactoryDesignIsPostedListedDownloadedAndDeleted()
        {
            // The statics of a fresh program.
            VirtualCCHelper.FactoryMaps = null;
            VirtualCCHelper.RemoteData = null;
            VirtualCCHelper.JsonFileName = null;
            string data = Play.Start(0, hosts, seed: () =>
            {
                PlayerPrefs.SetString("ServerIP", "127.0.0.1");
                PlayerPrefs.SetString("ServerName", "Wincc_zhucekongjian024");
            });
            Play.Do("type LoginBtn/User factory");
            Play.Do("type LoginBtn/Password factory123");
            Play.Do("click Login/LoginBtn");
            Assert.True(Play.Until(() => SceneManager.GetActiveScene().buildIndex == 3, 60), string.Join("\n", Engine.Log));
            Play.Do("call GUI CCMainView.onType2ButtonClicked");
            Assert.Equal("", Play.Do("call FactoryMapDB CCFactoryMapDBView.DoDraw"));
            Assert.True(Play.Until(() => SceneManager.GetActiveScene().buildIndex == 2, 60), string.Join("\n", Engine.Log));
            DrawModelTests.Click("FrameTool", 0, 0);
            Play.Do("call RootGroupObject CCCenterView.SaveCC");
            Assert.True(Play.Until(() => SceneManager.GetActiveScene().buildIndex == 3, 60));
            string name = VirtualCCHelper.FactoryMaps.productList.Single().MapName;
            Assert.Contains(server.Hits, h => h.Method == "PUT" && h.Path == "/your-bucket-name/MobileCC/Maps/xge/" + name + ".zip");
            Assert.Contains(server.Hits, h => h.Path.EndsWith("/Postcc_design_mobile") && h.Body.Contains("\"user_id\":21"));

            // Another device: the library lists the server's design and downloads its zip.
            foreach (string file in Directory.GetFiles(Path.Combine(data, "LocalDB"), name + "*"))
            {
                File.Delete(file);
            }
            Play.Do("call GUI CCMainView.onType2ButtonClicked");
            Play.Do("call FactoryMapDB CCFactoryMapDBView.DoRefrence");
            Assert.True(Play.Until(() => File.Exists(Path.Combine(data, "LocalDB", name + "CCData")), 60));
            Assert.Equal(name, VirtualCCHelper.RemoteData.Single().design_name);

            VirtualCCHelper.FactoryMaps.productList.Single().selected = true;
            Play.Do("call FactoryMapDB CCFactoryMapDBView.DoDelete");
            Assert.True(Play.Until(() => VirtualCCHelper.RemoteData.Count == 0, 60));
            Assert.Empty(VirtualCCHelper.FactoryMaps.productList);
            Assert.Equal("[]", File.ReadAllText(Path.Combine(server.Store.Root, "design_mobile.json")));

            // With the server down the save says so and stays in the drawing.
            Play.Do("call FactoryMapDB CCFactoryMapDBView.DoDraw");
            Assert.True(Play.Until(() => SceneManager.GetActiveScene().buildIndex == 2, 60));
            DrawModelTests.Click("FrameTool", 0, 0);
            server.Stop();
            Play.Do("call RootGroupObject CCCenterView.SaveCC");
            Assert.True(Play.Until(() => GameObject.Find("DrawInfoCenter")?.GetComponent<Assets.Scripts.Views.CCDrawInfoCenterView>().contents.text == "网络异常：上传图库失败", 60), string.Join("\n", Engine.Log));
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

            // A start with the server down: the library has no remote list, and a delete removes the selected map here.
            VirtualCCHelper.RemoteData = null;
            Play.Do("scene 3");
            VirtualCCHelper.FactoryMaps.productList.Single().selected = true;
            Assert.Equal("", Play.Do("call FactoryMapDB CCFactoryMapDBView.DoDelete"));
            Assert.Empty(VirtualCCHelper.FactoryMaps.productList);
        }
    }
}
