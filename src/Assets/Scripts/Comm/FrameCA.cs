/*
 * Models a rectangular frame whose top bar is replaced by an arc rising ArcHeightM above the top
 * edge. The sized constructor swaps in the arc bar, and the layout override reshapes it after
 * every base layout. UpdateInfo adds a dimension label for the rise.
 */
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
        /// <summary>
        /// Rise of the arc above the top edge, in metres. ArcHeightMM reads and writes this same
        /// value in millimetres.
        /// </summary>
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

        public FrameCA(Vector2 p1M, float widthM, float heightM) : base(p1M, widthM, heightM)
        {
            TypeName = "FrameCA";
            // The default rise is a quarter of the smaller side, so a 1.2 by 2.0 frame gets 0.3.
            arcHeightM = Math.Min(widthM, heightM) * 0.25f;
            ReplaceTopBar(new ArcBar(BarPosition.Top, new Vector2(P1M.x, P2M.y), P2M, frameWidthM, arcHeightM));
        }


        protected override void LayoutFrameBars()
        {
            base.LayoutFrameBars();
            // Runs after the base layout so the top bar keeps its arc shape, spanning the whole
            // top edge with the current rise.
            topBar.UpdateBar(new Vector2(P1M.x, P2M.y), P2M, arcHeightM);
        }

        public override void UpdateInfo()
        {
            base.UpdateInfo();
            if (AttachObject == null) return;
            // Measures the rise up the right side from the top-right corner. The previous label is
            // passed back in, and the result is stored for the next call.
            vTopHeightInfoLabel = DesignCanvas.BuildLabel(vTopHeightInfoLabel, P2M, P2M + new Vector2(0, arcHeightM),
                InfoLabelType.Level2, InfoLabelDirection.VerticalRight, "Prefab/VRightInfo", "FrameTopHeightValue", AttachObject);
        }
    }
}
