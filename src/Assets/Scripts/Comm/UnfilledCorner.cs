/*
 * A cut corner: its type, up to three edge bars, and a width and height kept in private metre
 * fields that the millimetre properties scale by 1000, so 0.25 reads as 250.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 缺角：矩形或斜切的角部缺口
    /// </summary>
    public class UnfilledCorner : CCBase
    {
        public UnfilledCornerType unfilledCornerType;
        public Bar rectangleHBar;
        public Bar rectangleVBar;
        public Bar bevelEdgeBar;
        // 缺口的宽和高（米）
        private float widthM;
        private float heightM;

        public UnfilledCorner()
        {
            TypeName = "UnfilledCorner";
        }

        /// <summary>
        /// new hides the base WidthM, so access through a CCBase reference reads the base member,
        /// not this field.
        /// </summary>
        public new float WidthM
        {
            get { return widthM; }
            set { widthM = value; }
        }

        public new float HeightM
        {
            get { return heightM; }
            set { heightM = value; }
        }

        public override float WidthMM
        {
            get { return widthM * 1000; }
        }

        public override float HeightMM
        {
            get { return heightM * 1000; }
        }
    }
}
