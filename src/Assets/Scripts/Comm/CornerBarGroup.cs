using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 转角梁组：两个框以 CornerAngle 相接
    /// </summary>
    public class CornerBarGroup : CCBase
    {
        public List<CCBase> FrameList = new List<CCBase>();
        public float CornerAngle;
        public FrameJoinType JoinType;

        public CornerBarGroup()
        {
            TypeName = "CornerBarGroup";
        }

        public void ReCalHorizontalOffset()
        {
            throw new NotImplementedException();
        }

        public override void ReCal()
        {
            throw new NotImplementedException();
        }
    }
}
