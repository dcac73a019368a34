/*
 * Builds a leaf with a second, glazed frame nested inside it. ReCal fits the part to its cell
 * first, because every later position is taken from P1M and P2M with the part's lower-left corner
 * as origin. It then lays out both frames and, if a scene object is attached, builds one body for
 * each frame.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 扇中扇：外扇框里再套一个子扇框
    /// </summary>
    public class LeafInLeaf : CCBase
    {
        public LeafOpenMethod LeafInLeafOpenMethod;
        public LeafOpenWay LeafOpenWay;
        public int Angle;
        public BarJoinType _frameJoinType = BarJoinType.Straight45;
        public Frame _frame;
        public Frame _childFrame;
        // 参考点（相对所属框左下角），决定所在格子
        public Vector2 CellPtM;

        public LeafInLeaf()
        {
            TypeName = "LeafInLeaf";
            LeafOpenWay = VirtualCCHelper.ParaConfig.LeafDefaultOpenWay;
        }

        /// <summary>
        /// 外扇框按 LeafOpenWay 开启，子扇框（套在外扇框内，带玻璃）内开时下悬、外开时上悬；
        /// 两个扇框的坐标都以本部件左下角为原点
        /// </summary>
        public override void ReCal()
        {
            DesignCanvas.FitCell(this, CellPtM);
            float w = Leaf.LeafWidth(this);
            Vector2 size = P2M - P1M;
            Vector2 inset = new Vector2(w, w);
            _frame = Leaf.LayoutFrame(_frame, Vector2.zero, size, w, _frameJoinType);
            // Both frames share bar width w and join type; the child frame gets inset and size
            // minus inset, so size (1, 2) with w 0.05 gives (0.05, 0.05) and (0.95, 1.95).
            _childFrame = Leaf.LayoutFrame(_childFrame, inset, size - inset, w, _frameJoinType);
            LineVertices = Leaf.Quad(size * 0.5f - inset * 2);
            // With no attached object only the frames and outline are updated; no bodies are
            // built.
            if (AttachObject == null) return;
            AttachObject.transform.localPosition = CenterPtM3;
            Leaf.BuildBody(AttachObject, "LeafBody", AttachObject, -size * 0.5f, _frame, LeafOpenWay, Angle, null);
            // Inward gives the child frame InwardDown and any other method gives OutwardUp; the
            // outer leaf's Angle is reused for the child.
            LeafOpenWay childWay = LeafInLeafOpenMethod == LeafOpenMethod.Inward ? LeafOpenWay.InwardDown : LeafOpenWay.OutwardUp;
            Leaf.BuildBody(AttachObject, "ChildBody", AttachObject, -size * 0.5f, _childFrame, childWay, Angle, "Materials/Glass");
        }
    }
}
