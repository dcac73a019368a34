using System.Linq;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using UnityEngine;
using Xunit;
using static Tests.DrawModelTests;

namespace Tests
{
    // Job 22: a double click on a part opens its edit panel; submit changes the part, undo changes it back.
    public class DrawPanelTests
    {
        // Opens the part's panel by a double click where the world point shows on screen (tried again when a
        // slow machine lets more than the double click's 0.25 s pass), types the values into its fields (toggles
        // its toggles on or off) and submits.
        internal static void Edit(float x, float y, string panel, params string[] fields)
        {
            string at = At(x, y);
            GameObject modi = Object.FindObjectOfType<CCModificationMgrView>().transform.Find(panel).gameObject;
            // The panels are parked off-screen and hidden a moment after the scene starts.
            Play.Until(() => !modi.activeSelf);
            for (int i = 0; i < 5 && !modi.activeSelf; i++)
            {
                Play.Do(at);
                Play.Do(at);
            }
            Assert.True(modi.activeSelf, "" + VirtualCCHelper.CurrentGameObject);
            for (int i = 0; i < fields.Length; i += 2)
                Play.Do($"{(fields[i + 1] is "on" or "off" ? "toggle" : "type")} {panel}/{fields[i]} {fields[i + 1]}");
            Play.Do($"click {panel}/SubmitBtn");
            Assert.False(modi.activeSelf);
        }

        [Fact]
        public void The_frame_panel_resizes_the_frame_and_undo_restores_it()
        {
            Frame frame = DrawFrame();
            Bar(CommandType.Create_VBar, 1.0f, 0.6f);
            Send(new GlassParameter(CommandType.Create_Glass, 0, null, Vector3.zero, new Vector3(0.5f, 0.6f, 0)));
            Send(new LeafParameter(CommandType.Create_GlassLeaf, 0, null, Vector3.zero, new Vector3(1.3f, 0.6f, 0)));
            // An arch against a join bar on the top goes up and down with the frame's top.
            Click("JoinBarTool", 0.75f, 1.1f);
            Click("ArcFrameTool", 0.75f, 1.22f);
            FrameA arch = Part<FrameA>(5);
            float archY = arch.P1MM.y;
            Edit(0.03f, 0.6f, "ModiFrame", "WidthInput", "1800", "HeightInput", "1000");
            Near(1800, 1000, frame.P2MM);
            Assert.Equal(archY - 200, arch.P1MM.y, 1);
            Cmd(CommandType.Undo);
            Near(1500, 1200, frame.P2MM);
            Assert.Equal(archY, arch.P1MM.y, 1);
            // Shrunk past the point the leaf was placed at, the leaf still fills the right cell; undo puts it back.
            Edit(0.03f, 0.6f, "ModiFrame", "WidthInput", "1200");
            Near(1140, 1140, Part<Leaf>(3).P2MM);
            Near(960, 1140, Part<Glass>(2).P2MM);
            Cmd(CommandType.Undo);
            Near(1440, 1140, Part<Leaf>(3).P2MM);
        }
    
        [Fact]
        public void The_bar_panel_moves_the_mullion_and_undo_moves_it_back()
        {
            DrawFrame();
            Bar(CommandType.Create_VBar, 0.75f, 0.6f);
            Bar(CommandType.Create_HBar, 0.3f, 0.6f);
            Edit(0.75f, 0.3f, "ModiBar", "PositionInput", "850");
            Assert.Equal(850f, Part<Bar>(1).P1MM.x, 1);
            // The horizontal bar in the left cell now ends at the moved bar.
            Assert.Equal(810f, Part<Bar>(2).P2MM.x, 1);
            Cmd(CommandType.Undo);
            Assert.Equal(750f, Part<Bar>(1).P1MM.x, 1);
            // In a frame whose left edge is at 2000 the position is taken from that edge.
            Send(new FrameParameter(new Vector2(2000, 0), 1500f, 1200f, FrameJoinType.Null, FrameJoinPos.Null, FrameType.Normal, DoorWindowType.Null));
            Send(new BarParameter(CommandType.Create_VBar, VirtualCCHelper.ReleationMap.Keys.Max(), null, Vector3.zero, new Vector3(2.75f, 0.6f, 0), BarPosition.Vertical));
            Bar bar = (Bar)VirtualCCHelper.ReleationMap.Values.Last();
            Edit(2.75f, 0.3f, "ModiBar", "PositionInput", "850");
            Assert.Equal(2850f, bar.P1MM.x, 1);
        }

