using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 三角顶框：矩形上加三角形屋顶（顶梁为折梁）
    /// </summary>
    public class FrameTR : Frame
    {
        private float triagnelHeightM;
        private float triagnelHeightMPre;

        public FrameTR()
        {
            TypeName = "FrameTR";
        }

        public float TriagnelHeightM
        {
            get { return triagnelHeightM; }
            set { triagnelHeightM = value; }
        }

        public float TriagnelHeightMM
        {
            get { return triagnelHeightM * 1000; }
            set { triagnelHeightM = value * 0.001f; }
        }

        public float TriagnelHeightMMPre
        {
            get { return triagnelHeightMPre * 1000; }
            set { triagnelHeightMPre = value * 0.001f; }
        }

        public override void ReCal()
        {
            throw new NotImplementedException();
        }
    }
}
