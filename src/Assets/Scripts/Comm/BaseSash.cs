/*
 * Lays out a row of sliding sash leaves inside the frame cell found from CellPtM. ReCal fits the
 * group to that cell, adds or destroys leaves until there are Count of them, and then places each
 * leaf in an equal slice of the width, all sharing the opening way and join type.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 推拉扇组：Count 个扇按轨道排列
    /// </summary>
    public class BaseSash : CCBase
    {
        public int Count;
        public string _pathWayType;
        public BarJoinType BarJoinType = BarJoinType.Straight45;
        public LeafOpenWay _leafOpenWay;
        public List<SashElement> _sashElementList = new List<SashElement>();
        // 参考点（相对所属框左下角），决定所在格子
        public Vector2 CellPtM;

        public BaseSash()
        {
            TypeName = "BaseSash";
            Count = 2;
            _pathWayType = "";
        }

        protected virtual SashType SashType
        {
            get { return SashType.GlassSash; }
        }

        /// <summary>
        /// Count 个扇等分格子宽度；个数变了就增减扇
        /// </summary>
        public override void ReCal()
        {
            DesignCanvas.FitCell(this, CellPtM);
            // A Count below 1 still keeps one leaf, e.g. Count 0 is treated as 1.
            int count = Math.Max(1, Count);
            while (_sashElementList.Count > count)
            {
                ((Leaf)_sashElementList[_sashElementList.Count - 1]._sashLeaf).DestroyObject();
                // Surplus leaves are taken from the end, and each leaf's object is destroyed
                // before its list entry is removed.
                _sashElementList.RemoveAt(_sashElementList.Count - 1);
            }
            while (_sashElementList.Count < count)
            {
                SashLeaf leaf = Leaf.AddChild(new SashLeaf(), this, "SashLeaf" + _sashElementList.Count);
                _sashElementList.Add(new SashElement(SashType, leaf));
            }
            // E.g. with WidthM 1.2 and Count 3, each leaf is 0.4 wide and starts at P1M.x plus 0,
            // 0.4 and 0.8; every leaf spans P1M.y to P2M.y.
            float width = WidthM / count;
            for (int i = 0; i < count; i++)
            {
                Vector2 p1 = new Vector2(P1M.x + width * i, P1M.y);
                ((Leaf)_sashElementList[i]._sashLeaf).Place(p1, new Vector2(p1.x + width, P2M.y), _leafOpenWay, 0, BarJoinType);
            }
            LineVertices = Leaf.Quad((P2M - P1M) * 0.5f);
        }
    }
}
