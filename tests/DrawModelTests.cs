using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.Signals;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Jobs 18-20 and 23: parts drawn in scene 2 through MS_CommandCtr, as the tool views send them.
    public class DrawModelTests
    {
        internal static void Send(BaseParameter para)
        {
            var context = (MVCSContext)Object.FindObjectOfType<DrawBootstrap>().context;
            context.injectionBinder.GetInstance<MS_CommandCtr>().Dispatch(para);
        }

        internal static Frame DrawFrame()
        {
            Play.Start(2);
            Send(new FrameParameter(Vector2.zero, 1500f, 1200f, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null));
            return VirtualCCHelper.ReleationMap[0] as Frame;
        }

        internal static void Bar(CommandType type, float x, float y)
        {
            Send(new BarParameter(type, 0, null, Vector3.zero, new Vector3(x, y, 0), BarPosition.Horizental));
        }

        // The user's click: arm the tool, then press and release the mouse where the world point shows on screen.
        internal static void Click(string tool, float x, float y)
        {
            const float depth = 6f;
            Vector3 a = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, depth));
            Vector3 b = Camera.main.ScreenToWorldPoint(new Vector3(1920, 1080, depth));
            Play.Do("click " + tool);
            Play.Do($"mouse {(int)((x - a.x) / (b.x - a.x) * 1920)} {(int)((y - a.y) / (b.y - a.y) * 1080)} click");
            StandIn.Engine.Frame();
        }

        internal static void Cmd(CommandType type)
        {
            Send(new BaseParameter(type));
        }

        internal static void Near(float x, float y, Vector2 mm)
        {
            Assert.Equal(x, mm.x, 1);
            Assert.Equal(y, mm.y, 1);
        }

        internal static T Part<T>(int id) where T : CCBase
        {
            return VirtualCCHelper.GetCCBaseByID(id) as T;
        }

        [Fact]
        public void A_frame_is_drawn_from_its_parameter()
        {
            Frame frame = DrawFrame();
            Assert.NotNull(frame);
            Assert.Equal(1500f, frame.WidthMM, 1);
            Assert.Equal(1200f, frame.HeightMM, 1);
            Assert.Equal(4, frame.FrameBarList.Count);
            Near(0, 1200, frame.leftBar.P2MM);
            Assert.Same(VirtualCCHelper.RootGroupObject.transform, frame.AttachObject.transform.parent);
            Assert.Same(frame, VirtualCCHelper.ObjectScript[frame.AttachObject]);
            Assert.NotNull(VirtualCCHelper.GetBoTree(0));
            Assert.Equal(1500f, frame.hDownInfoLabel.ValueMM, 1);
        }

        [Fact]
        public void Mullions_split_the_frame_into_cells()
        {
            Frame frame = DrawFrame();
            Click("VBarTool", 0.75f, 0.6f);
            Click("HBarTool", 0.3f, 0.6f);
            Bar vBar = Part<Bar>(1);
            Bar hBar = Part<Bar>(2);
            // A click lands within a few millimetres of the point; the bar crosses its whole cell.
            Assert.True(vBar.IsVertical());
            Assert.InRange(vBar.P1MM.x, 740f, 760f);
            Near(vBar.P1MM.x, 60, vBar.P1MM);
            Near(vBar.P1MM.x, 1140, vBar.P2MM);
            // The horizontal bar crosses only the left cell, up to the vertical bar's edge.
            Assert.True(hBar.IsHorizontal());
            Assert.Equal(60f, hBar.P1MM.x, 1);
            Assert.Equal(vBar.P1MM.x - 40f, hBar.P2MM.x, 1);
            Vector2 c1, c2;
            Assert.True(frame.GetCell(new Vector2(0.3f, 0.3f), out c1, out c2));
            Assert.Equal(hBar.P1MM.y - 40f, c2.y * 1000, 1);
            Assert.Equal(2, frame.VBarInfoList.Count);
        }

        [Fact]
        public void Cell_parts_fill_the_cell_they_are_put_in()
        {
            DrawFrame();
            Bar(CommandType.Create_VBar, 0.75f, 0.6f);
            Send(new GlassParameter(CommandType.Create_Glass, 0, null, Vector3.zero, new Vector3(1.0f, 0.6f, 0)));
            Glass glass = Part<Glass>(2);
            Near(790, 60, glass.P1MM);
            Near(1440, 1140, glass.P2MM);
            Assert.Equal(4, glass.Vertices.Length);
            Send(new SecurityParameter { type = CommandType.Create_SecurityFrame, OwnID = 0, WorldPos = new Vector3(0.3f, 0.6f, 0), Count = 3 });
            SecurityFrame security = Part<SecurityFrame>(3);
            Assert.Equal(3, security._AntiTheftBarElementList.Count);
            Near(710, 1140, security.P2MM);
            Assert.True(VirtualCCHelper.GetBoTree(0).ReleationData.Any(x => x.Data == 3));
        }

        [Fact]
        public void Undo_redo_and_delete_take_parts_away_and_back()
        {
            DrawFrame();
            Bar(CommandType.Create_VBar, 0.75f, 0.6f);
            Cmd(CommandType.Undo);
            Assert.Null(Part<Bar>(1));
            Assert.Empty((VirtualCCHelper.ReleationMap[0] as Frame).VBarList);
            Cmd(CommandType.Redo);
            Assert.NotNull(Part<Bar>(1));
            Send(new FlyScreenParameter(CommandType.Create_FlyScreen, 0, null, Vector3.zero, new Vector3(0.3f, 0.6f, 0)));
            FlyScreen screen = Part<FlyScreen>(2);
            VirtualCCHelper.CurrentGameObject = screen.AttachObject;
            Cmd(CommandType.Delete);
            Assert.Null(Part<FlyScreen>(2));
            Cmd(CommandType.Undo);
            Near(60, 60, Part<FlyScreen>(2).P1MM);
        }

        [Fact]
        public void A_mullion_outside_any_cell_is_refused()
        {
            DrawFrame();
            Bar(CommandType.Create_VBar, 2.0f, 0.6f);
            Bar(CommandType.Create_VBar, 0.03f, 0.6f);
            Assert.Single(VirtualCCHelper.ReleationMap);
            Assert.Empty((VirtualCCHelper.ReleationMap[0] as Frame).VBarList);
        }

        [Fact]
        public void Undo_of_a_mullion_restores_the_cells()
        {
            DrawFrame();
            Send(new WallParameter(CommandType.Create_Wall, 0, null, Vector3.zero, new Vector3(0.3f, 0.3f, 0)));
            Bar(CommandType.Create_HBar, 0.3f, 0.6f);
            Wall wall = Part<Wall>(1);
            Assert.Equal(560f, wall.P2MM.y, 1);
            Cmd(CommandType.Undo);
            Assert.Equal(1140f, wall.P2MM.y, 1);
        }

        [Fact]
        public void A_new_command_clears_redo()
        {
            DrawFrame();
            Bar(CommandType.Create_VBar, 0.75f, 0.6f);
            Cmd(CommandType.Undo);
            Assert.Single(VirtualCCHelper.redoList);
            Bar(CommandType.Create_HBar, 0.3f, 0.6f);
            Assert.Empty(VirtualCCHelper.redoList);
            Cmd(CommandType.Redo);
            Assert.True(Part<Bar>(1).IsHorizontal());
        }
    }
}
