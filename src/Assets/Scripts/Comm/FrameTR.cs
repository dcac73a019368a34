/*
 * Models a rectangular frame capped by a triangular roof. The sized constructor replaces the top
 * bar with a folding bar through both top corners and an apex centred above them. The layout
 * override keeps that bar on the current corners and apex, and UpdateInfo adds a dimension for the
 * roof height.
 */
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

        public FrameTR(Vector2 p1M, float widthM, float heightM) : base(p1M, widthM, heightM)
        {
            TypeName = "FrameTR";
            // The default roof height is a quarter of the smaller side.
            triagnelHeightM = Math.Min(widthM, heightM) * 0.25f;
            ReplaceTopBar(new FoldingBar(new Vector2(P1M.x, P2M.y), P2M, ApexM, frameWidthM));
        }

        private Vector2 ApexM
        {
            // The apex lies over the frame's centre x, triagnelHeightM above the top edge.
            get { return new Vector2(CenterPtM.x, P2M.y + triagnelHeightM); }
        }


        protected override void LayoutFrameBars()
        {
            base.LayoutFrameBars();
            // Uses UpdateSize with the apex rather than an arc height, because the top bar is a
            // folding bar.
            topBar.UpdateSize(new Vector2(P1M.x, P2M.y), P2M, ApexM);
        }

        public override void UpdateInfo()
        {
            base.UpdateInfo();
            if (AttachObject == null) return;
            // Measures the roof height upward from the top-right corner.
            vTopHeightInfoLabel = DesignCanvas.BuildLabel(vTopHeightInfoLabel, P2M, P2M + new Vector2(0, triagnelHeightM),
                InfoLabelType.Level2, InfoLabelDirection.VerticalRight, "Prefab/VRightInfo", "FrameTopHeightValue", AttachObject);
        }
    }
}
