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

                Child(boot, "RayCast").AddComponent<CCRayCastView>();
                Child(boot, "ModificationMgr").AddComponent<CCModificationMgrView>();
                Child(boot, "ShowMode").AddComponent<CCShowModeView>();
                CCLeftMenuMgrView leftMenu = Child(boot, "LeftMenu").AddComponent<CCLeftMenuMgrView>();
                leftMenu.ColorTool.AddComponent<ColorSetMgr>();
                Tool<TextureMgr>(leftMenu.ColorTool, "TextureBtn");
                Tool<CCDrawToolView>(boot, "DrawTool");
                GameObject info = Child(boot, "DrawInfoCenter");
                Child(info, "CloseBtn").AddComponent<Button>();
                info.AddComponent<CCDrawInfoCenterView>();
                Child(boot, "MessageCenter").AddComponent<CCMessageCenterView>();

                // Tool buttons: each arms its command type, as the scene sets it on the button.
                Tool<CCOpeEleFrameView>(boot, "FrameTool").type = CommandType.Create_Frame;
                Tool<CCOpeEleBarView>(boot, "HBarTool").type = CommandType.Create_HBar;
                Tool<CCOpeEleBarView>(boot, "VBarTool").type = CommandType.Create_VBar;
                Tool<CCOpeEleGlassView>(boot, "GlassTool").type = CommandType.Create_Glass;
                Tool<CCOpeEleFlyScreenView>(boot, "FlyScreenTool").type = CommandType.Create_FlyScreen;
                CCOpeEleSecurityFrameView security = Tool<CCOpeEleSecurityFrameView>(boot, "SecurityFrameTool");
                security.type = CommandType.Create_SecurityFrame;
                security.Count = 3;
                Tool<CCOpeEleView>(boot, "WallTool").type = CommandType.Create_Wall;
                Tool<CCOpeEleView>(boot, "UndoBtn").type = CommandType.Undo;
                Tool<CCOpeEleView>(boot, "RedoBtn").type = CommandType.Redo;
                Tool<CCOpeEleView>(boot, "DeleteBtn").type = CommandType.Delete;

                // One frame tool a shape, as the scene sets its frame type.
                foreach (FrameType shape in new[] { FrameType.ArcFrame, FrameType.TriangleFrame, FrameType.SlopeTopFrame, FrameType.TriangleRoofFrame,
                    FrameType.SegmentArcFrame, FrameType.CircleArcFrame, FrameType.CircleArcSplitFrame, FrameType.UnfilledCornerFrame })
                {
                    CCOpeEleFrameView shapeTool = Tool<CCOpeEleFrameView>(boot, shape + "Tool");
                    shapeTool.type = CommandType.Create_Frame;
                    shapeTool.FrameType = shape;
                }
                Tool<CCOpeEleFrameView>(boot, "JoinBarTool").type = CommandType.Create_JoinBar;
                Tool<CCOpeEleFrameView>(boot, "CornerBarTool").type = CommandType.Create_CornerBar;
                Tool<CCOpeEleGlassLeafView>(boot, "GlassLeafTool").type = CommandType.Create_GlassLeaf;
                Tool<CCOpeEleScreenLeafView>(boot, "ScreenLeafTool").type = CommandType.Create_ScreenLeaf;
                Tool<CCOpeEleDoubleGlassLeafView>(boot, "DoubleGlassLeafTool").type = CommandType.Create_DoubleGlassLeaf;
                Tool<CCOpeEleDoubleScreenLeafView>(boot, "DoubleScreenLeafTool").type = CommandType.Create_DoubleScreenLeaf;
                Tool<CCOpeEleGlassSashView>(boot, "GlassSashTool").type = CommandType.Create_GlassSashs;
                Tool<CCOpeEleScreenSashView>(boot, "ScreenSashTool").type = CommandType.Create_ScreenSashs;
                Tool<CCOpeEleGlassFoldLeafView>(boot, "FoldLeafTool").type = CommandType.Create_FoldLeaf;
                Tool<CCOpeEleLeafInLeafView>(boot, "LeafInLeafTool").type = CommandType.Create_LeafInLeaf;

                // The dimmed background of the edit panels, the capture camera, the reload and exit buttons, the colours.
                bootstrap.BackgroundObject.AddComponent<Button>();
                bootstrap.BackgroundObject.AddComponent<CCUIBackgroundView>();
                GameObject capture = Child(boot, "CaptureCamera");
                capture.AddComponent<Camera>();
                capture.AddComponent<CCCaptureCameraView>();
                Object.DestroyImmediate(bootstrap.CaptureCameraObject);
                bootstrap.CaptureCameraObject = capture;
                Child(boot, "CtrBtn").AddComponent<CtrBtnMgr>();
                Child(boot, "ThreeMode").AddComponent<ThreeModeMgr>();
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
            go.AddComponent<Button>();
            return go.AddComponent<T>();
        }
    }
}