        [Fact]
        public void The_glass_panel_cuts_a_hole_that_undo_takes_away_and_that_is_saved_and_reopened()
        {
            DrawToolsTest.DrawFrame();
            Send(new GlassParameter(CommandType.Create_Glass, 0, null, Vector3.zero, new Vector3(0.7f, 0.6f, 0)));
            Edit(0.7f, 0.6f, "ModiGlass", "HoleXInput", "100", "HoleRadiusInput", "50");
            Glass glass = Part<Glass>(1);
            CircleHole hole = Assert.Single(glass.CircleHoleList);
            Assert.Equal(50f, hole.RadiusMM);
            Assert.Equal(100f, hole.OffsetMM.x);
            Cmd(CommandType.Undo);
            Assert.Empty(glass.CircleHoleList);
            Assert.Null(glass.AttachObject.transform.Find("Hole0"));
            Cmd(CommandType.Redo);
            // Saved to the selected project and opened again as its design card opens it: the replayed log draws the hole.
            DrawToolsTest.Save();
            VirtualCCHelper.JsonFileName = VirtualCCHelper.currentProjectCategory.productList[0].MapName;
            UnityEngine.SceneManagement.SceneManager.LoadScene(2);
            Assert.True(Play.Until(() => StandIn.Engine.Find("Glass1/Hole0").Count == 1));
        }

        [Fact]
        public void The_leaf_panel_turns_the_leaf_and_undo_turns_it_back()
        {
            DrawFrame();
            Send(new LeafParameter(CommandType.Create_GlassLeaf, 0, null, Vector3.zero, new Vector3(0.7f, 0.6f, 0)));
            Leaf leaf = Part<Leaf>(1);
            LeafOpenWay before = leaf.LeafOpenWay;
            Edit(0.7f, 0.6f, "ModiLeaf", "OpenWayInput", "OutwardRight", "AngleInput", "30");
            Assert.Equal(LeafOpenWay.OutwardRight, leaf.LeafOpenWay);
            Assert.Equal(30, leaf.Angle);
            // The hinge (the body's pivot) is on the right edge now.
            Transform body = leaf.AttachObject.transform.Find("LeafBody");
            Assert.Equal(leaf.WidthM * 0.5f, body.localPosition.x, 3);
            Cmd(CommandType.Undo);
            Assert.Equal(before, leaf.LeafOpenWay);
            Assert.Equal(-leaf.WidthM * 0.5f, body.localPosition.x, 3);
        }

        [Fact]
        public void The_double_leaf_panel_changes_the_open_method_and_undo_restores_it()
        {
            DrawFrame();
            Send(new DoubleLeafParameter(CommandType.Create_DoubleGlassLeaf, 0, null, Vector3.zero, new Vector3(0.7f, 0.6f, 0)));
            DoubleLeaf leaf = Part<DoubleLeaf>(1);
            Edit(0.4f, 0.6f, "ModiDoubleLeaf", "OpenMethodInput", "Outward");
            Assert.Equal(LeafOpenMethod.Outward, leaf._OpenMethod);
            Cmd(CommandType.Undo);
            Assert.Equal(LeafOpenMethod.Inward, leaf._OpenMethod);
        }

        [Fact]
        public void The_sash_panel_changes_the_number_of_sashes_and_undo_restores_it()
        {
            DrawFrame();
            Send(new SashParameter(CommandType.Create_GlassSashs, 0, null, Vector3.zero, new Vector3(0.7f, 0.6f, 0)));
            BaseSash sash = Part<BaseSash>(1);
            Edit(0.4f, 0.6f, "ModiSash", "CountInput", "3");
            Assert.Equal(3, sash._sashElementList.Count);
            Cmd(CommandType.Undo);
            Assert.Equal(2, sash._sashElementList.Count);
        }

        [Fact]
        public void The_fold_leaf_panel_changes_the_leaves_and_undo_restores_them()
        {
            DrawFrame();
            Send(new FoldLeafParameter(CommandType.Create_FoldLeaf, 0, null, Vector3.zero, new Vector3(0.7f, 0.6f, 0)));
            FoldLeaf fold = Part<FoldLeaf>(1);
            Edit(0.4f, 0.6f, "ModiFoldLeaf", "LeftCountInput", "1", "RightCountInput", "3", "JointBarToggle", "on");
            Assert.Equal(4, fold._leafElementList.Count);
            Assert.Equal(1, fold.LeftCount);
            // The left leaf opens to the left, the right ones to the right, with the joint bar (a mullion's width) between them.
            Assert.Equal(LeafOpenWay.InwardLeft, fold._leafElementList[0].LeafOpenWay);
            Assert.Equal(LeafOpenWay.InwardRight, fold._leafElementList[1].LeafOpenWay);
            Assert.Equal(60 + (1380 - 80) / 4f, fold._leafElementList[0].P2MM.x, 1);
            Assert.Equal(fold._leafElementList[0].P2MM.x + 80, fold._leafElementList[1].P1MM.x, 1);
            Assert.Equal(1440f, fold._leafElementList[3].P2MM.x, 1);
            Cmd(CommandType.Undo);
            Assert.Equal(2, fold.LeftCount);
            Assert.Equal(LeafOpenWay.InwardLeft, fold._leafElementList[1].LeafOpenWay);
        }

