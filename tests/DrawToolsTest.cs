using System.IO;
using System.Linq;
using Assets.Scripts.Comm;
using StandIn;
using UnityEngine;
using Xunit;
using static Tests.DrawModelTests;

namespace Tests
{
    // Jobs 17-20 and 23-28 from the draw scene's tools and buttons, as a user runs them in the player.
    public class DrawToolsTest : System.IDisposable
    {
        // The armed tool is a static of the process: the next test's program starts with none.
        public void Dispose()
        {
            VirtualCCHelper.CmdType = CommandType.None;
        }

        // The draw scene as the main scene opens it for a new design of its selected project, to which the design is saved.
        internal static void Start(string hosts = null)
        {
            Play.Start(2, hosts, seed: () =>
            {
                PlayerPrefs.SetString("ServerIP", "127.0.0.1");
                PlayerPrefs.SetString("ServerName", "Wincc_zhucekongjian024");
                VirtualCCHelper.IsFactoryUser = false;
                VirtualCCHelper.type = 1;
                VirtualCCHelper.JsonFileName = null;
                VirtualCCHelper.currentProjectCategory = new MCCProjectCategoryInfo { Id = 1, Name = "P", dateTime = "1" };
            });
        }

        internal static Frame DrawFrame(string hosts = null, string tool = "FrameTool")
        {
            Start(hosts);
            Click(tool, 0, 0);
            return VirtualCCHelper.ReleationMap.Values.Single() as Frame;
        }

        [Fact]
        public void The_frame_tool_draws_a_frame_of_its_size_where_it_is_clicked()
        {
            Frame frame = DrawFrame();
            Assert.Equal(1500f, frame.WidthMM, 1);
            Assert.Equal(1500f, frame.HeightMM, 1);
            Assert.InRange(frame.P1MM.x, -10f, 10f);
            Assert.InRange(frame.P1MM.y, -10f, 10f);
            Assert.Equal(4, frame.FrameBarList.Count);
            Near(frame.P1MM.x, frame.P1MM.y + 1500, frame.leftBar.P2MM);
            Assert.Same(VirtualCCHelper.RootGroupObject.transform, frame.AttachObject.transform.parent);
            Assert.Same(frame, VirtualCCHelper.ObjectScript[frame.AttachObject]);
            Assert.Equal(1500f, frame.hDownInfoLabel.ValueMM, 1);
            // Released on a join bar, it draws a frame against it; released there again, twice as a double click, nothing.
            Click("JoinBarTool", 1.4f, 0.6f);
            Click("FrameTool", 1.52f, 0.3f);
            Click("FrameTool", 1.52f, 0.3f);
            Click("FrameTool", 1.52f, 0.3f);
            Assert.Equal(2, VirtualCCHelper.ReleationMap.Values.OfType<Frame>().Count());
            // An arch against a join bar on the top is joined to it, so that bar takes no frame nor arch after it.
            Click("JoinBarTool", 0.75f, 1.4f);
            Click("ArcFrameTool", 0.75f, 1.52f);
            Click("FrameTool", 0.75f, 1.52f);
            Click("ArcFrameTool", 0.75f, 1.52f);
            Assert.Equal(2, VirtualCCHelper.ReleationMap.Values.OfType<Frame>().Count());
            Assert.Same(Part<FrameA>(4), Part<JoinBar>(3).FrameList.Single());
        }

        // Glass fills the cell right of a mullion; the security frame (three bars, as the scene sets it) the left one.
        [Fact]
        public void The_cell_tools_fill_the_clicked_cell()
        {
            Frame frame = DrawFrame();
            Click("VBarTool", 0.75f, 0.6f);
            Click("GlassTool", 1.0f, 0.6f);
            float bar = frame.VBarList.Single().P1MM.x;
            Glass glass = VirtualCCHelper.ReleationMap.Values.OfType<Glass>().Single();
            Near(bar + 40, frame.P1MM.y + 60, glass.P1MM);
            Near(frame.P1MM.x + 1440, frame.P1MM.y + 1440, glass.P2MM);
            Assert.Equal(4, glass.Vertices.Length);
            Click("SecurityFrameTool", 0.3f, 0.6f);
            SecurityFrame security = VirtualCCHelper.ReleationMap.Values.OfType<SecurityFrame>().Single();
            Assert.Equal(3, security._AntiTheftBarElementList.Count);
            Assert.True(Vector3.Distance(security.CenterPtM3, security._AntiTheftBarElementList[1].AttachObject.transform.position) < 0.001f);
            Near(bar - 40, frame.P1MM.y + 1440, security.P2MM);
            Assert.Contains(VirtualCCHelper.GetBoTree(frame.OwnID).ReleationData, x => x.Data == security.OwnID);
        }

