/*
 * Exercises the main scene, build index 1, against a local server, a fresh one for each test.
 * StartMain seeds PlayerPrefs, a project file, a category file, and the files of one design and
 * one library map under the data folder, resets VirtualCCHelper's static data and starts the
 * scene, optionally after a sign-in. Tests then drive views by calling their handlers or clicking,
 * wait with Play.Until, and check the static data, the Config files, the files on disk and the
 * server's recorded hits. FreshData runs in each seed and at Dispose because those static fields
 * outlive a scene; clearing them before a reload makes scene 1 read its files again.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Jobs 6-16: the main scene (`--scene 1`) against the stand-in server.
    public class MainTest : IDisposable
    {
        private readonly StandInServer.Server server;
        private readonly string hosts;

        public MainTest()
        {
            server = Play.Server(out hosts);
        }

        public void Dispose()
        {
            server.Stop();
            // The static data outlives the test, so it is reset here as well as in the next test's
            // seed.
            FreshData();
        }

        // The data that the main scene keeps in memory across scenes, as a fresh start has it (the agent 5's account).
        private static void FreshData()
        {
            VirtualCCHelper.ProjectCategoryInfoData = null;
            VirtualCCHelper.ProductCategoryInfoData = null;
            VirtualCCHelper.currentProjectCategory = null;
            VirtualCCHelper.currentProductCategory = null;
            VirtualCCHelper.ProductInfoData = null;
            VirtualCCHelper.DesignCatelogDataList = null;
            VirtualCCHelper.DesignDataList = null;
            VirtualCCHelper.OrderDB = null;
            VirtualCCHelper.MainOrderDB = null;
            VirtualCCHelper.SettingDB = null;
            // The QR test waits for this flag to turn true after the startup sync, so it has to
            // start false.
            VirtualCCHelper.IsSyncServerData = false;
            VirtualCCHelper.IsFactoryUser = false;
            VirtualCCHelper.Role = string.Empty;
            // 5 is the shop agency whose products and orders the server data holds; the order test
            // finds it again in the posted body.
            VirtualCCHelper.AgencyId = 5;
            VirtualCCHelper.Access_token = string.Empty;
            VirtualCCHelper.LoadProductFlag = false;
            VirtualCCHelper.filterStr = string.Empty;
            VirtualCCHelper.type = 1;
        }

        private static string Config(string name)
        {
            return File.ReadAllText(VirtualCCHelper.ConfigFolderPath + name);
        }

        private static T View<T>() where T : Component
        {
            // Single fails when the view is missing or duplicated, so every caller also checks
            // that exactly one exists.
            return UnityEngine.Object.FindObjectsOfType<T>().Single();
        }

        // The main scene as a login leaves it, with one customer project holding one saved design;
        // with signIn, after the shop account's sign-in, which sets its role and agency.
        private void StartMain(bool signIn = false)
        {
            Action seed = () =>
            {
                PlayerPrefs.SetString("ServerIP", "127.0.0.1");
                PlayerPrefs.SetString("ServerName", "Wincc_zhucekongjian024");
                FreshData();
                // Settings.Webcam points the camera at an image file under LocalDB; tests set it
                // to null to have no camera.
                Settings.Webcam = Path.Combine(Settings.DataPath, "LocalDB", "FactoryMaps-2019-0108-143339QR.png");
                // One project with id 1 holds one design with MapID 7; a project created later
                // gets the next id, 2.
                var project = new MCCProjectCategoryInfo { Id = 1, Name = "李四", Telephone = "139", dateTime = DateTime.Now.ToString() };
                project.productList.Add(new MCCMapInfo { MapName = "李四-2026-1213-100000", MapID = 7, isProject = true });
                var projects = new MCCProjectCategoryInfoData();
                projects.ProjectCategoryInfoList.Add(project);
                string folder = Path.Combine(Settings.DataPath, "Config");
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "ProjectCategoryJson"), JsonUtility.ToJson(projects));
                // Category id 101 is the one that ImportMap picks as Item-101 in the import view's
                // left list.
                var category = new MCCProductCategoryInfo { Id = 101, Name = "平开窗" };
                category.productList.Add(new MCCMapInfo { MapName = "平开-1", MapID = 8 });
                var categories = new MCCProductCategoryInfoData();
                categories.ProductCategoryInfoList.Add(category);
                File.WriteAllText(Path.Combine(folder, "CategoryJson"), JsonUtility.ToJson(categories));
                // The design's files go in the project's own subfolder, named by getSubDirName,
                // while the library map's files lie directly in LocalDB.
                string dir = Path.Combine(Settings.DataPath, "LocalDB", project.getSubDirName());
                Directory.CreateDirectory(dir);
                // The design is 1500 x 1500 mm and the library map 5349 x 1500 mm (their WHData, as the draw scene saves it).
                foreach (string tail in new[] { "", ".png", "L.png", "CCData", "WHData" })
                {
                    // Only the WHData files have content; the other four files of each map hold an
                    // empty JSON object.
                    File.WriteAllText(Path.Combine(dir, "李四-2026-1213-100000" + tail), tail == "WHData" ? "{\"totalWidthMM\":1500,\"totalHeightMM\":1500}" : "{}");
                    File.WriteAllText(Path.Combine(Settings.DataPath, "LocalDB", "平开-1" + tail), tail == "WHData" ? "{\"totalWidthMM\":5349,\"totalHeightMM\":1500}" : "{}");
                }
            };
            // With signIn, the shop account signs in first. The seed clears Role and AgencyId so
            // that only the sign-in can set them.
            if (signIn)
            {
                Play.SignIn(hosts, () =>
                {
                    seed();
                    VirtualCCHelper.Role = null;
                    VirtualCCHelper.AgencyId = 0;
                });
                // Scene 1 is loaded after the sign-in rather than started fresh, so the signed-in
                // state carries into it.
                Play.Do("scene 1");
            }
            else
            {
                Play.Start(1, hosts, seed: seed);
            }
            // The scene is ready once the design card Item-0 exists; if it never appears, the
            // engine log is the failure message.
            Assert.True(Play.Until(() => Engine.Find("ProjectDB/TargetGroup/Item-0").Count == 1), string.Join("\n", Engine.Log));
        }

        // After the sign-in, the products are the agent 5's (its own two and the one of every agent).
        [Fact]
        public void StartLoadsTheConfigFilesAndTheServerProducts()
        {
            StartMain(true);
            // The wait covers the products and the design catalogues and designs, which come from
            // the server after the scene shows its cards.
            Assert.True(Play.Until(() => VirtualCCHelper.LoadProductFlag && VirtualCCHelper.DesignCatelogDataList != null
                && VirtualCCHelper.DesignDataList != null), string.Join("\n", Engine.Log));
            Assert.Equal(new[] { 1, 2, 3 }, VirtualCCHelper.ProductInfoData.ProductInfoList.Select(p => p.Id).ToArray());
            Assert.Contains("阳光房工厂款", Config("ProduceJson"));
            // The server supplies two design catalogues and three designs for this agency.
            Assert.Equal(2, VirtualCCHelper.DesignCatelogDataList.Count);
            Assert.Equal(3, VirtualCCHelper.DesignDataList.Count);
            // Index 0 is the seeded category and index 1 is the factory library added after it.
            Assert.Equal("FactoryMaps", VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList[1].Name);
            Assert.True(File.Exists(VirtualCCHelper.ConfigFolderPath + "SettingJson"));
            Assert.Equal("李四", VirtualCCHelper.currentProjectCategory.Name);
            // A category file with no categories gets the factory library alone.
            File.WriteAllText(VirtualCCHelper.ConfigFolderPath + "CategoryJson", "{\"ProductCategoryInfoList\":[]}");
            // An empty category list has replaced the seeded one; clearing the static data makes
            // the reload read that file rather than reuse the earlier list.
            FreshData();
            Play.Do("scene 1");
            Assert.Equal("FactoryMaps", VirtualCCHelper.ProductCategoryInfoData.ProductCategoryInfoList.Single().Name);
        }

        [Fact]
        public void ACustomerProjectIsCreatedWithItsInfo()
        {
            StartMain();
            Play.Do("call ProjectsMgr CCProjectsMgrView.onCreateButtonClicked");
            Play.Do("type projectInfoViewGameObject/nameInputFieldGameObject 张三");
            Play.Do("type projectInfoViewGameObject/telephoneInputFieldGameObject 13800000000");
            Play.Do("type projectInfoViewGameObject/addressInputFieldGameObject 青岛");
            Play.Do("call projectInfoViewGameObject CCMainProjectInfoView.onOkButtonClicked");
            // The new project gets id 2, one past the seeded project's 1, and its card appears in
            // the project manager.
            Assert.Equal(2, VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Single(p => p.Name == "张三").Id);
            Assert.Single(Engine.Find("ProjectsMgr/TargetGroup/Item-2"));
            // The next start reads the saved project, which names the folder made for its designs.
            FreshData();
            // Reloading scene 1 shows that the project, with its address, was written to
            // ProjectCategoryJson and not only kept in memory.
            Play.Do("scene 1");
            var saved = VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Single(p => p.Name == "张三");
            Assert.Equal("青岛", saved.Address);
            Assert.True(Directory.Exists(VirtualCCHelper.JsonFolderPath + saved.getSubDirName()));
        }

        [Fact]
        public void TheProjectFilterShowsOnlyTheMatchingDesigns()
        {
            StartMain();
            // The filter text matches no design, so the design card list empties.
            Play.Do("type ProjectsMgr/filterStrGameObject 王五");
            Play.Do("call ProjectsMgr CCProjectsMgrView.onFilterByStrButtonClicked");
            Assert.True(Play.Until(() => Engine.Find("ProjectDB/TargetGroup/Item-0").Count == 0));
            // Show all clears the filter and restores the one card.
            Play.Do("call ProjectsMgr CCProjectsMgrView.onShowAllButtonClicked");
            Assert.True(Play.Until(() => Engine.Find("ProjectDB/TargetGroup/Item-0").Count == 1));
        }

        [Fact]
        public void AMapCategoryIsCreated()
        {
            StartMain();
            // Switches the main view to the map library, where the create button makes a category.
            Play.Do("call GUI CCMainView.onType2ButtonClicked");
            Play.Do("call MapsMgr CCMapsMgrView.onCreateButtonClicked");
            Play.Do("type MapsMgr/getnameViewGameObject/nameInputFieldGameObject 阳台");
            Play.Do("call MapsMgr/getnameViewGameObject CCMainGetnameView.onOkButtonClicked");
            // The new category is written to CategoryJson at once.
            Assert.Contains("阳台", Config("CategoryJson"));
        }

        [Fact]
        public void ADesignCardIsCopiedFromItsOperationPanel()
        {
            StartMain();
            // The more button opens the card's operation panel, whose first copy button copies the
            // design.
            Play.Do("call ProjectDB/TargetGroup/Item-0 CCProjectItemView.onMoreButtonClicked");
            Play.Do("call ProjectDB/TargetGroup/Item-0 CCProjectItemView.onCopyButton1Clicked");
            Assert.True(Play.Until(() => Engine.Find("ProjectDB/TargetGroup/Item-1").Count == 1));
            // The copy is the project's second design; its name is the original's with the final
            // number raised by one.
            string copy = VirtualCCHelper.currentProjectCategory.productList[1].MapName;
            Assert.Equal("李四-2026-1213-100001", copy);
            Assert.Contains(copy, Config("ProjectCategoryJson"));
            // The copy's files, WHData included, are written beside the original in the project
            // folder.
            Assert.True(File.Exists(VirtualCCHelper.JsonFolderPath + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + copy + "WHData"));
            // A move target picked and then cancelled is not kept: OK in the next opening, with no pick, moves nothing.
            Play.Do("call ProjectDB/TargetGroup/Item-0 CCProjectItemView.onMoreButtonClicked");
            Play.Do("call ProjectDB/TargetGroup/Item-0 CCProjectItemView.onMoveToButton1Clicked");
            // Item-1 of the move list is picked and then cancelled.
            Play.Do("call moveToViewGameObject/TargetGroup/Item-1 CCProjectLeftMgrItemView.onItemButtonClicked");
            Play.Do("call moveToViewGameObject CCMainMoveToView.onCancelButtonClicked");
            Play.Do("call ProjectDB/TargetGroup/Item-0 CCProjectItemView.onMoveToButton1Clicked");
            // OK with nothing picked this time leaves the original as the project's first design.
            Play.Do("call moveToViewGameObject CCMainMoveToView.onOkButtonClicked");
            Assert.Equal("李四-2026-1213-100000", VirtualCCHelper.currentProjectCategory.productList[0].MapName);
            Play.Do("wait 0.1");
            // Item-1 is the copy's card. Clicking it makes the copy the current JSON file and
            // opens the draw scene, build index 2.
            Play.Do("click ProjectDB/TargetGroup/Item-1");
            Assert.Equal(copy, VirtualCCHelper.JsonFileName);
            Assert.True(Play.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2));
        }
    
        private static void ImportMap()
        {
            Play.Do("call GUI CCMainView.onImportButtonClicked");
            // Category 101, seeded in CategoryJson, is picked on the left; after the short wait
            // its first map is selected on the right and imported.
            Play.Do("call importGameObject/leftTargetGroup/Item-101 CCLeftMgrItemView.onItemButtonClicked");
            Play.Do("wait 0.1");
            Play.Do("call importGameObject/rightTargetGroup/Item-0 CCMapItemView.onSelectedPanelClicked");
            Play.Do("call importGameObject CCMainImportView.onOkButtonClicked");
            // The import is done when the project's second card, Item-1, appears.
            Assert.True(Play.Until(() => Engine.Find("ProjectDB/TargetGroup/Item-1").Count == 1));
        }

        // The send-order button stays off for the default space: its handler is called behind the gate.
        // The library map is imported first; only the selected designs are ordered: the design, and with
        // twoDesigns the library map too, which takes the same product.
        private CCUISaveView OpenOrder(bool signIn = false, bool twoDesigns = false)
        {
            StartMain(signIn);
            ImportMap();
            // The order rows pick from the server products, so the start waits for LoadProductFlag
            // before the order view opens.
            Assert.True(Play.Until(() => VirtualCCHelper.LoadProductFlag));
            Assert.False(View<CCMainView>().sendOrderBtn.interactable);
            // Item-0 is the design and Item-1 is the imported library map.
            Play.Do("call ProjectDB/TargetGroup/Item-0 CCProjectItemView.onSelectedPanelClicked");
            if (twoDesigns)
            {
                Play.Do("call ProjectDB/TargetGroup/Item-1 CCProjectItemView.onSelectedPanelClicked");
            }
            Play.Do("call GUI CCMainView.onSendOrderButtonClicked");
            Assert.Equal(twoDesigns ? 2 : 1, View<CCUISaveView>().selectedMapInfos.Count);
            // Argument 0 picks each row's first product, so both rows take the same one.
            Play.Do("call orderUIGameObject/TargetGroup/Item-0 CCOrderDetailItemView.onProductSelected 0");
            if (twoDesigns)
            {
                Play.Do("call orderUIGameObject/TargetGroup/Item-1 CCOrderDetailItemView.onProductSelected 0");
            }
            // Only the first row gets a count of 2 and a note.
            Play.Do("type Item-0/countInputField 2");
            Play.Do("type Item-0/otherInfoInputField 加急");
            return View<CCUISaveView>();
        }

        // The agent's order: its main and child order ids and status come back from the server and are saved;
        // the main-orders page shows the child order's status and the confirmation's images.
        [Fact]
        public void AnOrderIsSentWithItsProductCountAndNote()
        {
            // This runs signed in, with both designs in the order.
            OpenOrder(true, true);
            // As saved with SaveToLocal off, the design has no WHData: its product, chosen again, keeps the catalogue size.
            File.Delete(VirtualCCHelper.JsonFolderPath + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/李四-2026-1213-100000WHData");
            // The row's product is picked again after the file is deleted, so its size is taken
            // now, without WHData.
            Play.Do("call orderUIGameObject/TargetGroup/Item-0 CCOrderDetailItemView.onProductSelected 0");
            Play.Do("click orderUIGameObject/SendBtnObj");
            // The main order appears once the server has answered; if it never does, the engine
            // log is printed.
            Assert.True(Play.Until(() => VirtualCCHelper.MainOrderDB.LocalMainOrderList.Any()), string.Join("\n", Engine.Log));
            // 100001 is the main order id that the server assigned, and the child order id adds -1
            // to it.
            Assert.Equal("100001", VirtualCCHelper.MainOrderDB.LocalMainOrderList.Single().orderID);
            MCCOrderInfo order = VirtualCCHelper.OrderDB.LocalOrderList[0];
            Assert.Equal(CCOrderStatus.SendSuccess, order.OrderStatus);
            Assert.Equal("100001-1", order.CCOrderID);
            // The child order and the main order are each written to their own Config file.
            Assert.Contains("100001-1", Config("OrderInfoJson"));
            Assert.Contains("100001", Config("MainOrderInfoJson"));
            // The order file is named after the design and holds the typed note and the count of
            // 2.
            string sent = File.ReadAllText(VirtualCCHelper.OrderFolderPath + "李四-2026-1213-100000");
            Assert.Contains("加急", sent);
            Assert.Contains("\"count\":2", sent);
            // The library map is posted at its own size, the design with no WHData at its product's, 1500 x 1200.
            Assert.Contains(server.Hits, h => h.Body.Contains("\"agency_id\":5") && h.Body.Contains("\"width\":1500.0,\"height\":1200.0")
                && h.Body.Contains("\"width\":5349.0,\"height\":1500.0"));
            // The design's image ending in L.png is uploaded to the object store with a PUT.
            Assert.Contains(server.Hits, h => h.Method == "PUT" && h.Path == "/your-bucket-name/MobileCC/SendMaps/李四-2026-1213-100000L.png");

            Play.Do("call GUI CCMainView.onShowMineViewButtonClicked");
            Play.Do("call mineViewGameObject CCMineView.onMyMainOrderButtonClicked");
            // The mine view's main-order list shows one row with a status button.
            Assert.True(Play.Until(() => Engine.Find("Item-0/StatusBtn").Count == 1));
            Play.Do("click Item-0/StatusBtn");
            Assert.True(Play.Until(() => UnityEngine.Object.FindObjectsOfType<CCChildOrderItem>().Any()), string.Join("\n", Engine.Log));
            // The status text gives the child order id and its status on two lines.
            Assert.Equal("子单号:100001-1\n状态:待审核", UnityEngine.Object.FindObjectOfType<CCChildOrderItem>().statusText.text);
            Play.Do("click Item-0/ConfirmBtn");
            // The confirmation view lists the uploaded image by its public address on the object
            // store.
            Assert.True(Play.Until(() => UnityEngine.Object.FindObjectOfType<ConfirmationsMgr>() != null));
            Assert.Contains("http://your-bucket-name.oss-cn-qingdao.aliyuncs.com/MobileCC/SendMaps/李四-2026-1213-100000L.png",
                UnityEngine.Object.FindObjectOfType<ConfirmationsMgr>().pathList);
            Play.Do("call myorderListViewGameObject CCMainOrderListView.onBackButtonClicked");
            // Back removes the list's object rather than only hiding it.
            Assert.Empty(Engine.Find("myorderListViewGameObject"));

            // A later order of a copy of the library map, for another customer: the first order keeps its own.
            Play.Do("call ProjectDB/TargetGroup/Item-1 CCProjectItemView.onMoreButtonClicked");
            // Item-1 is the imported library map, and its copy becomes Item-2.
            Play.Do("call ProjectDB/TargetGroup/Item-1 CCProjectItemView.onCopyButton1Clicked");
            Assert.True(Play.Until(() => Engine.Find("ProjectDB/TargetGroup/Item-2").Count == 1));
            Play.Do("call ProjectDB/TargetGroup/Item-2 CCProjectItemView.onSelectedPanelClicked");
            Play.Do("call GUI CCMainView.onSendOrderButtonClicked");
            // The wait lets the order rows appear before the product is picked.
            Play.Do("wait 0.1");
            Play.Do("call orderUIGameObject/TargetGroup/Item-0 CCOrderDetailItemView.onProductSelected 0");
            // A different customer name is typed for this order.
            Play.Do("type orderUIGameObject/CustomNameObject 王五");
            Play.Do("click orderUIGameObject/SendBtnObj");
            Assert.True(Play.Until(() => VirtualCCHelper.MainOrderDB.LocalMainOrderList.Count == 2), string.Join("\n", Engine.Log));
            // order is the object held from the first send; the second send leaves its customer
            // name unchanged.
            Assert.Equal("李四", order.customerOrderData.customer_name);

            // With the server down the rows' requests get no response, which they take as a failure: the two rows' image
            // checks, then a row's status and confirmation.
            server.Stop();
            // The server has stopped, so every later request gets no response.
            Play.Do("call mineViewGameObject CCMineView.onMyMainOrderButtonClicked");
            Assert.True(Play.Until(() => Engine.Find("Item-0/StatusBtn").Count == 1));
            Play.Do("click Item-0/StatusBtn");
            Play.Do("click Item-0/ConfirmBtn");
            Assert.True(Play.Until(() => Engine.Log.Count(x => x.Contains("OrderFromForKS") && x.Contains("failed")) == 4));
            // None of the failed requests led to a NullReferenceException in the log.
            Assert.DoesNotContain(Engine.Log, x => x.Contains("NullReferenceException"));
        }

        // The price button shows for the boss role, which the shop account's sign-in sets.
        [Fact]
        public void ThePriceViewShowsTheAgentPriceOfEachDesign()
        {
            // The signed-in start sets the boss role that shows PriceObj; only the design is
            // ordered.
            CCUISaveView saveView = OpenOrder(true);
            Assert.True(saveView.PriceObj.activeSelf);
            Play.Do("click orderUIGameObject/PriceObj");
            CCOrderPriceView priceView = View<CCOrderPriceView>();
            // Prices come back keyed by row index, and the wait ends when row 0 has its list.
            Assert.True(Play.Until(() => priceView.agentPrices.ContainsKey(0)), string.Join("\n", Engine.Log));
            // 380 is the agent price that the server holds for the chosen product, priced per
            // square metre as the row text shows.
            Assert.Equal("380", priceView.agentPrices[0].Single().price);
            // The count of 2 typed into the order row carries into the price view's design list.
            Assert.Equal(2, priceView.customerDesignList[0].count);
            Assert.Contains("380/平方米", Engine.Find("OrderPriceUIObj/TargetGroup/Item-0").Single().GetComponentInChildren<Text>().text);
        }
    
        [Fact]
        public void AMapIsImportedFromTheLibraryIntoTheProject()
        {
            StartMain();
            ImportMap();
            // The imported map is the project's second design, renamed with the project's name as
            // its prefix.
            string imported = VirtualCCHelper.currentProjectCategory.productList[1].MapName;
            Assert.StartsWith("李四-", imported);
            // Its CCData is copied into the project's folder.
            Assert.True(File.Exists(VirtualCCHelper.JsonFolderPath + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + imported + "CCData"));
            Assert.Contains(imported, Config("ProjectCategoryJson"));
            // The show panel displays the project's designs as grid items named after them.
            Play.Do("call GUI CCMainView.DoOpenShowPanel");
            // The slider's midpoint sets the grid cell size, checked below to be 1220 x 915.
            Play.Do("slide GUI/SliderBtn 0.5");
            Assert.Single(Engine.Find("ShowObjectGroup/Item-" + imported));
            Assert.Equal(new Vector2(1220, 915), View<CCMainView>().GridLayoutGroup.cellSize);
        }

        [Fact]
        public void TheMineMenuShowsTheOrdersAndLogsOut()
        {
            StartMain();
            // The order is added in memory only, with status SendSuccess and id 88, so the list
            // has one row to show.
            VirtualCCHelper.OrderDB.LocalOrderList.Add(new MCCOrderInfo { OrderName = "李四-2026-1213-100000", OrderStatus = CCOrderStatus.SendSuccess, CCOrderID = "88" });
            Play.Do("call GUI CCMainView.onShowMineViewButtonClicked");
            Play.Do("call mineViewGameObject CCMineView.onMyOrderButtonClicked");
            Assert.True(Play.Until(() => Engine.Find("orderListViewGameObject/TargetGroup/Item-0").Count == 1));
            // The row text carries the status's text and the order id.
            Assert.Contains("发送成功 88", Engine.Find("orderListViewGameObject/TargetGroup/Item-0").Single().GetComponentInChildren<Text>().text);
            Play.Do("call mineViewGameObject CCMineView.onBackButtonClicked");
            Play.Do("wait 1");
            // Confirming the back button's prompt logs out.
            Play.Do("call mineViewGameObject/confirmViewGameObject CCMainConfirmView.onOkButtonClicked");
            // Logging out returns to the login scene, build index 0.
            Assert.True(Play.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0));
        }

        // A factory design on the server: its record and the zip of its files, as a factory account's save leaves them.
        private void FactoryDesign()
        {
            // The record's design name ties it to the zip below and to the QR code that the test
            // generates.
            server.Store.Save("design_mobile", new System.Text.Json.Nodes.JsonArray(new System.Text.Json.Nodes.JsonObject { ["id"] = 1, ["design_name"] = "FactoryMaps-2019-0108-143339" }));
            // ObjectPath gives the file behind that object key in the server's store, and the zip
            // is written there.
            string zip = server.Store.ObjectPath("your-bucket-name", "MobileCC/Maps/xge/FactoryMaps-2019-0108-143339.zip");
            Directory.CreateDirectory(Path.GetDirectoryName(zip));
            using (var archive = System.IO.Compression.ZipFile.Open(zip, System.IO.Compression.ZipArchiveMode.Create))
            {
                foreach (string tail in new[] { "", ".png", "L.png", "CCData", "WHData" })
                {
                    // Each of the five entries holds an empty JSON object, like the seeded
                    // designs' files.
                    using (var writer = new StreamWriter(archive.CreateEntry("FactoryMaps-2019-0108-143339" + tail).Open()))
                    {
                        writer.Write("{}");
                    }
                }
            }
        }

        [Fact]
        public void AScannedQRCodeCopiesTheFactoryDesignIntoTheProject()
        {
            FactoryDesign();
            StartMain();
            // The start syncs the factory design from the server, and its CCData lands in the JSON
            // folder.
            Assert.True(Play.Until(() => File.Exists(VirtualCCHelper.JsonFolderPath + "FactoryMaps-2019-0108-143339CCData")), string.Join("\n", Engine.Log));
            // The sync is done once its flag is set and its progress object is gone.
            Assert.True(Play.Until(() => VirtualCCHelper.IsSyncServerData && Engine.Find("SyncServerData").Count == 0));
            // Generates the QR code for the design's name, which the camera view then finds.
            QRGenerate.Instance.Generate("FactoryMaps-2019-0108-143339");
            Play.Do("call GUI CCMainView.onOpenCameraClicked");
            // The result panel shows once a code is recognised.
            Assert.True(Play.Until(() => View<QRScaner>().resultObj.activeSelf));
            // Add copies the design into the current project as its second design and opens it.
            Assert.Equal("", Play.Do("click qrSaner/addBt"));
            string copy = VirtualCCHelper.currentProjectCategory.productList[1].MapName;
            Assert.Equal(copy, VirtualCCHelper.JsonFileName);
            Assert.True(File.Exists(VirtualCCHelper.JsonFolderPath + VirtualCCHelper.currentProjectCategory.getSubDirName() + "/" + copy + "CCData"));
            Assert.Contains(copy, Config("ProjectCategoryJson"));

            // With no camera the scan view closes again.
            Settings.Webcam = null;
            // With no camera set, scene 1 is reloaded so the main view starts without one.
            Play.Do("scene 1");
            Assert.True(Play.Until(() => Engine.Find("ProjectDB/TargetGroup/Item-0").Count == 1));
            Play.Do("call GUI CCMainView.onOpenCameraClicked");
            // DoExit closes the scan, and the main view's camera object goes inactive.
            Play.Do("call qrSaner QRScaner.DoExit");
            Assert.False(View<CCMainView>().CameraObject.activeSelf);
        }

        // A KJL export: a 1500 x 1200 frame, a vertical mullion at 750 in two pieces meeting at 600, glass in the right
        // cell and a screen leaf opening left (KCFX 左开, with no NW: outward) in the left one (millimetres, from the frame).
        private const string KJLExport = """
            {"paramModel":[{"modelName":"窗","absRotation":{"x":0,"y":0,"z":0},"subModels":[
            {"modelName":"窗框","absposition":{"x":1000,"y":0,"z":0},"size":{"x":1500,"y":60,"z":1200},"parameters":[{"name":"DJFL","value":"Frame"}]},
            {"modelName":"竖梃","absposition":{"x":1730,"y":0,"z":60},"size":{"x":40,"y":60,"z":540},"parameters":[{"name":"DJFL","value":"Mullion"},{"name":"type","value":"竖"}]},
            {"modelName":"竖梃","absposition":{"x":1730,"y":0,"z":600},"size":{"x":40,"y":60,"z":540},"parameters":[{"name":"DJFL","value":"Mullion"},{"name":"type","value":"竖"}]},
            {"modelName":"玻璃","absposition":{"x":1790,"y":0,"z":60},"size":{"x":650,"y":20,"z":1080},"parameters":[{"name":"DJFL","value":"Glass"}]},
            {"modelName":"纱扇","absposition":{"x":1060,"y":0,"z":60},"size":{"x":670,"y":40,"z":1080},"parameters":[{"name":"DJFL","value":"leafscreen"},
            {"name":"开启方向","simpleName":"KCFX","value":"1","optionValues":[{"name":"右开"},{"name":"左开"}]}]}]}]}
            """;

        /// <summary>
        /// The export is served from the server's store, downloaded through the remote-data panel
        /// and turned into parts in the draw scene. The leaf's open way must then survive a save
        /// and a reopen.
        /// </summary>
        [Fact]
        public void RemoteDataIsDownloadedAndOpenedInTheEditor()
        {
            // The export goes in the server's media store under the path that the URL typed below
            // asks for.
            string file = server.Store.ObjectPath("media", "kjl/design1.json");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, KJLExport);
            StartMain();
            // The panel opens again once closed.
            Play.Do("call GUI CCMainView.DoLoadRemoteData");
            Play.Do("wait 0.1");
            // Closing and reopening checks that the panel can be shown again.
            Play.Do("click remoteDataMgr/closeBtn");
            Play.Do("call GUI CCMainView.DoLoadRemoteData");
            Play.Do("wait 0.1");
            // With no camera the scan opens and its close button closes it.
            Settings.Webcam = null;
            // Without a camera the scan view still opens as a clone, and its close button removes
            // it.
            Play.Do("click remoteDataMgr/scanBtn");
            Play.Do("wait 0.1");
            Play.Do("click QRScan(Clone)/closeBtn");
            Play.Do("wait 0.1");
            Assert.Empty(Engine.Find("QRScan(Clone)"));
            // A named host: the code's own HEAD request (HttpWebRequest) reaches the server through the default proxy.
            Play.Do("type remoteDataMgr/inputField http://cdn.example/kjl/design1.json");
            // Loading ends in the draw scene, build index 2, once a Glass part exists.
            Play.Do("click remoteDataMgr/loadBtn");
            Assert.True(Play.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2
                && VirtualCCHelper.ReleationMap.Values.OfType<Glass>().Any()), string.Join("\n", Engine.Log));
            Assert.Equal(1500f, VirtualCCHelper.ReleationMap.Values.OfType<Frame>().Single().WidthMM, 1);
            // The frame sits at x 1000, so the mullion at 1730 with width 40 has its centre at
            // 1730 - 1000 + 20 = 750. Its two pieces, 60 to 600 and 600 to 1140, come in as one
            // vertical bar.
            Bar mullion = VirtualCCHelper.ReleationMap.Values.OfType<Bar>().Single();
            Assert.True(mullion.IsVertical());
            Assert.Equal(750f, mullion.P1MM.x, 1);
            // 790 is the glass's 1790 minus the frame's 1000.
            Assert.Equal(790f, VirtualCCHelper.ReleationMap.Values.OfType<Glass>().Single().P1MM.x, 1);
            // Saved into the project and opened again from its design card, the screen leaf keeps its open way.
            Assert.True(Play.Until(() => VirtualCCHelper.ReleationMap.Values.OfType<Leaf>().Any(x => x.LeafOpenWay == LeafOpenWay.OutwardLeft)));
            // The KCFX value of 1 has come out as OutwardLeft. This leaf is held to tell the
            // reopened one apart from it.
            Leaf imported = VirtualCCHelper.ReleationMap.Values.OfType<Leaf>().Single();
            // SaveCC saves the design into the current project and adds its card as Item-1.
            Play.Do("call RootGroupObject CCCenterView.SaveCC");
            Assert.True(Play.Until(() => Engine.Find("ProjectDB/TargetGroup/Item-1").Count == 1));
            Play.Do("wait 0.1");
            // SingleClick on the card reopens the saved design.
            Play.Do("call ProjectDB/TargetGroup/Item-1 MapMgr.SingleClick");
            // A Leaf other than the held one shows that the design was loaded again from its
            // files.
            Assert.True(Play.Until(() => VirtualCCHelper.ReleationMap.Values.OfType<Leaf>().Any(x => x != imported)));
            Assert.Equal(LeafOpenWay.OutwardLeft, VirtualCCHelper.ReleationMap.Values.OfType<Leaf>().Single().LeafOpenWay);
        }
    }
}
