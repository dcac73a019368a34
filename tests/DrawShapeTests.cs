/*
 * Tests each frame shape of the draw scene and supplies the helpers that DrawShapePanelTests
 * reuses. Draw starts the draw tools, sends one 1500 x 1200 mm frame at the origin and returns it.
 * A test then sends an update parameter or edits through a panel and checks the result. It calls
 * Undone and then Saved, in that order: Undone undoes and checks the outline, and Saved redoes and
 * reads the file that the save writes, so the saved text carries the update.
 */
using System.IO;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using UnityEngine;
using Xunit;
using static Tests.DrawModelTests;

namespace Tests
{
    // Job 21: each frame shape drawn in scene 2, its shape value updated, the update undone and redone, and the design saved.
    public class DrawShapeTests
    {
        internal static T Draw<T>(FrameType type) where T : CCBase
        {
            DrawToolsTest.Start();
            Send(new FrameParameter(Vector2.zero, 1500f, 1200f, FrameJoinType.Null, FrameJoinPos.Null, type, DoorWindowType.Null));
            // Part 0 is the frame just sent; T must be the class that the frame type creates, as
            // the tests pair them, such as FrameTR for TriangleRoofFrame.
            return Part<T>(0);
        }

        // The outline's right and top edges in mm, as GetMinMaxXY reports them.
        internal static Vector2 MaxMM()
        {
            // The minimums start at float.MaxValue and the maximums at float.MinValue, so the
            // first reported coordinate replaces each of them.
            float minX = float.MaxValue, maxX = float.MinValue, minY = float.MaxValue, maxY = float.MinValue;
            VirtualCCHelper.GetMinMaxXY(ref minX, ref maxX, ref minY, ref maxY);
            // The outline is in metres, so the factor of 1000 turns a 1.7 m top into 1700 mm.
            return new Vector2(maxX, maxY) * 1000;
        }

        // The update redone, the CCData file that the save button writes for the design.
        internal static string Saved()
        {
            // Callers reach Saved after Undone, so this redo puts back the update whose values
            // they search for in the file.
            Cmd(CommandType.Redo);
            // DrawToolsTest.Save returns the folder that the save wrote to, and the file name is
            // appended to it directly.
            return File.ReadAllText(DrawToolsTest.Save() + "CCData");
        }

        internal static void Undone(float x, float y)
        {
            Cmd(CommandType.Undo);
            Near(x, y, MaxMM());
        }

        [Fact]
        public void The_clicked_shape_tool_alone_draws_its_shape()
        {
            // Scene 2 is started here without Draw, so every part comes from the tool clicks
            // below.
            Play.Start(2);
            Click("ArcFrameTool", 0.5f, 0.5f);
            Assert.IsType<FrameA>(Part<CCBase>(0));
            // A second release inside the arch, its tool still armed, draws nothing over it.
            Click("ArcFrameTool", 1f, 1f);
            // The plain frame tool at x = 3 m, clear of the arch, makes part 1; part 2 staying
            // null shows that the second arch click drew nothing.
            Click("FrameTool", 3f, 0.5f);
            Assert.IsType<Frame>(Part<CCBase>(1));
            Assert.Null(Part<CCBase>(2));
            // Nor does a double click on a segment-arc top above its rectangle: it opens the frame's panel. The frame after
            // the sent one comes late, as on a busy machine; the arc bar's collider, put back by a coroutine, is there.
            Send(new FrameParameter(new Vector2(5000, 0), 1500f, 1200f, FrameJoinType.Null, FrameJoinPos.Null, FrameType.SegmentArcFrame, DoorWindowType.Null));
            System.Threading.Thread.Sleep(150);
            // (5.75, 1.35) m is 750 mm right of the frame sent at x = 5000 mm and 150 mm above its
            // 1200 mm rectangle, which is on its arc top. No input pairs follow, so only the
            // opening of the panel is exercised.
            DrawPanelTests.Edit(5.75f, 1.35f, "ModiFrameSA");
            // Part 2 is the sent segment-arc frame; a part 3 would mean that the double click drew
            // another frame.
            Assert.Null(Part<CCBase>(3));
        }

        [Fact]
        public void A_triangle_frame_is_divided_under_its_apex()
        {
            FrameTF frame = Draw<FrameTF>(FrameType.TriangleFrame);
            // TargetID 0 addresses part 0, the frame that Draw returned.
            var para = new UIFrameTFParameter { type = CommandType.Update_FrameTF, TargetID = 0 };
            // PreData mirrors the drawn frame, which the undo below returns to; CurrentData holds
            // the values that the update applies.
            para.PreData = new UIFrameTFParaDetile { P2MM = new Vector2(1500, 1200), Width1MM = 750, DivideCount = 1 };
            para.CurrentData = new UIFrameTFParaDetile { P2MM = new Vector2(1500, 1200), Width1MM = 500, DivideCount = 4 };
            Send(para);
            // Four sections take three dividing bars. The apex moves from 1500 - 750 = 750 to 1500
            // - 500 = 1000, so Width1MM counts from the right side.
            Assert.Equal(3, frame.DivideBarList.Count);
            Near(1000, 1200, frame.LeftBar.P2MM);
            Undone(1500, 1200);
            Assert.Empty(frame.DivideBarList);
            Near(750, 1200, frame.LeftBar.P2MM);
            Assert.Contains("Width1MM\\\":500", Saved());
        }

