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

        public LeafInLeaf()
        {
            TypeName = "LeafInLeaf";
        }

        public override void ReCal()
        {
            throw new NotImplementedException();
        }
    }
}
