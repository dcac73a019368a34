/*
 * Frame with a sloped top whose left and right heights differ. It keeps its own width and two
 * heights, and ReCal rebuilds P2M as their bounding box before running the base Frame ReCal. Cells
 * are limited to the rectangle under the lower side, and the side and top bars are moved to the
 * sloped corners. Four labels mark the bottom width, the slope and both heights.
 */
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

        public FrameBEW(Vector2 p1M, float widthM, float heightM) : base(p1M, widthM, heightM)
        {
            TypeName = "FrameBEW";
            // Starts as a plain rectangle with both heights equal to the given height.
            bewWidthM = widthM;
            leftHeightM = heightM;
            rightHeightM = heightM;
        }

        private Vector2 TopLeftM
        {
            get { return P1M + new Vector2(0, leftHeightM); }
        }

        private Vector2 TopRightM
        {
            // Right top corner: BEWWidthM across and RightHeightM up from P1M.
            get { return P1M + new Vector2(bewWidthM, rightHeightM); }
        }

        /// <summary>
        /// 格子在斜顶之下的矩形里
        /// </summary>
        public override Vector2 InnerP2M
        {
            // Cells stop below the lower side: heights 1.5 and 2.0 with frame width 0.06 put the
            // inner top at P1M.y+1.44, so mullions and parts stay out of the slope.
            get { return new Vector2(P2M.x - frameWidthM, P1M.y + Math.Min(leftHeightM, rightHeightM) - frameWidthM); }
        }

        /// <summary>
        /// 外形：宽 BEWWidthM，左高、右高，顶梁斜接两边
        /// </summary>
        public override void ReCal()
        {
            // The height is the taller side, and BEWWidthM, not the old P2M, sets the width; this
            // must happen before base.ReCal lays out bars and mullions.
            P2M = P1M + new Vector2(bewWidthM, MaxHeight);
            base.ReCal();
        }

        protected override void LayoutFrameBars()
        {
            // The base sets widths and rectangular endpoints first; the side and top bars are then
            // moved to the sloped corners, while the bottom bar keeps the base layout.
            base.LayoutFrameBars();
            leftBar.UpdateBar(P1M, TopLeftM);
            rightBar.UpdateBar(new Vector2(P2M.x, P1M.y), TopRightM);
            topBar.UpdateBar(TopLeftM, TopRightM);
        }

        /// <summary>
        /// 底宽、斜顶长、左高、右高四个标注
        /// </summary>
        public override void UpdateInfo()
        {
            if (AttachObject == null) return;
            Vector2 br = new Vector2(P2M.x, P1M.y);
            hDownInfoLabel = DesignCanvas.BuildLabel(hDownInfoLabel, P1M, br,
                InfoLabelType.Level2, InfoLabelDirection.HorizentalDown, "Prefab/HDownInfo", "FrameHDownValue", AttachObject);
            // The top label runs along the slope from TopLeftM to TopRightM, so it shows the
            // slope's length.
            hUpInfoLabel = DesignCanvas.BuildLabel(hUpInfoLabel, TopLeftM, TopRightM,
                InfoLabelType.Level2, InfoLabelDirection.HorizentalUp, "Prefab/HUpInfo", "FrameHUpValue", AttachObject);
            vLeftInfoLabel = DesignCanvas.BuildLabel(vLeftInfoLabel, P1M, TopLeftM,
                InfoLabelType.Level2, InfoLabelDirection.VerticalLeft, "Prefab/VLeftInfo", "FrameVLeftValue", AttachObject);
            vRightInfoLabel = DesignCanvas.BuildLabel(vRightInfoLabel, br, TopRightM,
                InfoLabelType.Level2, InfoLabelDirection.VerticalRight, "Prefab/VRightInfo", "FrameVRightValue", AttachObject);
        }
    }
}
