// Scene 2 (draw) of the player's scene table: the root objects that nothing in the code reaches by a field or a lookup.
using Assets.Scripts.Comm;
using Assets.Scripts.Views;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Scene2
    {
        public static void Fill()
        {
            Engine.Scenes[2] = () =>
            {
                // The loading bar of the return to the main scene; CtrBtnMgr empties the edit state in its Awake, so it
                // wakes before the context loads the design.
                Engine.Root("LoadMain", typeof(Canvas), typeof(LoadingScene));
                Engine.Root("CtrBtn", typeof(CtrBtnMgr));

                // Built inactive so that the fields are set before DrawBootstrap's Awake makes the context.
                GameObject boot = new GameObject("DrawBootstrap");
                boot.SetActive(false);
                DrawBootstrap bootstrap = boot.AddComponent<DrawBootstrap>();

                // The canvas: the parts are its children, CCCenterView and DesignCanvas sit on it.
                Object.DestroyImmediate(bootstrap.RootGroupObject);
                GameObject root = Child(boot, "RootGroupObject");
                root.AddComponent<DesignCanvas>();
                root.AddComponent<CCCenterView>();
                bootstrap.RootGroupObject = root;

                // The drawing camera looks at the plane z = 0 from the front; a 1.5 m frame at the origin fills a third of the screen.
                GameObject camera = Child(boot, "Main Camera");
                camera.tag = "MainCamera";
                camera.AddComponent<Camera>();
                camera.transform.position = new Vector3(1f, 1f, -6f);
                bootstrap.TotalCameraObject = camera;
                // The 3D camera sees the drawing from the same place; the model group root moves where it is double clicked.
                GameObject threeD = Child(boot, "3DCamera");
                threeD.AddComponent<Camera>();
                threeD.transform.position = camera.transform.position;
                Object.DestroyImmediate(bootstrap.TDCameraObject);
                bootstrap.TDCameraObject = threeD;
                root.AddComponent<ThreeModeMgr>();

                Child(boot, "RayCast").AddComponent<CCRayCastView>();
                Child(boot, "ModificationMgr").AddComponent<CCModificationMgrView>();
                CCShowModeView showMode = Child(boot, "ShowMode").AddComponent<CCShowModeView>();
                Object.DestroyImmediate(showMode.ThreeDCameraObject);
                showMode.ThreeDCameraObject = threeD;
                CCLeftMenuMgrView leftMenu = Child(boot, "LeftMenu").AddComponent<CCLeftMenuMgrView>();
                leftMenu.ColorTool.AddComponent<ColorSetMgr>();
                Tool<TextureMgr>(leftMenu.ColorTool, "TextureBtn");
                // The draw tools are the buttons of the left menu's tool panel, which its show button slides.
                GameObject tools = leftMenu.DrawTool;
                Tool<CCDrawToolView>(tools, "ShowBtn").ToolGroupObject = tools;
                GameObject info = Child(boot, "DrawInfoCenter");
                Child(info, "CloseBtn").AddComponent<Button>();
                info.AddComponent<CCDrawInfoCenterView>();
                Child(boot, "MessageCenter").AddComponent<CCMessageCenterView>();

                // Tool buttons: each arms its command type, as the scene sets it on the button.
                Tool<CCOpeEleFrameView>(tools, "FrameTool").type = CommandType.Create_Frame;
                Tool<CCOpeEleBarView>(tools, "HBarTool").type = CommandType.Create_HBar;
                Tool<CCOpeEleBarView>(tools, "VBarTool").type = CommandType.Create_VBar;
                Tool<CCOpeEleGlassView>(tools, "GlassTool").type = CommandType.Create_Glass;
                Tool<CCOpeEleFlyScreenView>(tools, "FlyScreenTool").type = CommandType.Create_FlyScreen;
                CCOpeEleSecurityFrameView security = Tool<CCOpeEleSecurityFrameView>(tools, "SecurityFrameTool");
                security.type = CommandType.Create_SecurityFrame;
                security.Count = 3;
                Tool<CCOpeEleView>(tools, "WallTool").type = CommandType.Create_Wall;
                Tool<CCOpeEleView>(boot, "UndoBtn").type = CommandType.Undo;
                Tool<CCOpeEleView>(boot, "RedoBtn").type = CommandType.Redo;
                Tool<CCOpeEleView>(boot, "DeleteBtn").type = CommandType.Delete;

                // One frame tool a shape, as the scene sets its frame type.
                foreach (FrameType shape in new[] { FrameType.ArcFrame, FrameType.TriangleFrame, FrameType.SlopeTopFrame, FrameType.TriangleRoofFrame,
                    FrameType.SegmentArcFrame, FrameType.CircleArcFrame, FrameType.CircleArcSplitFrame, FrameType.UnfilledCornerFrame })
                {
                    CCOpeEleFrameView shapeTool = Tool<CCOpeEleFrameView>(tools, shape + "Tool");
                    shapeTool.type = CommandType.Create_Frame;
                    shapeTool.FrameType = shape;
                }
                Tool<CCOpeEleFrameView>(tools, "JoinBarTool").type = CommandType.Create_JoinBar;
                Tool<CCOpeEleFrameView>(tools, "CornerBarTool").type = CommandType.Create_CornerBar;
                Tool<CCOpeEleGlassLeafView>(tools, "GlassLeafTool").type = CommandType.Create_GlassLeaf;
                Tool<CCOpeEleScreenLeafView>(tools, "ScreenLeafTool").type = CommandType.Create_ScreenLeaf;
                Tool<CCOpeEleDoubleGlassLeafView>(tools, "DoubleGlassLeafTool").type = CommandType.Create_DoubleGlassLeaf;
                Tool<CCOpeEleDoubleScreenLeafView>(tools, "DoubleScreenLeafTool").type = CommandType.Create_DoubleScreenLeaf;
                Tool<CCOpeEleGlassSashView>(tools, "GlassSashTool").type = CommandType.Create_GlassSashs;
                Tool<CCOpeEleScreenSashView>(tools, "ScreenSashTool").type = CommandType.Create_ScreenSashs;
                Tool<CCOpeEleGlassFoldLeafView>(tools, "FoldLeafTool").type = CommandType.Create_FoldLeaf;
                Tool<CCOpeEleLeafInLeafView>(tools, "LeafInLeafTool").type = CommandType.Create_LeafInLeaf;

                // The dimmed background of the edit panels, the capture camera, the colours.
                bootstrap.BackgroundObject.AddComponent<Button>();
                bootstrap.BackgroundObject.AddComponent<CCUIBackgroundView>();
                GameObject capture = Child(boot, "CaptureCamera");
                capture.AddComponent<Camera>();
                capture.AddComponent<CCCaptureCameraView>();
                Object.DestroyImmediate(bootstrap.CaptureCameraObject);
                bootstrap.CaptureCameraObject = capture;
                Child(boot, "ColorSync").AddComponent<ColorSyncMgr>();

                boot.SetActive(true);
            };
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go;
        }

        static T Tool<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = Child(parent, name);
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            return go.AddComponent<T>();
        }
    }
}
