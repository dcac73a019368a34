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

        public void ReCalHorizontalOffset()
        {
            throw new NotImplementedException();
        }
    }
}
