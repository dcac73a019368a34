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

        public BaseSash()
        {
            TypeName = "BaseSash";
        }

        public override void ReCal()
        {
            throw new NotImplementedException();
        }
    }
}
