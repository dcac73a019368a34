using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Assets.Scripts.Comm;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The main and factory scenes' jobs that go through the stand-in server (jobs 6, 13, 16).
    public class ServerJobsTest : IDisposable
    {
        private readonly StandInServer.Server server;
        private readonly string hosts;

        public ServerJobsTest()
        {
            server = new StandInServer.Server(Path.Combine(Path.GetTempPath(), "cc-server-" + Guid.NewGuid().ToString("N"))).Start();
            hosts = "127.0.0.1:8089=" + server.Address + ",*=" + server.Address;
        }

        public void Dispose()
        {
            server.Stop();
        }

        private string Start(int scene, int agencyId, bool factory, string role = "")
        {
            VirtualCCHelper.AgencyId = agencyId;
            VirtualCCHelper.IsFactoryUser = factory;
            VirtualCCHelper.Role = role;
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
        public void TheMainSceneLoadsTheAgentsProductsAndTheDesignLibrary()
        {
            string data = Start(1, 6, false);
            Assert.True(Play.Until(() => VirtualCCHelper.LoadProductFlag && VirtualCCHelper.DesignDataList != null
                && VirtualCCHelper.DesignCatelogDataList != null, 60));
            Assert.Equal(new[] { 2, 3 }, VirtualCCHelper.ProductInfoData.ProductInfoList.Select(p => p.Id).ToArray());
            Assert.Equal("推拉门90系列", VirtualCCHelper.GetProductInfo(2).Name);
            Assert.Contains(server.Hits, h => h.Path.EndsWith("/api/product/byagent/6"));
            Assert.Equal(3, VirtualCCHelper.DesignDataList.Count);
            Assert.Equal(2, VirtualCCHelper.DesignCatelogDataList.Count);
            Assert.Contains("推拉门90系列", File.ReadAllText(Path.Combine(data, "Config", VirtualCCHelper.LocalProduceFileName)));
        }

        [Fact]
        public void TheFactoryLibraryListsDownloadsAndDeletesTheServersDesigns()
        {
            File.WriteAllText(Path.Combine(server.Store.Root, "design_mobile.json"),
                "[{\"id\":7,\"user_id\":21,\"user_name\":\"示例工厂\",\"design_name\":\"D1\"}]");
            string folder = Path.Combine(server.Store.Root, "objects", "your-bucket-name", "MobileCC", "Maps", "xge");
            Directory.CreateDirectory(folder);
            using (ZipArchive zip = ZipFile.Open(Path.Combine(folder, "D1.zip"), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("D1CCData").Open()))
            {
                writer.Write("{}");
            }

            string data = Start(3, 21, true);
            Play.Do("call GUI CCMainView.onType2ButtonClicked");
            Play.Do("call FactoryMapDB CCFactoryMapDBView.DoRefrence");
            Assert.True(Play.Until(() => File.Exists(Path.Combine(data, "LocalDB", "D1CCData")), 60));
            MCCMapInfo map = VirtualCCHelper.FactoryMaps.productList.Single();
            Assert.Equal("D1", map.MapName);

            map.selected = true;
            Play.Do("call FactoryMapDB CCFactoryMapDBView.DoDelete");
            Assert.True(Play.Until(() => VirtualCCHelper.RemoteData.Count == 0, 60));
            Assert.Empty(VirtualCCHelper.FactoryMaps.productList);
            Assert.Contains(server.Hits, h => h.Method == "DELETE" && h.Query == "?id=7" && h.Status == 200);
        }
    }
}
