using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 扇：格子里按开启方式旋转的一圈扇框
    /// </summary>
    public class Leaf : CCBase
    {
        public LeafOpenWay LeafOpenWay;
        public int Angle;
        public BarJoinType BarJoinType = BarJoinType.Straight45;
        public Frame _frame;

        public Leaf()
        {
            TypeName = "Leaf";
        }

        public Vector3[] Vertices
        {
            get { return LineVertices; }
        }

        public Vector3 PosOffset3M
        {
            get { return CenterPtM3; }
        }

        public override void ReCal()
        {
            throw new NotImplementedException();
        }
    }
}
