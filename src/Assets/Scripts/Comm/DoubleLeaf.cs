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

        public DoubleLeaf()
        {
            TypeName = "DoubleLeaf";
        }

        public override void ReCal()
        {
            throw new NotImplementedException();
        }
    }
}
