using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 三角形框：底宽 WidthM，顶点距左边 Width1M，可分 1、2、4 格
    /// </summary>
    public class FrameTF : CCBase
    {
        public int ProductID = -1;
        public int DivideCount = 1;
        private float width1M;
        private Vector2 p1MPre;
        private Vector2 p2MPre;
        public Bar LeftBar;
        public Bar RightBar;
        public Bar BottomBar;
        public List<Bar> DivideBarList = new List<Bar>();
        public InfoLabel hUpInfoLabel;
        public InfoLabel hUpW1InfoLabel;
        public InfoLabel vRightInfoLabel;

        public FrameTF()
        {
            TypeName = "FrameTF";
        }

        public float Width1M
        {
            get { return width1M; }
            set { width1M = value; }
        }

        public float Width1MM
        {
            get { return width1M * 1000; }
            set { width1M = value * 0.001f; }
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

        public override void ReCal()
        {
            throw new NotImplementedException();
        }
    }
}
