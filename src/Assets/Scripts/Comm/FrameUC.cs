/*
 * Models a rectangular frame with four optional corner notches, each rectangular or bevelled.
 * LayoutFrameBars shortens the four edge bars by the notch sizes. ReCal then calls ReUC, which
 * creates, reshapes or destroys each notch's bars and sets the notch's bounding box. Corners are
 * indexed 0 bottom-left, 1 top-left, 2 bottom-right and 3 top-right throughout.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 缺角框：四个角可各有矩形或斜切缺口
    /// </summary>
    public class FrameUC : Frame
    {
        public UnfilledCorner uCorner0;
        public UnfilledCorner uCorner1;
        public UnfilledCorner uCorner2;
        public UnfilledCorner uCorner3;
        /// <summary>
        /// Holds the same four corners in index order. The sized constructor fills it, while the
        /// parameterless one leaves it empty.
        /// </summary>
        public List<UnfilledCorner> uCornerList = new List<UnfilledCorner>();

        public FrameUC()
        {
            TypeName = "FrameUC";
        }

        public FrameUC(Vector2 p1M, float widthM, float heightM) : base(p1M, widthM, heightM)
        {
            TypeName = "FrameUC";
            uCorner0 = new UnfilledCorner { OwnFrame = this };
            uCorner1 = new UnfilledCorner { OwnFrame = this };
            uCorner2 = new UnfilledCorner { OwnFrame = this };
            uCorner3 = new UnfilledCorner { OwnFrame = this };
            uCornerList = new List<UnfilledCorner> { uCorner0, uCorner1, uCorner2, uCorner3 };
        }

        public List<Bar> CornerBarList
        {
            // Flattens every corner's three bar slots and skips null slots, so only bars that
            // currently exist are shown.
            get { return uCornerList.SelectMany(x => new[] { x.rectangleHBar, x.rectangleVBar, x.bevelEdgeBar }).Where(x => x != null).ToList(); }
        }

        private static float CutW(UnfilledCorner corner)
        {
            // A corner of type None cuts nothing, whatever size it stores.
            return corner.unfilledCornerType == UnfilledCornerType.None ? 0 : corner.WidthM;
        }

        private static float CutH(UnfilledCorner corner)
        {
            return corner.unfilledCornerType == UnfilledCornerType.None ? 0 : corner.HeightM;
        }

        public override void ReCal()
        {
            base.ReCal();
            ReUC();
        }

        /// <summary>
        /// 边框梁在缺口处截短
        /// </summary>
        protected override void LayoutFrameBars()
        {
            base.LayoutFrameBars();
            // For example, a bottom-left notch 0.2 high moves the left bar's lower end from P1M.y
            // up to P1M.y + 0.2. The top and bottom bars shrink by the notch widths in the same
            // way.
            leftBar.UpdateBar(new Vector2(P1M.x, P1M.y + CutH(uCorner0)), new Vector2(P1M.x, P2M.y - CutH(uCorner1)));
            rightBar.UpdateBar(new Vector2(P2M.x, P1M.y + CutH(uCorner2)), new Vector2(P2M.x, P2M.y - CutH(uCorner3)));
            topBar.UpdateBar(new Vector2(P1M.x + CutW(uCorner1), P2M.y), new Vector2(P2M.x - CutW(uCorner3), P2M.y));
            bottomBar.UpdateBar(new Vector2(P1M.x + CutW(uCorner0), P1M.y), new Vector2(P2M.x - CutW(uCorner2), P1M.y));
        }

        /// <summary>
        /// 缺口的梁：矩形缺口一横一竖，斜切缺口一根斜梁（角 0 左下、1 左上、2 右下、3 右上）
        /// </summary>
        public void ReUC()
        {
            for (int i = 0; i < uCornerList.Count; i++)
            {
                UnfilledCorner corner = uCornerList[i];
                // The index decides the corner: 0 and 1 are on the left, and even indices are at
                // the bottom.
                bool left = i < 2, down = i % 2 == 0;
                Vector2 c = new Vector2(left ? P1M.x : P2M.x, down ? P1M.y : P2M.y);
                // pw lies along the horizontal edge and ph along the vertical edge, each a notch
                // size in from corner c. inner is the notch's inside corner.
                Vector2 pw = c + new Vector2(left ? corner.WidthM : -corner.WidthM, 0);
                Vector2 ph = c + new Vector2(0, down ? corner.HeightM : -corner.HeightM);
                Vector2 inner = new Vector2(pw.x, ph.y);
                bool rect = corner.unfilledCornerType == UnfilledCornerType.Rectangle;
                bool bevel = corner.unfilledCornerType == UnfilledCornerType.Bevel;
                // A rectangular notch gets a horizontal bar from the side edge to the inside
                // corner and a vertical bar from the inside corner to the horizontal edge.
                // Endpoints are ordered left to right and bottom to top.
                corner.rectangleHBar = CornerBar(corner.rectangleHBar, rect, down ? BarPosition.Bottom : BarPosition.Top,
                    left ? ph : inner, left ? inner : ph);
                corner.rectangleVBar = CornerBar(corner.rectangleVBar, rect, left ? BarPosition.Left : BarPosition.Right,
                    down ? pw : inner, down ? inner : pw);
                // A bevelled notch gets a single diagonal bar from ph to pw.
                corner.bevelEdgeBar = CornerBar(corner.bevelEdgeBar, bevel, BarPosition.Horizental, ph, pw);
                // Min and Max keep P1M as the lower-left corner of the notch box, whichever corner
                // this is.
                corner.P1M = Vector2.Min(c, inner);
                corner.P2M = Vector2.Max(c, inner);
            }
            DesignCanvas.ShowBars(this, CornerBarList);
        }

        private Bar CornerBar(Bar bar, bool needed, BarPosition position, Vector2 p1, Vector2 p2)
        {
            // When this bar is not needed, any existing one is destroyed and the slot is cleared.
            if (!needed)
            {
                if (bar != null) DesignCanvas.DestroyBars(new List<Bar> { bar });
                return null;
            }
            // Existing bars are reused; new ones take the frame width and this frame as owner.
            if (bar == null) bar = new Bar(position, p1, p2, frameWidthM) { OwnFrame = this };
            bar.UpdateBar(p1, p2);
            bar.SetCut(0, 0);
            return bar;
        }
    }
}
