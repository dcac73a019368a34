/*
 * Fills one frame cell with a pair of leaves split at the cell's horizontal midpoint. ReCal first
 * calls FitCell with CellPtM and only then reads P1M, P2M and CenterPtM. It creates both child
 * leaves on the first call only. It then places the left leaf from P1M to the midline and the
 * right leaf from the midline to P2M, mirrors their open way and shares one angle and bar join
 * type.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 双扇：格子左右各一扇
    /// </summary>
    public class DoubleLeaf : CCBase
    {
        public LeafOpenMethod _OpenMethod;
        public int _angle;
        public BarJoinType BarJoinType = BarJoinType.Straight45;
        public Leaf _leftLeaf;
        public Leaf _rightLeaf;
        // 参考点（相对所属框左下角），决定所在格子
        public Vector2 CellPtM;

        public DoubleLeaf()
        {
            TypeName = "DoubleLeaf";
        }

        /// <summary>
        /// Subclasses override this to change the leaf kind; it is called only while _leftLeaf is
        /// null, so leaves that already exist keep their kind.
        /// </summary>
        protected virtual Leaf NewLeaf()
        {
            return new GlassLeaf();
        }

        /// <summary>
        /// 格子从中间分开：左扇铰链在左，右扇铰链在右
        /// </summary>
        public override void ReCal()
        {
            DesignCanvas.FitCell(this, CellPtM);
            if (_leftLeaf == null)
            {
                _leftLeaf = Leaf.AddChild(NewLeaf(), this, "LeftLeaf");
                _rightLeaf = Leaf.AddChild(NewLeaf(), this, "RightLeaf");
            }
            bool inward = _OpenMethod == LeafOpenMethod.Inward;
            float midX = CenterPtM.x;
            _leftLeaf.Place(P1M, new Vector2(midX, P2M.y), inward ? LeafOpenWay.InwardLeft : LeafOpenWay.OutwardLeft, _angle, BarJoinType);
            _rightLeaf.Place(new Vector2(midX, P1M.y), P2M, inward ? LeafOpenWay.InwardRight : LeafOpenWay.OutwardRight, _angle, BarJoinType);
            LineVertices = Leaf.Quad((P2M - P1M) * 0.5f);
        }
    }
}
