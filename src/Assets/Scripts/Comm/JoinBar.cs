/*
 * Models a bar that joins frames, sitting just outside the edge of the frame it is attached to.
 * Static helpers map a JoinBarPosition index to an outward offset and to one of three side lists.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 拼接梁：连接两个框
    /// </summary>
    public class JoinBar : Bar
    {
        public List<CCBase> FrameList = new List<CCBase>();
        public FrameJoinType JoinType;

        public JoinBar()
        {
            TypeName = "JoinBar";
        }

        /// <summary>
        /// p1M、p2M 为所依附框的那条边，梁向框外伸出一个梁宽；P1M、P2M 存中线。左右拼接时竖直，上下拼接时水平
        /// </summary>
        public JoinBar(JoinBarPosition position, Vector2 p1M, Vector2 p2M)
            : base(position == JoinBarPosition.Left || position == JoinBarPosition.Right ? BarPosition.Vertical : BarPosition.Horizental,
                p1M + Outward((int)position), p2M + Outward((int)position), VirtualCCHelper.JoinBarWidthM)
        {
            TypeName = "JoinBar";
        }

        /// <summary>
        /// 从框边到梁中线的偏移（按位置 Left、Right、Up、Down 的序号）
        /// </summary>
        public static Vector2 Outward(int position)
        {
            // Relies on JoinBarPosition order: 0 Left, 1 Right, 2 Up, with 3 and any other index
            // mapping down. The offset is half of JoinBarWidthM.
            Vector2 dir = position == 0 ? Vector2.left : position == 1 ? Vector2.right : position == 2 ? Vector2.up : Vector2.down;
            return dir * (VirtualCCHelper.JoinBarWidthM * 0.5f);
        }

        /// <summary>
        /// 随所连的框平移后重算
        /// </summary>
        public void ReCalHorizontalOffset()
        {
            ReCal();
        }

        /// <summary>
        /// 框的左、右、上列表之一（按位置 Left、Right、Up 的序号）；下方没有列表
        /// </summary>
        public static List<T> SideList<T>(List<T> left, List<T> right, List<T> up, int position)
        {
            // Returns null for Down or any other index, so callers must handle a missing list.
            return position == 0 ? left : position == 1 ? right : position == 2 ? up : null;
        }
    }
}