        [Fact]
        public void The_security_frame_panel_changes_the_bars_and_undo_restores_them()
        {
            DrawFrame();
            Send(new SecurityParameter { type = CommandType.Create_SecurityFrame, OwnID = 0, WorldPos = new Vector3(0.7f, 0.6f, 0), Count = 3 });
            SecurityFrame security = Part<SecurityFrame>(1);
            Edit(0.7f, 0.3f, "ModiSecurityFrame", "CountInput", "5");
            Assert.Equal(5, security._AntiTheftBarElementList.Count);
            Cmd(CommandType.Undo);
            Assert.Equal(3, security._AntiTheftBarElementList.Count);
        }

        [Fact]
        public void The_wall_panel_attaches_the_wall_over_its_side_bars_and_undo_detaches_it()
        {
            DrawFrame();
            Bar(CommandType.Create_VBar, 0.75f, 0.6f);
            Send(new WallParameter(CommandType.Create_Wall, 0, null, Vector3.zero, new Vector3(1.1f, 0.6f, 0)));
            Wall wall = Part<Wall>(2);
            Vector2 inner1 = wall.P1MM, inner2 = wall.P2MM;
            // Beside the mullion the wall covers it up to its far face; beside the frame's bar, up to the frame's outer edge.
            Edit(1.1f, 0.6f, "ModiWall", "LeftToggle", "on", "RightToggle", "on");
            Assert.True(wall.LeftAttach);
            Assert.Equal(710f, wall.P1MM.x, 1);
            Assert.Equal(1500f, wall.P2MM.x, 1);
            Cmd(CommandType.Undo);
            Assert.Equal(inner1, wall.P1MM);
            Assert.Equal(inner2, wall.P2MM);
        }

        [Fact]
        public void The_gap_label_of_mullions_shows_the_gap_and_its_panel_sets_it_and_undo_restores_it()
        {
            Frame frame = DrawFrame();
            Bar(CommandType.Create_VBar, 0.75f, 0.6f);
            GameObject modi = Object.FindObjectOfType<CCModificationMgrView>().ModiBarAncillary;
            Play.Until(() => !modi.activeSelf);
            // A click on the label's value opens the panel with the gap that the label shows.
            Transform value = frame.AttachObject.transform.Find("HInfo0/CValue");
            Play.Do(At(value.position.x, value.position.y));
            float gap = float.Parse(modi.transform.Find("GapInput").GetComponent<UnityEngine.UI.InputField>().text);
            Assert.Equal(float.Parse(value.GetComponent<TextMesh>().text), gap, 1);
            Play.Do("type ModiBarAncillary/GapInput " + (gap + 100));
            Play.Do("click ModiBarAncillary/SubmitBtn");
            Assert.Equal(850f, Part<Bar>(1).P1MM.x, 1);
            Cmd(CommandType.Undo);
            Assert.Equal(750f, Part<Bar>(1).P1MM.x, 1);
        }

        [Fact]
        public void The_leaf_in_leaf_panel_changes_the_angle_and_undo_restores_it()
        {
            DrawFrame();
            Send(new LeafParameter(CommandType.Create_LeafInLeaf, 0, null, Vector3.zero, new Vector3(0.7f, 0.6f, 0)));
            LeafInLeaf leaf = Part<LeafInLeaf>(1);
            int before = leaf.Angle;
            Edit(0.7f, 0.6f, "ModiLeafInLeaf", "AngleInput", "30");
            Assert.Equal(30, leaf.Angle);
            Cmd(CommandType.Undo);
            Assert.Equal(before, leaf.Angle);
        }

        [Fact]
        public void The_join_and_corner_bar_panels_change_their_bars_and_undo_restores_them()
        {
            DrawFrame();
            Send(new JoinBarParameter(new Vector2(1500, 0), new Vector2(1500, 1200), JoinBarPosition.Right, 0, FrameJoinType.SeparationWithJoin));
            Send(new CornerBarParameter(new Vector2(0, 0), new Vector2(0, 1200), CornerBarPosition.Left, FrameJoinPos.Null, 0, FrameJoinType.Null, 90));
            JoinBar joinBar = Part<JoinBar>(1);
            Vector2 end = joinBar.P2MM;
            Edit(1.5275f, 0.6f, "ModiJoinBar", "LengthInput", "1000");
            Assert.Equal(joinBar.P1MM.y + 1000, joinBar.P2MM.y, 1);
            Cmd(CommandType.Undo);
            Near(end.x, end.y, joinBar.P2MM);
            CornerBarGroup corner = Part<CornerBarGroup>(2);
            Edit(corner.CenterPtM.x, 0.6f, "ModiCornerBarGroup", "AngleInput", "120");
            Assert.Equal(120f, corner.CornerAngle);
            Cmd(CommandType.Undo);
            Assert.Equal(90f, corner.CornerAngle);
        }
}
}
