using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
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
            server = new StandInServer.Server(Path.Combine(Path.GetTempPath(), "cc-server-" + Guid.NewGuid().ToString("N"))).Start();
            hosts = "127.0.0.1:8089=" + server.Address + ",*=" + server.Address;
            // OssApi makes its bucket once a process; a real store keeps it for the next test's server.
            Directory.CreateDirectory(server.Store.BucketPath("your-bucket-name"));
        }

        // The sign-in's statics go back to their start values, as the next test's program starts.
        public void Dispose()
        {
            server.Stop();
            VirtualCCHelper.Role = null;
            VirtualCCHelper.AgencyId = 0;
            VirtualCCHelper.IsFactoryUser = false;
            VirtualCCHelper.Access_token = string.Empty;
        }

        // The stores that the main scene keeps when their files are missing start empty.
        private string Start(int scene, int agencyId, bool factory)
        {
            VirtualCCHelper.AgencyId = agencyId;
            VirtualCCHelper.IsFactoryUser = factory;
            VirtualCCHelper.OrderDB = null;
            VirtualCCHelper.MainOrderDB = null;
            VirtualCCHelper.FactoryMaps = null;
            VirtualCCHelper.LoadProductFlag = false;
            VirtualCCHelper.ProductInfoData = null;
            VirtualCCHelper.DesignDataList = null;
            VirtualCCHelper.RemoteData = null;
            return Play.Start(scene, hosts, seed: () =>
            {
                PlayerPrefs.SetString("ServerIP", "127.0.0.1");
                PlayerPrefs.SetString("ServerName", "Wincc_zhucekongjian024");
            });
        }

        [Fact]
        public void AFactoryDesignIsPostedListedDownloadedAndDeleted()
        {
            string data = Start(2, 21, true);
            VirtualCCHelper.FactoryMaps = new FactoryMaps();
            VirtualCCHelper.JsonFileName = null;
            Engine.Run(0.5f);
            DrawModelTests.Send(new FrameParameter(Vector2.zero, 1500f, 1200f, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null));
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
        }
    }
}
