/*
 * Every test begins with DrawFrame, which starts scene 2 and must run first, because Send looks up
 * the scene's DrawBootstrap and the frame is read back as the first ReleationMap entry. Parts are
 * then added either by dispatching parameters to the injected MS_CommandCtr or by clicking a tool.
 * They are checked through the static VirtualCCHelper lists. One world unit matches 1000 mm, so
 * 0.75 is checked as about 750 mm.
 */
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
            // FindObjectOfType finds nothing until Play.Start has loaded the scene. The cast
            // throws if the context is not an MVCSContext.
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
            Play.Do("click " + tool);
            Play.Do(At(x, y));
            // Runs one engine frame so that the press is handled before the caller reads the
            // parts.
            StandIn.Engine.Frame();
        }

        // The mouse click where the world point shows on screen.
        internal static string At(float x, float y)
        {
            const float depth = 6f;
            // This maps screen corners (0,0) and (1920,1080) to world space on the plane 6 units
            // ahead, places x and y linearly between them, and truncates to whole pixels. For
            // example, with a.x = -2 and b.x = 2, x = 0.75 gives 2.75 / 4 * 1920 = 1320.
            Vector3 a = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, depth));
            Vector3 b = Camera.main.ScreenToWorldPoint(new Vector3(1920, 1080, depth));
            return $"mouse {(int)((x - a.x) / (b.x - a.x) * 1920)} {(int)((y - a.y) / (b.y - a.y) * 1080)} click";
        }

        internal static void Cmd(CommandType type)
        {
            Send(new BaseParameter(type));
        }

        internal static void Near(float x, float y, Vector2 mm)
        {
            // The values only have to agree when rounded to one decimal place.
            Assert.Equal(x, mm.x, 1);
            Assert.Equal(y, mm.y, 1);
        }

        internal static T Part<T>(int id) where T : CCBase
        {
            // The as cast gives null when the part with that id is of another type.
            return VirtualCCHelper.GetCCBaseByID(id) as T;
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
            // With the vertical bar at 750, the horizontal bar ends at 710, 40 mm short of it.
            Assert.Equal(vBar.P1MM.x - 40f, hBar.P2MM.x, 1);
            Vector2 c1, c2;
            // GetCell works in world units, hence the factor of 1000.
            Assert.True(frame.GetCell(new Vector2(0.3f, 0.3f), out c1, out c2));
            Assert.Equal(hBar.P1MM.y - 40f, c2.y * 1000, 1);
            Assert.Equal(2, frame.VBarInfoList.Count);
        }

        [Fact]
        public void A_mullion_outside_any_cell_is_refused()
        {
            DrawFrame();
            // 2.0 lies beyond the 1.5-wide frame, and 0.03 (30 mm) lies before the cell's 60 mm
            // start, so neither bar is added.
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
            // A bar at 600 mm ends the wall's cell at 560, 40 mm below the bar. Undo gives back
            // the full 1140.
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
            // This command empties redoList, so Redo has nothing to replay and part 1 stays the
            // horizontal bar.
            Bar(CommandType.Create_HBar, 0.3f, 0.6f);
            Assert.Empty(VirtualCCHelper.redoList);
            Cmd(CommandType.Redo);
            Assert.True(Part<Bar>(1).IsHorizontal());
        }
    }
}
