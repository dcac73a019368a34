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

        public FoldLeaf()
        {
            TypeName = "FoldLeaf";
        }

        public override void ReCal()
        {
            throw new NotImplementedException();
        }
    }
}
