/*
 * Arched frame: an outer arc over a straight bottom bar, with an optional second arc standing on
 * the bottom bar and vertical dividers that split the arch into ArcCount parts. ReCal rebuilds the
 * outer arc first, because the bottom bar's cuts and the dividers' tops come from its geometry. It
 * then creates or drops the inner arc, resizes and places the dividers, shows every bar in BarList
 * and builds the labels. The sized constructor must be used, since only it creates ArcBarOut and
 * BottomBar.
 */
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
        /// <summary>
        /// Size of the second arc, set only through the MM properties.
        /// </summary>
        private float sArcWidthM;
        private float sArcHeightM;
        private float frameWidthM = 0.06f;
        private float mullionWidthM = 0.08f;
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

        public FrameA(Vector2 p1M, float widthM, float heightM) : this()
        {
            P1M = p1M;
            P2M = p1M + new Vector2(widthM, heightM);
            p1MPre = P1M;
            p2MPre = P2M;
            ArcCount = 1;
            // The parameterless constructor leaves these bars null, and ReCal and BarList would
            // then fail on them.
            ArcBarOut = new ArcBar(BarPosition.Top, ArcBarType.FrameArc, P1M, BottomRightM, frameWidthM, heightM);
            BottomBar = new Bar(BarPosition.Bottom, P1M, BottomRightM, frameWidthM);
            ArcBarOut.OwnFrame = this;
            BottomBar.OwnFrame = this;
        }

        private Vector2 BottomRightM
        {
            get { return new Vector2(P2M.x, P1M.y); }
        }

        /// <summary>
        /// 拱和底梁、内拱、分格梃（ArcCount 格）的全部梁
        /// </summary>
        public List<Bar> BarList
        {
            get
            {
                // Builds a fresh list on each call; the inner arc is included only when present.
                List<Bar> bars = new List<Bar> { ArcBarOut, BottomBar };
                if (ArcBarIn != null) bars.Add(ArcBarIn);
                bars.AddRange(InFrameVariableBarList);
                return bars;
            }
        }

        /// <summary>
        /// 外拱、内拱重算网格
        /// </summary>
        public void ReCalArcOutIn()
        {
            ArcBarOut.ReCal();
            if (ArcBarIn != null) ArcBarIn.ReCal();
        }

        public void ReCalHorizontalOffset()
        {
            ReCal();
        }

        /// <summary>
        /// 外拱从 P1M 过顶部中点到右下角；底梁两端接到拱的内点；第二道拱立在底梁上；分格梃从底梁（或内拱）竖到外拱
        /// </summary>
        public override void ReCal()
        {
            float w = frameWidthM;
            ArcBarOut.UpdateBar(P1M, BottomRightM, HeightM);
            // Vertices must exist before LeftInPt and RightInPt are read on the next lines.
            ArcBarOut.CalVertices();
            BottomBar.UpdateBar(P1M, BottomRightM);
            // Each end of the bottom bar is cut back to where the arc's inner edge starts, e.g. a
            // LeftInPt.x 0.07 past P1M.x gives a left cut of 0.07.
            BottomBar.SetCut(ArcBarOut.LeftInPt.x - P1M.x, P2M.x - ArcBarOut.RightInPt.x);
            // Top of the bottom bar; the inner arc and the dividers stand on it.
            float baseY = P1M.y + w;
            // The second arc exists only while SecondArc is on and both of its sizes are positive;
            // otherwise any existing one is destroyed.
            bool second = SecondArc && sArcWidthM > 0 && sArcHeightM > 0;
            if (!second && ArcBarIn != null)
            {
                DesignCanvas.DestroyBars(new List<Bar> { ArcBarIn });
                ArcBarIn = null;
            }
            if (second)
            {
                // Centred on the frame: CenterPtM.x 1.0 with a width of 0.6 puts the ends at x 0.7
                // and 1.3.
                Vector2 p1 = new Vector2(CenterPtM.x - sArcWidthM * 0.5f, baseY);
                Vector2 p2 = new Vector2(CenterPtM.x + sArcWidthM * 0.5f, baseY);
                if (ArcBarIn == null)
                {
                    ArcBarIn = new ArcBar(BarPosition.Top, ArcBarType.Horizental, p1, p2, mullionWidthM, sArcHeightM);
                    ArcBarIn.OwnFrame = this;
                }
                ArcBarIn.UpdateBar(p1, p2, sArcHeightM);
                ArcBarIn.CalVertices();
            }
            // Keeps ArcCount-1 dividers; an ArcCount of 0 or 1 gives none.
            DesignCanvas.ResizeBars(InFrameVariableBarList, Math.Max(ArcCount - 1, 0), this, mullionWidthM);
            for (int i = 0; i < InFrameVariableBarList.Count; i++)
            {
                // Example: P1M.x 0, width 1.8 and ArcCount 3 put dividers at x 0.6 and 1.2.
                float x = P1M.x + WidthM * (i + 1) / ArcCount;
                // Under the second arc a divider starts on its outer edge where that is above the
                // base, otherwise on the base; each divider ends on the outer arc's inner edge.
                float bottom = second ? Math.Max(baseY, ArcY(ArcBarIn, ArcBarIn.OutRadius, x)) : baseY;
                InFrameVariableBarList[i].UpdateBar(new Vector2(x, bottom), new Vector2(x, ArcY(ArcBarOut, ArcBarOut.InRadius, x)));
            }
            DesignCanvas.ShowBars(this, BarList);
            if (AttachObject == null) return;
            hUpInfoLabel = DesignCanvas.BuildLabel(hUpInfoLabel, new Vector2(P1M.x, P2M.y), P2M,
                InfoLabelType.Level2, InfoLabelDirection.HorizentalUp, "Prefab/HUpInfo", "FrameHUpValue", AttachObject);
            vRightInfoLabel = DesignCanvas.BuildLabel(vRightInfoLabel, BottomRightM, P2M,
                InfoLabelType.Level2, InfoLabelDirection.VerticalRight, "Prefab/VRightInfo", "FrameVRightValue", AttachObject);
        }

        /// <summary>
        /// 拱上 x 处半径 radius 的圆弧高度（x 超出圆时取圆心高度）
        /// </summary>
        public static float ArcY(ArcBar arc, float radius, float x)
        {
            // Upper half of the circle, y = cy + sqrt(r² - dx²): centre (1,0), radius 1 and x 1.6
            // give 0.8; beyond the circle the root is clamped to 0.
            Vector2 c = arc.ArcCenterWorldPt;
            float dx = x - c.x;
            return c.y + (float)Math.Sqrt(Math.Max(radius * radius - dx * dx, 0));
        }
    }
}
