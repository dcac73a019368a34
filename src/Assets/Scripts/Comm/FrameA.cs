using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 拱形框：底梁和过 P1M、顶部中点的拱
    /// </summary>
    public class FrameA : CCBase
    {
        public int ProductID = -1;
        public int ArcCount;
        public bool SecondArc;
        public bool HasJoinBar;
        private float sArcWidthM;
        private float sArcHeightM;
        private Vector2 p1MPre;
        private Vector2 p2MPre;
        public ArcBar ArcBarOut;
        public ArcBar ArcBarIn;
        public Bar BottomBar;
        public List<Bar> InFrameVariableBarList = new List<Bar>();
        public InfoLabel hUpInfoLabel;
        public InfoLabel vRightInfoLabel;

        public FrameA()
        {
            TypeName = "FrameA";
        }

        public float SArcWidthMM
        {
            get { return sArcWidthM * 1000; }
            set { sArcWidthM = value * 0.001f; }
        }

        public float SArcHeightMM
        {
            get { return sArcHeightM * 1000; }
            set { sArcHeightM = value * 0.001f; }
        }

        public Vector2 P1MPre
        {
            get { return p1MPre; }
            set { p1MPre = value; }
        }

        public Vector2 P2MPre
        {
            get { return p2MPre; }
            set { p2MPre = value; }
        }

        public Vector2 P1MMPre
        {
            get { return p1MPre * 1000; }
            set { p1MPre = value * 0.001f; }
        }

        public Vector2 P2MMPre
        {
            get { return p2MPre * 1000; }
            set { p2MPre = value * 0.001f; }
        }

        public void ReCalArcOutIn()
        {
            throw new NotImplementedException();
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