        [Fact]
        public void Undo_redo_and_delete_buttons_send_their_commands()
        {
            DrawFrame();
            Click("GlassTool", 0.5f, 0.5f);
            Play.Do("click UndoBtn");
            Assert.Empty(VirtualCCHelper.ReleationMap.Values.OfType<Glass>());
            Play.Do("click RedoBtn");
            Glass glass = VirtualCCHelper.ReleationMap.Values.OfType<Glass>().Single();
            Vector2 p1MM = glass.P1MM;
            VirtualCCHelper.CurrentGameObject = glass.AttachObject;
            Play.Do("click DeleteBtn");
            Assert.Empty(VirtualCCHelper.ReleationMap.Values.OfType<Glass>());
            // Undo of the delete puts the part back where it was.
            Play.Do("click UndoBtn");
            Near(p1MM.x, p1MM.y, VirtualCCHelper.ReleationMap.Values.OfType<Glass>().Single().P1MM);
            // Frame 0 grown, the frame beyond its corner bar deleted and the delete undone: the bar stays where the growth put it.
            Click("CornerBarTool", 1.4f, 0.6f);
            Click("FrameTool", 1.6f, 0.3f);
            CornerBarGroup corner = VirtualCCHelper.ReleationMap.Values.OfType<CornerBarGroup>().Single();
            DrawPanelTests.Edit(0.03f, 0.6f, "ModiFrame", "WidthInput", "1800");
            float x = corner.P1MM.x;
            // A click on the left bar of the frame beyond selects it.
            Frame beyond = VirtualCCHelper.ReleationMap.Values.OfType<Frame>().Last();
            Play.Do(At(beyond.P1M.x + 0.03f, 0.6f));
            Play.Do("click DeleteBtn");
            Play.Do("click UndoBtn");
            Assert.Equal(x, corner.P1MM.x, 1);
            // Undo of the growth then takes it back by the 300 mm it moved.
            Play.Do("click UndoBtn");
            Assert.Equal(x - 300, corner.P1MM.x, 1);
        }
    
        [Fact]
        public void Save_writes_the_design_and_reopen_replays_it()
        {
            // An empty drawing is saved as an empty log.
            Start();
            Assert.Equal("", File.ReadAllText(Save()));
            DrawFrame();
            Click("VBarTool", 0.75f, 0.6f);
            Click("GlassTool", 1.0f, 0.6f);
            string folder = Save();
            Assert.All(new[] { "", "CCData", "WHData", ".png", "L.png" }, x => Assert.True(File.Exists(folder + x), x));
            string log = File.ReadAllText(folder);

            // Opening the design card names it and loads the draw scene, whose CCInitCommand replays the log.
            VirtualCCHelper.JsonFileName = VirtualCCHelper.currentProjectCategory.productList.Single().MapName;
            UnityEngine.SceneManagement.SceneManager.LoadScene(2);
            Assert.True(Play.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2));
            Assert.Single(VirtualCCHelper.ReleationMap.Values.OfType<Frame>().Single().VBarList);
            // Undo takes the last part away; redone and saved again, the design keeps its log.
            Assert.Single(VirtualCCHelper.ReleationMap.Values.OfType<Glass>());
            Play.Do("click UndoBtn");
            Assert.Empty(VirtualCCHelper.ReleationMap.Values.OfType<Glass>());
            Play.Do("click RedoBtn");
            Save();
            Assert.Equal(log, File.ReadAllText(folder));
        }

