/*
 * Lays out folding leaves in one frame cell: LeftCount leaves hinged left, then RightCount hinged
 * right, all of equal width. ReCal grows or shrinks the child list to the total, places each leaf,
 * then creates, updates or removes the vertical joint bar. _jointBar persists across calls and
 * exists only while both groups are non-empty and ExistJointBar is set.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 折叠扇：左扇在前，右扇在后
    /// </summary>
    public class FoldLeaf : CCBase
    {
        public int LeftCount;
        public int RightCount;
        public LeafOpenMethod LeafOpenMethod;
        public BarJoinType BarJoinType = BarJoinType.Straight45;
        public bool ExistJointBar;
        public List<Leaf> _leafElementList = new List<Leaf>();
        // 参考点（相对所属框左下角），决定所在格子
        public Vector2 CellPtM;
        // 左右两组之间的拼接梁（ExistJointBar 时）
        private Bar _jointBar;

        public FoldLeaf()
        {
            TypeName = "FoldLeaf";
            LeftCount = 2;
            RightCount = 2;
        }

        /// <summary>
        /// 左组 LeftCount 扇铰链在左，右组 RightCount 扇铰链在右，等分格子宽度；
        /// 两组都有且 ExistJointBar 时中间隔一根拼接梁
        /// </summary>
        public override void ReCal()
        {
            DesignCanvas.FitCell(this, CellPtM);
            int count = Math.Max(0, LeftCount) + Math.Max(0, RightCount);
            // Negative counts count as zero. Extra leaves are destroyed from the end, so the
            // remaining indices and names stay stable.
            while (_leafElementList.Count > count)
            {
                _leafElementList[_leafElementList.Count - 1].DestroyObject();
                _leafElementList.RemoveAt(_leafElementList.Count - 1);
            }
            while (_leafElementList.Count < count)
            {
                _leafElementList.Add(Leaf.AddChild(new GlassLeaf(), this, "FoldLeaf" + _leafElementList.Count));
            }
            Frame frame = OwnFrame as Frame;
            bool joint = ExistJointBar && LeftCount > 0 && RightCount > 0;
            // The gap takes the owning Frame's mullion width; for any other owner it is zero.
            float jointWidth = joint && frame != null ? frame.MullionWidthM : 0;
            // Example: width 2.0, joint 0.08 and 2+2 leaves give (2.0-0.08)/4 = 0.48 per leaf;
            // with a count of 0 there is no division.
            float width = count > 0 ? (WidthM - jointWidth) / count : 0;
            bool inward = LeafOpenMethod == LeafOpenMethod.Inward;
            for (int i = 0; i < count; i++)
            {
                bool left = i < LeftCount;
                // Right-group leaves shift past the gap: in the example, leaf 2 starts at
                // P1M.x+0.96+0.08 = P1M.x+1.04.
                float x = P1M.x + width * i + (left ? 0 : jointWidth);
                LeafOpenWay way = left ? (inward ? LeafOpenWay.InwardLeft : LeafOpenWay.OutwardLeft) : (inward ? LeafOpenWay.InwardRight : LeafOpenWay.OutwardRight);
                _leafElementList[i].Place(new Vector2(x, P1M.y), new Vector2(x + width, P2M.y), way, 0, BarJoinType);
            }
            // The bar is centred in the gap: P1M.x+0.96+0.04 = P1M.x+1.0 in the example.
            LayoutJointBar(joint, P1M.x + width * LeftCount + jointWidth * 0.5f, jointWidth);
            LineVertices = Leaf.Quad((P2M - P1M) * 0.5f);
        }

        private void LayoutJointBar(bool joint, float x, float widthM)
        {
            if (!joint)
            {
                if (_jointBar != null && _jointBar.AttachObject != null)
                {
                    // Unity's Destroy takes effect at the end of the frame, so unparenting first
                    // takes the object out of this leaf's hierarchy at once.
                    _jointBar.AttachObject.transform.SetParent(null);
                    UnityEngine.Object.Destroy(_jointBar.AttachObject);
                }
                _jointBar = null;
                return;
            }
            if (_jointBar == null)
            {
                _jointBar = new Bar(BarPosition.Vertical, new Vector2(x, P1M.y), new Vector2(x, P2M.y), widthM);
                _jointBar.OwnFrame = OwnFrame;
                // The scene object is made only when the bar is first created, so a bar made while
                // this leaf had no object never gets one.
                if (AttachObject != null)
                {
                    _jointBar.AttachObject = DesignCanvas.CreatePartObject("JointBar", AttachObject, AttachObject, "Bar");
                }
            }
            _jointBar.BarWidthM = widthM;
            _jointBar.UpdateBar(new Vector2(x, P1M.y), new Vector2(x, P2M.y));
            _jointBar.ReCal();
        }
    }
}
