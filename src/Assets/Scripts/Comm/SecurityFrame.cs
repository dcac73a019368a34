/*
 * Fills its cell with a security panel and keeps a list of vertical bars that matches the
 * requested count, spaced evenly across the width. ReCal must run after the count changes: it fits
 * the part to its cell, trims or grows the bar list, then moves and rebuilds each bar.
 */
using Assets.Scripts.Interface;
using DestMath;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 防盗锁常量面[类]
    /// 填满所在格子，格子里等距排 SecurityFrameCount 根竖直防盗杆
    /// </summary>
    public class SecurityFrame : CCBase
    {
        public Vector2 _arrowP1M;
        public Vector2 _arrowP2M;

        private int _count = 0;

        public string _pathWayType;

        public List<Bar> _AntiTheftBarElementList;

        /// <summary>
        /// The default join type is Straight45.
        /// </summary>
        public BarJoinType _barJoinType = BarJoinType.Straight45;

        // 参考点（相对所属框左下角），决定所在格子
        public Vector2 CellPtM;
        private const float SecurityBarWidthM = 0.02f;

        public SecurityFrame()
        {
            TypeName = "SecurityFrame";
            _AntiTheftBarElementList = new List<Bar>();
        }

        /// <summary>
        /// The setter only stores the count; bars are added or removed on the next ReCal.
        /// </summary>
        public int SecurityFrameCount
        {
            get { return _count; }
            set { _count = value; }
        }

        public override void ReCal()
        {
            DesignCanvas.FitCell(this, CellPtM);
            DesignCanvas.ApplyQuad(this, "Materials/SecurityFrame", -0.0005f);
            // 杆数变化时换一套杆（旧杆的 GameObject 由 CleanSecurityFrameVariable 收回）
            while (_AntiTheftBarElementList.Count > _count)
            {
                _AntiTheftBarElementList.RemoveAt(_AntiTheftBarElementList.Count - 1);
            }
            while (_AntiTheftBarElementList.Count < _count)
            {
                // New bars start spanning P1M to P2M at the fixed width; the loop below moves them
                // into place.
                Bar newBar = new Bar(BarPosition.Vertical, P1M, P2M, SecurityBarWidthM);
                newBar.OwnFrame = this;
                _AntiTheftBarElementList.Add(newBar);
            }
            // The bars split the width into count plus one equal gaps: width 1.2 with 3 bars gives
            // step 0.3, so bars stand 0.3, 0.6 and 0.9 from the left edge.
            float step = WidthM / (_count + 1);
            for (int i = 0; i < _count; i++)
            {
                Bar bar = _AntiTheftBarElementList[i];
                float x = P1M.x + step * (i + 1);
                // 杆的 GameObject 挂在本部件（位于中心点）下，杆的点相对中心点
                bar.UpdateBar(new Vector2(x, P1M.y) - CenterPtM, new Vector2(x, P2M.y) - CenterPtM);
                bar.ReCal();
            }
        }
    }
}