        // The save button, which goes back to the main scene; answers the path of the saved design's files.
        internal static string Save()
        {
            Play.Do("call RootGroupObject CCCenterView.SaveCC");
            Assert.True(Play.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1));
            return VirtualCCHelper.JsonFolderPath + "1_1/" + VirtualCCHelper.currentProjectCategory.productList.Single().MapName;
        }
    
        [Fact]
        public void Render_hands_the_outline_to_the_cc_url()
        {
            DrawFrame(tool: "ArcFrameTool");
            Play.Do("call RootGroupObject CCCenterView.DoRender");
            string url = Engine.Log.Single(x => x.StartsWith("OpenURL cc://")).Substring("OpenURL ".Length);
            var data = Newtonsoft.Json.Linq.JObject.Parse(System.Uri.UnescapeDataString(url.Substring("cc://".Length)));
            // The arch's outline, scaled to its 1500 mm square and turned upside down: the seven points of the arc through
            // its bottom corners and its top middle (the circle of radius 937.5 mm about (750, 562.5)); its bottom bar and arc bar.
            Assert.Equal(1500f, (float)data["setting"]["totalWidth"], 1);
            Vector2[] shelter = ((string)data["shelter"]).Split(';').Select(x => x.Split(',')).Select(x => new Vector2(float.Parse(x[0]), float.Parse(x[1]))).ToArray();
            Assert.Equal(7, shelter.Length);
            Assert.All(shelter, x => Assert.Equal(0.625f, Vector2.Distance(x, new Vector2(0.5f, 0.625f)), 0.005f));
            Assert.Contains(shelter, x => Vector2.Distance(x, new Vector2(0.5f, 0)) < 0.01f);
            Assert.Single(data["barArea"]);
            Assert.Single(data["arcBarArea"]);
        }
    
        [Fact]
        public void Capture_uploads_the_render_and_hands_it_off()
        {
            var server = Play.Server(out _);
            try
            {
                DrawFrame("*=" + server.Address);
                // The object store client is made once a process and made its bucket on an earlier server.
                var bucket = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Put, "http://" + server.Address + "/your-bucket-name/");
                bucket.Headers.Host = "oss-cn-qingdao.aliyuncs.com";
                new System.Net.Http.HttpClient().Send(bucket);
                Play.Do("call CaptureCamera CCCaptureCameraView.SignalRender");
                Assert.True(Play.Until(() => server.Hits.Any(h => h.Method == "PUT" && h.Path.EndsWith("/cc.png"))));
                Play.Do("call CaptureCamera CCCaptureCameraView.SendSolraTro");
                string key = server.Hits.Single(h => h.Method == "PUT" && h.Path.EndsWith("/cc.png")).Path;
                string url = System.Uri.UnescapeDataString(Engine.Log.Single(x => x.StartsWith("OpenURL cc://")));
                Assert.Contains(string.Join("/", key.Split('/').TakeLast(2)) + "?Expires=", url.Replace("\\/", "/"));
                // With the server gone the upload fails, and nothing is offered to hand off.
                server.Stop();
                var view = Object.FindObjectOfType<Assets.Scripts.Views.CCCaptureCameraView>();
                Play.Do("call CaptureCamera CCCaptureCameraView.SignalRender");
                Assert.True(Play.Until(() => view.CloseBtn.interactable));
                Assert.False(view.SendBtnObject.activeSelf);
            }
            finally
            {
                server.Stop();
            }
        }
    
        [Fact]
        public void The_mode_buttons_switch_between_2D_and_3D()
        {
            DrawFrame();
            // The corner display turns a frame drawn beyond a corner bar, a frame joined to it by a join bar on its top and an arch by one on its right.
            Click("CornerBarTool", 1.4f, 0.6f);
            Click("FrameTool", 1.6f, 0.3f);
            Click("GlassTool", 2.3f, 0.7f);
            Click("JoinBarTool", 2.3f, 1.4f);
            Click("FrameTool", 2.3f, 1.6f);
            Click("JoinBarTool", 2.95f, 0.6f);
            Click("ArcFrameTool", 3.12f, 0.3f);
            Frame beyondFrame = Part<Frame>(2);
            Transform beyond = beyondFrame.AttachObject.transform;
            Transform[] parts = beyondFrame.FrameBarList.Concat(Part<Frame>(5).FrameBarList).Append(Part<FrameA>(7).ArcBarOut).Select(x => x.AttachObject)
                .Append(Part<Glass>(3).AttachObject).Append(Part<JoinBar>(4).AttachObject).Select(x => x.transform).ToArray();
            Vector3[] flat = parts.Select(x => x.position).ToArray();
            ArcBar arc = Part<FrameA>(7).ArcBarOut;
            Vector3[] outline = arc.LineVertices;
            Play.Do("click ShowMode/LoadCorner");
            Assert.Equal(90f, beyond.rotation.eulerAngles.y, 1);
            Assert.All(parts, x => Assert.Equal(90f, x.rotation.eulerAngles.y, 1));
            // 3D: the 3D camera on, the bars in their 3D material, their outlines off, the frame beyond the corner bar
            // and its parts turned 90° about it; 2D: the other way round, those parts where they were.
            GameObject bar = VirtualCCHelper.ReleationMap.Values.OfType<Frame>().First().leftBar.AttachObject;
            Vector3 corner = VirtualCCHelper.ReleationMap.Values.OfType<CornerBarGroup>().Single().CenterPtM3;
            foreach (bool three in new[] { true, false })
            {
                Play.Do(three ? "click ShowMode/ThreeObject" : "click ShowMode/TwoObject");
                Play.Do("wait 0.1");
                Assert.Equal(three, VirtualCCHelper.TDCameraObject.activeSelf);
                Assert.Equal(three ? "BarThree" : "Bar", bar.GetComponent<MeshRenderer>().sharedMaterial.name);
                Assert.Equal(!three, bar.transform.Find("LineFrame").GetComponent<LineRenderer>().enabled);
                for (int i = 0; i < flat.Length; i++)
                {
                    Vector3 expected = three ? corner + Quaternion.Euler(0, 90, 0) * (flat[i] - corner) : flat[i];
                    Assert.True(Vector3.Distance(expected, parts[i].position) < 0.001f, expected + " " + parts[i].position);
                    Assert.Equal(three ? 90f : 0f, parts[i].rotation.eulerAngles.y, 1);
                }
                // The arch's outline traces the same arc in both modes.
                Assert.All(arc.LineVertices.Zip(outline), x => Assert.True(Vector2.Distance(x.First, x.Second) < 0.001f, x.First + " " + x.Second));
                // A double click in 3D moves the model to the point clicked; back in 2D (the next round) the parts are where they were drawn.
                Transform root = VirtualCCHelper.RootGroupObject.transform;
                for (int i = 0; three && i < 5 && root.position == Vector3.zero; i++)
                {
                    Play.Do(At(0.03f, 0.6f));
                    Play.Do(At(0.03f, 0.6f));
                }
                Play.Do("wait 0.6");
                Assert.Equal(three, Vector2.Distance(new Vector2(0.03f, 0.6f), root.position) < 0.05f);
            }
            // The labels, rebuilt by the switch to 2D, stand at their parts as well.
            InfoLabel width = VirtualCCHelper.ReleationMap.Values.OfType<Frame>().First().hDownInfoLabel;
            Assert.True(Vector3.Distance(width.CenterPos, width.AttachObject.transform.Find("CValue").position) < 0.001f);
        }

        [Fact]
        public void Reload_after_confirmation_empties_the_drawing_and_exit_quits()
        {
            DrawFrame();
            Play.Do("call CtrBtn CtrBtnMgr.DoReload");
            Play.Do("click ResetConfirmObject/button_Ok");
            Engine.Frame();
            Assert.Empty(VirtualCCHelper.ReleationMap);
            Assert.Empty(VirtualCCHelper.undoList);
            Play.Do("call CtrBtn CtrBtnMgr.DoExit");
            Assert.True(Engine.QuitRequested);
        }
    
        [Fact]
        public void The_colour_card_is_synced_cached_and_applied()
        {
            var server = Play.Server(out string hosts);
            try
            {
                // The shop account's sign-in sets the token that the sync needs; the draw scene loads behind it.
                Play.SignIn(hosts);
                Play.Do("scene 2");
                Assert.True(Play.Until(() => Engine.Log.Contains("Color DownLoad Success"), 20), string.Join("\n", Engine.Log.TakeLast(20)));
                Assert.Equal(3, Directory.GetFiles(VirtualCCHelper.JsonFolderPath + "ColorCache").Length);

                // The next visit of the draw scene reads the cached swatches; one applied colours the materials.
                UnityEngine.SceneManagement.SceneManager.LoadScene(2);
                Play.Do("wait 1");
                // The cache loads 0.5 s after the scene starts, one swatch a frame or more on a slow machine.
                Assert.True(Play.Until(() => VirtualCCHelper.TextureDicDB.Count == 3, 10));
                Play.Do("call LeftMenu CCLeftMenuMgrView.DoColorTool");
                Assert.True(Play.Until(() => Engine.Find("ColorTool/1").Count == 1, 10));
                Play.Do("click ColorTool/1");
                Assert.Same(VirtualCCHelper.TextureDicDB[1], VirtualCCHelper.TwoDMat.mainTexture);
                Play.Do("click TextureBtn");
                Assert.NotSame(VirtualCCHelper.TextureDicDB[1], VirtualCCHelper.ThreeDMat.mainTexture);
            }
            finally
            {
                Play.SignOut();
                server.Stop();
            }
        }
    }
}
