using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 缺角框：四个角可各有矩形或斜切缺口
    /// </summary>
    public class FrameUC : Frame
    {
        public UnfilledCorner uCorner0;
        public UnfilledCorner uCorner1;
        public UnfilledCorner uCorner2;
        public UnfilledCorner uCorner3;
        public List<UnfilledCorner> uCornerList = new List<UnfilledCorner>();

        public FrameUC()
        {
            TypeName = "FrameUC";
        }

        public void ReUC()
        {
            throw new NotImplementedException();
        }

        public override void ReCal()
        {
            throw new NotImplementedException();
        }
    }
}
