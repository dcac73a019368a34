using Assets.Scripts.Interface;
using DestMath;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 防盗锁常量面[类]
    /// </summary>
    public class AntiTheftFrame : CCBase
    {
        public Vector2 _arrowP1M;
        public Vector2 _arrowP2M;

        private int _count = 0;

        public string _pathWayType;

        public List<Bar> _AntiTheftBarElementList;

        /// <summary>
        /// The default join type is Straight45.
        /// </summary>
        public BarJoinType _barJoinType = (BarJoinType)BarJoinType.Straight45;

    }
}
