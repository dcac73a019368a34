/*
 * Drives the shaped-frame edit panels from start to finish. Each test draws one 1500 x 1200 mm
 * frame with DrawShapeTests.Draw, opens its panel and types values with DrawPanelTests.Edit, then
 * checks the frame's fields and outline and undoes the edit. DrawShapeTests.Saved redoes before it
 * reads the saved CCData, so the file is checked against the edited values, not the undone ones.
 */
using Assets.Scripts.Comm;
using Xunit;
using static Tests.DrawModelTests;

namespace Tests
{
    // Job 22: the shaped-frame panel opened from the double click changes the frame, undo changes it back.
    public class DrawShapePanelTests
    {
        [Fact]
        public void The_triangle_roof_panel_raises_the_roof_and_undo_lowers_it()
        {
            FrameTR frame = DrawShapeTests.Draw<FrameTR>(FrameType.TriangleRoofFrame);
            float before = frame.TriagnelHeightMM;
            // The point (0.03, 0.6) is in metres, the unit MaxMM scales from: 30 mm in from the
            // left edge and halfway up the 1200 mm height.
            DrawPanelTests.Edit(0.03f, 0.6f, "ModiFrameTR", "TriangleHeightInput", "400", "WallHeightInput", "2500");
            Assert.Equal(400f, frame.TriagnelHeightMM, 1);
            // The apex check that follows expects x = 1500 / 2 = 750 and y = 1200 + 400 = 1600;
            // TopPtM is in metres, hence the factor of 1000.
            Assert.Equal(2500f, frame.WallHeightMM, 1);
            // The roof's apex rises above the middle of the frame's 1200 mm top.
            Near(750, 1600, ((FoldingBar)frame.topBar).TopPtM * 1000);
            Cmd(CommandType.Undo);
            Assert.Equal(before, frame.TriagnelHeightMM, 1);
            // The triple backslash in the literal matches an escaped quote, because the shape's
            // fields sit in JSON stored as a string inside the CCData JSON.
            Assert.Contains("TriagnelHeightMM\\\":400", DrawShapeTests.Saved());
        }

        [Fact]
        public void The_segment_arc_panel_raises_the_arc_and_undo_lowers_it()
        {
            FrameSA frame = DrawShapeTests.Draw<FrameSA>(FrameType.SegmentArcFrame);
            DrawPanelTests.Edit(0.03f, 0.6f, "ModiFrameSA", "ArcHeightInput", "500");
            Assert.Equal(500f, ((ArcBar)frame.topBar).ArcHeightMM, 1);
            // 1700 = 1200 rectangle top + 500 arc height; after the undo the top is back at 1500,
            // the drawn shape's default 300 mm arc.
            Near(1500, 1700, DrawShapeTests.MaxMM());
            DrawShapeTests.Undone(1500, 1500);
            Assert.Contains("SegmentArcFrame", DrawShapeTests.Saved());
        }

        [Fact]
        public void The_arch_panel_sets_the_arcs_and_the_second_arc_and_undo_restores_them()
        {
            FrameA frame = DrawShapeTests.Draw<FrameA>(FrameType.ArcFrame);
            DrawPanelTests.Edit(0.75f, 0.03f, "ModiFrameA", "HeightInput", "1500", "ArcCountInput", "3",
                "SecondArcToggle", "on", "SArcWidthInput", "600", "SArcHeightInput", "300");
            // Three arcs across 1500 mm take two dividing bars, the first at 1500 / 3 = 500, as
            // the checks below expect.
            Near(1500, 1500, DrawShapeTests.MaxMM());
            Assert.Equal(2, frame.InFrameVariableBarList.Count);
            Assert.Equal(1500f, frame.ArcBarOut.P2MM.x, 1);
            Assert.Equal(500f, frame.InFrameVariableBarList[0].P1MM.x, 1);
            Assert.NotNull(frame.ArcBarIn.AttachObject);
            Assert.Equal(300f, frame.ArcBarIn.ArcHeightMM, 1);
            DrawShapeTests.Undone(1500, 1200);
            Assert.Empty(frame.InFrameVariableBarList);
            Assert.Null(frame.ArcBarIn);
            string saved = DrawShapeTests.Saved();
            Assert.Contains("ArcFrame", saved);
            Assert.Contains("ArcCount\\\":3", saved);
        }
    }
}
