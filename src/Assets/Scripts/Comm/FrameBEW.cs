using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 斜顶框：左右高度不同
    /// </summary>
    public class FrameBEW : Frame
    {
        public QuaDrangleBarJoinType QuaDrangleBarJoinType = QuaDrangleBarJoinType.StraightInclined;
        private float bewWidthM;
        private float leftHeightM;
        private float rightHeightM;
        public float BEWWidthMPre;
        public float LeftHeightMPre;
        public float RightHeightMPre;

        public FrameBEW()
        {
            TypeName = "FrameBEW";
        }

        public float BEWWidthM
        {
            get { return bewWidthM; }
            set { bewWidthM = value; }
        }

        public float BEWWidthMM
        {
            get { return bewWidthM * 1000; }
            set { bewWidthM = value * 0.001f; }
        }

        public float LeftHeightM
        {
            get { return leftHeightM; }
            set { leftHeightM = value; }
        }

        public float LeftHeightMM
        {
            get { return leftHeightM * 1000; }
            set { leftHeightM = value * 0.001f; }
        }

        public float RightHeightM
        {
            get { return rightHeightM; }
            set { rightHeightM = value; }
        }

        public float RightHeightMM
        {
            get { return rightHeightM * 1000; }
            set { rightHeightM = value * 0.001f; }
        }

        public float MaxHeight
        {
            get { return Math.Max(leftHeightM, rightHeightM); }
        }

        public override void ReCal()
        {
            throw new NotImplementedException();
        }
    }
}
