using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 弧顶框：矩形上加高 ArcHeightM 的弧
    /// </summary>
    public class FrameCAS : Frame
    {
        private float arcHeightM;
        private float arcHeightMPre;

        public int UniformCount;
        public int UniformCountPre;
        private float arcInSDisM;
        private float arcInSDisMPre;
        private float arcInSFrameDisM;
        private float arcInSFrameDisMPre;
        public List<Bar> InFrameFixedBarList = new List<Bar>();
        public List<Bar> InFrameVariableBarList = new List<Bar>();

        public float ArcInSDisMM
        {
            get { return arcInSDisM * 1000; }
            set { arcInSDisM = value * 0.001f; }
        }

        public float ArcInSDisMMPre
        {
            get { return arcInSDisMPre * 1000; }
            set { arcInSDisMPre = value * 0.001f; }
        }

        public float ArcInSFrameDisMM
        {
            get { return arcInSFrameDisM * 1000; }
            set { arcInSFrameDisM = value * 0.001f; }
        }

        public float ArcInSFrameDisMMPre
        {
            get { return arcInSFrameDisMPre * 1000; }
            set { arcInSFrameDisMPre = value * 0.001f; }
        }

        public void ReCalArcOutIn()
        {
            throw new NotImplementedException();
        }

        public FrameCAS()
        {
            TypeName = "FrameCAS";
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
