/*
 * Models a standalone triangular frame. Its base runs along the bottom of its bounding box and its
 * apex sits at the top, width1M in from the right edge. The sized constructor creates the two
 * sloped bars and the bottom bar. ReCal reshapes them, rebuilds 0, 1 or 3 divider bars from
 * DivideCount and shows every bar through BarList. When a scene object is attached, it also
 * refreshes three dimension labels.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 三角形框：底宽 WidthM，顶点距左边 Width1M，可分 1、2、4 格
    /// </summary>
    public class FrameTF : CCBase
    {
        public int ProductID = -1;
        /// <summary>
        /// Only 2 and 4 add dividers; any other value leaves the triangle undivided.
        /// </summary>
        public int DivideCount = 1;
        private float width1M;
        /// <summary>
        /// Widths in metres of the frame bars and the divider bars respectively.
        /// </summary>
        private float frameWidthM = 0.06f;
        private float mullionWidthM = 0.08f;
        /// <summary>
        /// Stored in metres and exposed in millimetres through P1MMPre and P2MMPre. The sized
        /// constructor sets them to the initial corners.
        /// </summary>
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

        public FrameTF(Vector2 p1M, float widthM, float heightM) : this()
        {
            P1M = p1M;
            P2M = p1M + new Vector2(widthM, heightM);
            p1MPre = P1M;
            p2MPre = P2M;
            // The apex starts centred, at half the base width.
            width1M = widthM * 0.5f;
            LeftBar = new Bar(BarPosition.Left, P1M, ApexM, frameWidthM);
            RightBar = new Bar(BarPosition.Right, new Vector2(P2M.x, P1M.y), ApexM, frameWidthM);
            BottomBar = new Bar(BarPosition.Bottom, P1M, new Vector2(P2M.x, P1M.y), frameWidthM);
            // Every bar is tagged with this frame as its owner.
            new List<Bar> { LeftBar, RightBar, BottomBar }.ForEach(x => x.OwnFrame = this);
        }

        /// <summary>
        /// 顶点：距右边 Width1M，高 HeightM
        /// </summary>
        public Vector2 ApexM
        {
            // With P1M at (0,0), width 2, height 1 and width1M 0.5, the apex is at (1.5, 1).
            get { return P1M + new Vector2(WidthM - width1M, HeightM); }
        }

        public List<Bar> BarList
        {
            // Builds a new list on each call, with the two sides and bottom first, then the
            // dividers.
            get { return new List<Bar> { LeftBar, RightBar, BottomBar }.Concat(DivideBarList).ToList(); }
        }

        /// <summary>
        /// 三边梁；分 2 格时顶点下一根竖梃，分 4 格再加半高处左右两根横梃
        /// </summary>
        public override void ReCal()
        {
            Vector2 br = new Vector2(P2M.x, P1M.y);
            Vector2 apex = ApexM;
            LeftBar.UpdateBar(P1M, apex);
            RightBar.UpdateBar(br, apex);
            BottomBar.UpdateBar(P1M, br);
            BottomBar.SetCut(frameWidthM, frameWidthM);
            // DivideCount 4 needs the vertical plus two horizontals, while 2 needs only the
            // vertical.
            int count = DivideCount == 4 ? 3 : DivideCount == 2 ? 1 : 0;
            DesignCanvas.ResizeBars(DivideBarList, count, this, mullionWidthM);
            float inBottom = P1M.y + frameWidthM;
            if (count > 0)
            {
                // The vertical rises from the inner face of the bottom bar to the apex.
                DivideBarList[0].UpdateBar(new Vector2(apex.x, inBottom), apex);
            }
            if (count > 2)
            {
                // Horizontals sit at half height, and t is the fraction of the way up the sloped
                // sides. Each end therefore lies on a side, moved inward by the frame width. With
                // P1M (0,0), width 2, height 1 and apex (1,1), t is 0.5, so the bars run from x
                // 0.56 to 1 and from 1 to 1.44.
                float y = P1M.y + HeightM * 0.5f;
                float t = (y - P1M.y) / HeightM;
                DivideBarList[1].UpdateBar(new Vector2(P1M.x + (apex.x - P1M.x) * t + frameWidthM, y), new Vector2(apex.x, y));
                DivideBarList[2].UpdateBar(new Vector2(apex.x, y), new Vector2(br.x + (apex.x - br.x) * t - frameWidthM, y));
            }
            DesignCanvas.ShowBars(this, BarList);
            // Bar geometry is updated even without a scene object, but the labels need one.
            if (AttachObject == null) return;
            // The three labels measure the full top width, the stretch from the apex to the
            // top-right corner, and the height on the right. Each previous label is passed back
            // in.
            hUpInfoLabel = DesignCanvas.BuildLabel(hUpInfoLabel, new Vector2(P1M.x, P2M.y), P2M,
                InfoLabelType.Level2, InfoLabelDirection.HorizentalUp, "Prefab/HUpInfo", "FrameHUpValue", AttachObject);
            hUpW1InfoLabel = DesignCanvas.BuildLabel(hUpW1InfoLabel, apex, P2M,
                InfoLabelType.Level1, InfoLabelDirection.HorizentalUp, "Prefab/HUpInfo", "FrameHUpValue", AttachObject);
            vRightInfoLabel = DesignCanvas.BuildLabel(vRightInfoLabel, br, P2M,
                InfoLabelType.Level2, InfoLabelDirection.VerticalRight, "Prefab/VRightInfo", "FrameVRightValue", AttachObject);
        }
    }
}
