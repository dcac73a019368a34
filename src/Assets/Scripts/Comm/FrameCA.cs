using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 弧顶框：矩形上加高 ArcHeightM 的弧
    /// </summary>
    public class FrameCA : Frame
    {
        private float arcHeightM;
        private float arcHeightMPre;

        public FrameCA()
        {
            TypeName = "FrameCA";
        }

        public float ArcHeightM
        {
            get { return arcHeightM; }
            set { arcHeightM = value; }
        }

        public float ArcHeightMM
        {
            get { return arcHeightM * 1000; }
            set { arcHeightM = value * 0.001f; }
        }

        public float ArcHeightMMPre
        {
            get { return arcHeightMPre * 1000; }
            set { arcHeightMPre = value * 0.001f; }
        }

        public override void ReCal()
        {
            throw new NotImplementedException();
        }
    }
}