        [Fact]
        public void A_sloped_top_frame_takes_its_width_and_side_heights()
        {
            FrameBEW frame = Draw<FrameBEW>(FrameType.SlopeTopFrame);
            var para = new UIFrameBEWParameter { type = CommandType.Update_FrameBEW, TargetID = 0 };
            para.PreData = new UIFrameBEWParaDetile { BEWWidthMM = 1500, LeftHeightMM = 1200, RightHeightMM = 1200 };
            para.CurrentData = new UIFrameBEWParaDetile { BEWWidthMM = 1800, LeftHeightMM = 1000, RightHeightMM = 1600 };
            Send(para);
            // The maximum is the new 1800 mm width and the taller 1600 mm right side.
            Near(1800, 1600, MaxMM());
            // The top runs from (0, 1000) to (1800, 1600), so the label checked next is sqrt(1800
            // × 1800 + 600 × 600) = sqrt(3,600,000) ≈ 1897.4 mm.
            Near(0, 1000, frame.topBar.P1MM);
            // The label of the sloped top shows the slope's length.
            Assert.Equal(Mathf.Sqrt(1800 * 1800 + 600 * 600), frame.hUpInfoLabel.ValueMM, 1);
            Undone(1500, 1200);
            Assert.Contains("SlopeTopFrame", Saved());
        }

        [Fact]
        public void A_circle_arc_top_rises_by_its_arc_height()
        {
            FrameCA ca = Draw<FrameCA>(FrameType.CircleArcFrame);
            var caPara = new UIFrameCAParameter { type = CommandType.Update_FrameCA, TargetID = 0 };
            caPara.PreData = new UIFrameCAParaDetile { ArcHeightMM = ca.ArcHeightMM };
            caPara.CurrentData = new UIFrameCAParaDetile { ArcHeightMM = 500 };
            Send(caPara);
            // 1700 = 1200 + 500; the undo returns the top to the drawn frame's 1500, which is a
            // 300 mm arc.
            Near(1500, 1700, MaxMM());
            Assert.Equal(500f, ca.vTopHeightInfoLabel.ValueMM, 1);
            Undone(1500, 1500);
        }

        [Fact]
        public void A_split_arc_top_gets_its_inner_arc_and_uniform_bars()
        {
            FrameCAS frame = Draw<FrameCAS>(FrameType.CircleArcSplitFrame);
            var para = new UIFrameCASParameter { type = CommandType.Update_FrameCAS, TargetID = 0 };
            para.PreData = new UIFrameCASParaDetile { ArcHeightMM = frame.ArcHeightMM };
            para.CurrentData = new UIFrameCASParaDetile { ArcHeightMM = 500, UniformCount = 3, ArcInSFrameDisMM = 200, ArcInSDisMM = 150 };
            Send(para);
            Near(1500, 1700, MaxMM());
            // UniformCount 3 gives three variable bars. The inner arc is the second fixed bar,
            // after the one fixed bar the drawn frame already has, as the single fixed bar left
            // after the undo shows.
            Assert.Equal(3, frame.InFrameVariableBarList.Count);
            Assert.IsType<ArcBar>(frame.InFrameFixedBarList[1]);
            Undone(1500, 1500);
            Assert.Empty(frame.InFrameVariableBarList);
            Assert.Single(frame.InFrameFixedBarList);
            Assert.Contains("UniformCount\\\":3", Saved());
        }

        [Fact]
        public void An_unfilled_corner_cuts_the_frame_bars()
        {
            FrameUC frame = Draw<FrameUC>(FrameType.UnfilledCornerFrame);
            DrawPanelTests.Edit(0.03f, 0.6f, "ModiFrameUC", "RightUpTypeInput", "Rectangle", "RightUpWidthInput", "300", "RightUpHeightInput", "200",
                "LeftDownTypeInput", "Bevel", "LeftDownWidthInput", "200", "LeftDownHeightInput", "200");
            // A rectangle cut takes a horizontal and a vertical bar and the bevel takes the third,
            // so there are three corner bars.
            Assert.Equal(3, frame.CornerBarList.Count);
            // The top now ends at 1500 - 300 = 1200 and the right bar at 1200 - 200 = 1000, and
            // the rectangle's horizontal bar starts where they meet, at (1200, 1000).
            Near(1200, 1200, frame.topBar.P2MM);
            Near(1500, 1000, frame.rightBar.P2MM);
            Near(1200, 1000, frame.uCorner3.rectangleHBar.P1MM);
            Undone(1500, 1200);
            Assert.Empty(frame.CornerBarList);
            Near(1500, 1200, frame.topBar.P2MM);
            Assert.Contains("UnfilledCornerFrame", Saved());
        }
    }
}
