using System.Linq;
using Assets.Scripts.Comm;
using UnityEngine;
using Xunit;
using static Tests.DrawModelTests;

namespace Tests
{
    // Jobs 18 and 20: leaves, sashes and joined frames drawn in scene 2 through MS_CommandCtr.
    public class DrawLeafTests
    {
        [Fact]
        public void Opening_parts_fill_their_cells_and_undo_takes_them_away()
        {
            DrawFrame();
            Bar(CommandType.Create_VBar, 0.75f, 0.6f);
            Bar(CommandType.Create_HBar, 0.3f, 0.6f);
            Send(new LeafParameter(CommandType.Create_GlassLeaf, 0, null, Vector3.zero, new Vector3(0.3f, 0.3f, 0)));
            Send(new DoubleLeafParameter(CommandType.Create_DoubleScreenLeaf, 0, null, Vector3.zero, new Vector3(1.0f, 0.6f, 0)));
            Send(new SashParameter(CommandType.Create_GlassSashs, 0, null, Vector3.zero, new Vector3(0.3f, 0.9f, 0)));
            GlassLeaf leaf = Part<GlassLeaf>(3);
            Near(60, 60, leaf.P1MM);
            Near(710, 560, leaf.P2MM);
            Assert.Equal(4, leaf._frame.FrameBarList.Count);
            // The glass opening lies inside the leaf's own frame of bars.
            Vector3 opening = leaf.Vertices[0] + leaf.PosOffset3M;
            Assert.Equal(0.13f, opening.x, 3);
            DoubleScreenLeaf doubleLeaf = Part<DoubleScreenLeaf>(4);
            Assert.IsType<ScreenLeaf>(doubleLeaf._leftLeaf);
            Near(1115, 1140, doubleLeaf._leftLeaf.P2MM);
            Assert.Equal(LeafOpenWay.InwardLeft, doubleLeaf._leftLeaf.LeafOpenWay);
            Assert.Equal(LeafOpenWay.InwardRight, doubleLeaf._rightLeaf.LeafOpenWay);
            GlassSash sash = Part<GlassSash>(5);
            Near(60, 640, sash.P1MM);
            Assert.Equal(2, sash._sashElementList.Count);
            Assert.All(sash._sashElementList, x => Assert.Equal(SashType.GlassSash, x._sashType));
            GameObject leafObject = leaf.AttachObject;
            for (int i = 0; i < 3; i++) Cmd(CommandType.Undo);
            Assert.Equal(3, VirtualCCHelper.ReleationMap.Count);
            Assert.Null(leaf.AttachObject);
            Assert.False(VirtualCCHelper.ObjectScript.ContainsKey(leafObject));
        }

        [Fact]
        public void Frames_are_joined_by_join_and_corner_bars_and_undo_unjoins_them()
        {
            Frame first = DrawFrame();
            // The join bar tool released near the right side, the frame tool released on the bar, the corner bar tool near the left side.
            Click("JoinBarTool", 1.4f, 0.6f);
            Click("FrameTool", 1.54f, 0.3f);
            Click("CornerBarTool", 0.1f, 0.6f);
            JoinBar joinBar = Part<JoinBar>(1);
            Assert.Same(joinBar, first.JoinBarRightList.Single());
            Assert.Same(Part<Frame>(2), joinBar.FrameList.Single());
            // The frame stands against the bar's outer side, level with it.
            Near(1555, 0, Part<Frame>(2).P1MM);
            // The bar stands outside the frame's right edge, its centre half a bar width away.
            Assert.Equal(1527.5f, joinBar.P1MM.x, 1);
            CornerBarGroup corner = Part<CornerBarGroup>(3);
            Assert.Same(corner, first.CornerBarLeftList.Single());
            Assert.NotNull(corner.AttachObject.transform.Find("SideCorner"));
            // Deleting the first frame takes the bars and the joined frame with it; undo brings them back joined.
            VirtualCCHelper.CurrentGameObject = first.AttachObject;
            Cmd(CommandType.Delete);
            Assert.Empty(VirtualCCHelper.ReleationMap);
            Cmd(CommandType.Undo);
            Assert.Same(Part<Frame>(2), Part<JoinBar>(1).FrameList.Single());
            Cmd(CommandType.Undo);
            Cmd(CommandType.Undo);
            Assert.Empty(Part<Frame>(0).CornerBarTotalList);
            Assert.Empty(Part<JoinBar>(1).FrameList);
        }

        [Fact]
        public void A_frame_joined_by_a_join_bar_moves_when_the_first_grows()
        {
            DrawFrame();
            // The frame tool released just beyond the join bar's outer side.
            Click("JoinBarTool", 1.4f, 0.6f);
            Click("FrameTool", 1.6f, 0.3f);
            DrawPanelTests.Edit(0.03f, 0.6f, "ModiFrame", "WidthInput", "1800");
            Assert.Equal(1855f, Part<Frame>(2).P1MM.x, 1);
            Assert.Equal(1827.5f, Part<JoinBar>(1).P1MM.x, 1);
            Cmd(CommandType.Undo);
            Assert.Equal(1555f, Part<Frame>(2).P1MM.x, 1);
        }
    }
}
