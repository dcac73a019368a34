/*
 * Extends the arc-topped frame with bars under the arc: a fixed horizontal bar across the top
 * edge, an optional inner arc, and UniformCount evenly spaced verticals reaching up to the outer
 * arc. The inner arc is inset from the sides and lowered from the outer arc. ReCal runs the base
 * recalculation first and then ReCalArcOutIn. That method rebuilds both bar lists from the current
 * sizes and shows them together.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 弧顶框，弧下带分格梃
    /// </summary>
    public class FrameCAS : FrameCA
    {
        /// <summary>
        /// Number of evenly spaced verticals under the arc. Negative values are treated as zero.
        /// </summary>
        public int UniformCount;
        public int UniformCountPre;
        /// <summary>
        /// Amount, in metres, by which the inner arc's rise is lower than ArcHeightM.
        /// </summary>
        private float arcInSDisM;
        private float arcInSDisMPre;
        /// <summary>
        /// Inset, in metres, of the inner arc's ends from each side of the frame.
        /// </summary>
        private float arcInSFrameDisM;
        private float arcInSFrameDisMPre;
        /// <summary>
        /// Index 0 is the horizontal bar along the top edge. Index 1, when present, is the inner
        /// arc.
        /// </summary>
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

        public FrameCAS()
        {
            TypeName = "FrameCAS";
        }

        public FrameCAS(Vector2 p1M, float widthM, float heightM) : base(p1M, widthM, heightM)
        {
            TypeName = "FrameCAS";
            InFrameFixedBarList.Add(new Bar(BarPosition.Horizental, new Vector2(P1M.x, P2M.y), P2M, mullionWidthM) { OwnFrame = this });
        }

        /// <summary>
        /// 弧下的分格：固定梃为弧底的横梃和（离框 ArcInSFrameDisMM、低 ArcInSDisMM 的）内弧，可移动梃为 UniformCount 根均分竖梃
        /// </summary>
        public override void ReCal()
        {
            base.ReCal();
            ReCalArcOutIn();
        }

        public void ReCalArcOutIn()
        {
            // The cast needs the arc top bar installed by the sized base constructor. Vertices are
            // recalculated before the verticals below read the arc's InRadius.
            ArcBar outArc = (ArcBar)topBar;
            outArc.CalVertices();
            // Spans the top edge between the inner faces of the side bars.
            InFrameFixedBarList[0].UpdateBar(new Vector2(P1M.x + frameWidthM, P2M.y), new Vector2(P2M.x - frameWidthM, P2M.y));
            float inHeight = ArcHeightM - arcInSDisM;
            // The inner arc exists only with a positive inset, a positive rise and insets that
            // leave some width. For example, width 1.2, rise 0.3, lowered by 0.1 and inset 0.2
            // gives a rise of 0.2 between x 0.2 and 1.0.
            bool inArc = arcInSFrameDisM > 0 && inHeight > 0 && arcInSFrameDisM * 2 < WidthM;
            Vector2 p1 = new Vector2(P1M.x + arcInSFrameDisM, P2M.y);
            Vector2 p2 = new Vector2(P2M.x - arcInSFrameDisM, P2M.y);
            // The inner arc is added or dropped only when its presence changes. An existing arc
            // bar is reused and just reshaped.
            if (inArc && InFrameFixedBarList.Count == 1)
            {
                InFrameFixedBarList.Add(new ArcBar(BarPosition.Top, p1, p2, mullionWidthM, inHeight) { OwnFrame = this });
            }
            else if (!inArc && InFrameFixedBarList.Count > 1)
            {
                DesignCanvas.ResizeBars(InFrameFixedBarList, 1, this, mullionWidthM);
            }
            if (inArc)
            {
                InFrameFixedBarList[1].UpdateBar(p1, p2, inHeight);
            }
            DesignCanvas.ResizeBars(InFrameVariableBarList, Math.Max(UniformCount, 0), this, mullionWidthM);
            for (int i = 0; i < InFrameVariableBarList.Count; i++)
            {
                // Verticals sit at WidthM*(i+1)/(n+1) from the left edge, so width 1.2 with two
                // verticals puts them at 0.4 and 0.8. Each runs from the top edge up to the outer
                // arc's inner radius at that x.
                float x = P1M.x + WidthM * (i + 1) / (InFrameVariableBarList.Count + 1);
                InFrameVariableBarList[i].UpdateBar(new Vector2(x, P2M.y), new Vector2(x, FrameA.ArcY(outArc, outArc.InRadius, x)));
            }
            // Fixed and movable bars are shown in one call.
            DesignCanvas.ShowBars(this, InFrameFixedBarList.Concat(InFrameVariableBarList));
        }
    }
}
