/*
 * Rectangular frame made of four perimeter bars, with mullions that split the inner area into
 * cells. MullionList is kept in OwnID order. Each mullion spans the cell formed by the mullions
 * before it, so GetCell with a mullion count answers both which cell holds a point and which cell
 * a mullion split. ReCal lays out the perimeter bars, sets their end cuts, shifts and re-spans the
 * mullions and recalculates every bar. It then recalculates the frame's other parts in key order
 * and refreshes the labels. Subclasses change the outline through InnerP2M, LayoutFrameBars and
 * ReplaceTopBar.
 */
using Assets.Scripts.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 矩形边框：四根边框梁，中梃把内框分成格子
    /// </summary>
    public class Frame : CCBase
    {
        public FrameType FrameType;
        public DoorWindowType DoorWindowType;
        public int ProductID = -1;
        public FrameJoinType FrmJoinType;
        public FrameJoinPos FrmJoinPos;
        public BarJoinType FrameBarJoinType = BarJoinType.Straight45;
        public HBarInfoModeEnum HBarInfoMode = HBarInfoModeEnum.Left;
        public VBarInfoModeEnum VBarInfoMode = VBarInfoModeEnum.Up;

        /// <summary>
        /// Widths are in metres; each MM property multiplies or divides by 1000, so 0.06 reads as
        /// 60.
        /// </summary>
        protected float frameWidthM = 0.06f;
        protected float mullionWidthM = 0.08f;
        protected float leafWidthM = 0.07f;
        protected float wallHeightM;
        protected float wallHeightMPre;
        private Vector2 p1MPre;
        private Vector2 p2MPre;
        // 上次布置中梃时的左下角，用来平移中梃
        private Vector2 layoutP1M;

        public Bar leftBar;
        public Bar rightBar;
        public Bar topBar;
        public Bar bottomBar;
        /// <summary>
        /// Order is left, top, right, bottom; ReplaceTopBar keeps the top bar's slot.
        /// </summary>
        public List<Bar> FrameBarList = new List<Bar>();
        public List<Bar> HBarList = new List<Bar>();
        public List<Bar> VBarList = new List<Bar>();
        // 中梃按添加顺序，后加的在先加的分出的格子里
        public List<Bar> MullionList = new List<Bar>();

        public List<InfoLabel> HBarInfoList = new List<InfoLabel>();
        public List<InfoLabel> VBarInfoList = new List<InfoLabel>();
        public InfoLabel hDownInfoLabel;
        public InfoLabel vRightInfoLabel;
        public InfoLabel hUpInfoLabel;
        public InfoLabel vLeftInfoLabel;
        public InfoLabel vTopHeightInfoLabel;

        public Stack<float> XOffsetStack = new Stack<float>();
        public Stack<float> YOffsetStack = new Stack<float>();

        public List<JoinBar> JoinBarLeftList = new List<JoinBar>();
        public List<JoinBar> JoinBarRightList = new List<JoinBar>();
        public List<JoinBar> JoinBarUpList = new List<JoinBar>();
        public List<JoinBar> JoinBarTotalList = new List<JoinBar>();
        public List<CornerBarGroup> CornerBarLeftList = new List<CornerBarGroup>();
        public List<CornerBarGroup> CornerBarRightList = new List<CornerBarGroup>();
        public List<CornerBarGroup> CornerBarUpList = new List<CornerBarGroup>();
        public List<CornerBarGroup> CornerBarTotalList = new List<CornerBarGroup>();

        public Frame()
        {
            TypeName = "Frame";
        }

        public Frame(Vector2 p1M, float widthM, float heightM)
        {
            TypeName = "Frame";
            P1M = p1M;
            P2M = p1M + new Vector2(widthM, heightM);
            p1MPre = P1M;
            p2MPre = P2M;
            layoutP1M = P1M;
            InitBars();
        }

        #region 属性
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

        public float WallHeightM
        {
            get { return wallHeightM; }
            set { wallHeightM = value; }
        }

        public float WallHeightMM
        {
            get { return wallHeightM * 1000; }
            set { wallHeightM = value * 0.001f; }
        }

        public float WallHeightMPre
        {
            get { return wallHeightMPre; }
            set { wallHeightMPre = value; }
        }

        public float WallHeightMMPre
        {
            get { return wallHeightMPre * 1000; }
            set { wallHeightMPre = value * 0.001f; }
        }

        public float FrameWidthM
        {
            get { return frameWidthM; }
            set { frameWidthM = value; }
        }

        public float FrameWidthMM
        {
            get { return frameWidthM * 1000; }
            set { frameWidthM = value * 0.001f; }
        }

        public float MullionWidthM
        {
            get { return mullionWidthM; }
            set { mullionWidthM = value; }
        }

        public float MullionWidthMM
        {
            get { return mullionWidthM * 1000; }
            set { mullionWidthM = value * 0.001f; }
        }

        public float LeafWidthM
        {
            get { return leafWidthM; }
            set { leafWidthM = value; }
        }

        public float LeafWidthMM
        {
            get { return leafWidthM * 1000; }
            set { leafWidthM = value * 0.001f; }
        }

        /// <summary>
        /// 内框（去掉边框梁）左下角
        /// </summary>
        public virtual Vector2 InnerP1M
        {
            // Example: P1M (0,0) with frame width 0.06 gives an inner corner of (0.06,0.06).
            get { return P1M + new Vector2(frameWidthM, frameWidthM); }
        }

        /// <summary>
        /// 内框右上角
        /// </summary>
        public virtual Vector2 InnerP2M
        {
            get { return P2M - new Vector2(frameWidthM, frameWidthM); }
        }
        #endregion

        /// <summary>
        /// 四根边框梁：左右竖梁，上下横梁
        /// </summary>
        protected void InitBars()
        {
            leftBar = new Bar(BarPosition.Left, P1M, new Vector2(P1M.x, P2M.y), frameWidthM);
            rightBar = new Bar(BarPosition.Right, new Vector2(P2M.x, P1M.y), P2M, frameWidthM);
            topBar = new Bar(BarPosition.Top, new Vector2(P1M.x, P2M.y), P2M, frameWidthM);
            bottomBar = new Bar(BarPosition.Bottom, P1M, new Vector2(P2M.x, P1M.y), frameWidthM);
            FrameBarList = new List<Bar> { leftBar, topBar, rightBar, bottomBar };
            // Every bar must know its frame before ReCal, since mullions and parts are matched to
            // frames through OwnFrame.
            FrameBarList.ForEach(x => x.OwnFrame = this);
        }

        /// <summary>
        /// 形状框的顶梁（弧、人字梁）换下矩形的顶梁
        /// </summary>
        protected void ReplaceTopBar(Bar bar)
        {
            bar.OwnFrame = this;
            // Replaces the bar in its slot, so ReCal visits bars in the same order. InitBars must
            // have run first, or IndexOf returns -1 and the indexer throws.
            FrameBarList[FrameBarList.IndexOf(topBar)] = bar;
            topBar = bar;
        }

        /// <summary>
        /// 边框梁跟随外形；45度拼角两端都内缩，其它拼法横梁夹在竖梁之间
        /// </summary>
        protected virtual void LayoutFrameBars()
        {
            // Only endpoints and widths are set here; SetFrameBarCuts, which ReCal calls next,
            // applies the end cuts.
            leftBar.UpdateBar(P1M, new Vector2(P1M.x, P2M.y));
            rightBar.UpdateBar(new Vector2(P2M.x, P1M.y), P2M);
            topBar.UpdateBar(new Vector2(P1M.x, P2M.y), P2M);
            bottomBar.UpdateBar(P1M, new Vector2(P2M.x, P1M.y));
            FrameBarList.ForEach(x => x.BarWidthM = frameWidthM);
        }

        protected virtual void SetFrameBarCuts()
        {
            // With a 45 degree mitre, every bar is cut back by the frame width at both ends.
            // Otherwise only the top and bottom bars are cut, so they fit between full-height side
            // bars.
            bool mitre = FrameBarJoinType == BarJoinType.Straight45;
            float w = frameWidthM;
            leftBar.SetCut(mitre ? w : 0, mitre ? w : 0);
            rightBar.SetCut(mitre ? w : 0, mitre ? w : 0);
            topBar.SetCut(w, w);
            bottomBar.SetCut(w, w);
        }

        /// <summary>
        /// 找到点所在的格子（内框被中梃分割后的矩形）
        /// </summary>
        public virtual bool GetCell(Vector2 ptM, out Vector2 cellP1M, out Vector2 cellP2M)
        {
            return GetCell(ptM, MullionList.Count, out cellP1M, out cellP2M);
        }

        /// <summary>
        /// 只考虑前 mullionCount 根中梃时点所在的格子
        /// </summary>
        public virtual bool GetCell(Vector2 ptM, int mullionCount, out Vector2 cellP1M, out Vector2 cellP2M)
        {
            // Starts from the whole inner area and shrinks it by each counted mullion that lies in
            // the point's row or column.
            cellP1M = InnerP1M;
            cellP2M = InnerP2M;
            // Points on or outside the inner edge are in no cell.
            if (ptM.x <= cellP1M.x || ptM.x >= cellP2M.x || ptM.y <= cellP1M.y || ptM.y >= cellP2M.y)
            {
                return false;
            }
            for (int i = 0; i < mullionCount && i < MullionList.Count; i++)
            {
                Bar bar = MullionList[i];
                float half = bar.BarWidthM * 0.5f;
                if (bar.BarPosition == BarPosition.Horizental)
                {
                    // A mullion bounds the cell only when the point lies within its span, which
                    // keeps later, shorter mullions local to the cell they split.
                    if (ptM.x < bar.P1M.x || ptM.x > bar.P2M.x) continue;
                    float y = bar.P1M.y;
                    if (Math.Abs(ptM.y - y) <= half) return false;
                    // Example: a mullion at y=1.0 with width 0.08 moves the bottom edge to at
                    // least 1.04 for a point at y=1.3, or the top edge to at most 0.96 for a point
                    // at y=0.7. A point on the mullion is in no cell.
                    if (y < ptM.y) cellP1M.y = Math.Max(cellP1M.y, y + half);
                    else cellP2M.y = Math.Min(cellP2M.y, y - half);
                }
                else
                {
                    if (ptM.y < bar.P1M.y || ptM.y > bar.P2M.y) continue;
                    float x = bar.P1M.x;
                    if (Math.Abs(ptM.x - x) <= half) return false;
                    if (x < ptM.x) cellP1M.x = Math.Max(cellP1M.x, x + half);
                    else cellP2M.x = Math.Min(cellP2M.x, x - half);
                }
            }
            return true;
        }

        /// <summary>
        /// 中梃贯穿它所在的格子；按添加顺序逐根布置
        /// </summary>
        protected void LayoutMullions()
        {
            // delta is how far the corner moved since the last layout; adding it keeps mullions at
            // the same offset from the corner, e.g. P1M moving from (0,0) to (0.5,0) shifts every
            // mullion 0.5 in x.
            Vector2 delta = P1M - layoutP1M;
            layoutP1M = P1M;
            for (int i = 0; i < MullionList.Count; i++)
            {
                Bar bar = MullionList[i];
                Vector2 p1 = bar.P1M + delta;
                Vector2 p2 = bar.P2M + delta;
                Vector2 mid = (p1 + p2) * 0.5f;
                Vector2 c1, c2;
                // Mullion i is re-spanned to the cell formed by mullions 0..i-1 only, so the
                // ascending loop lays out earlier mullions first. If no cell is found, the shifted
                // endpoints are kept.
                if (GetCellAround(mid, i, bar.BarPosition == BarPosition.Horizental, out c1, out c2))
                {
                    if (bar.BarPosition == BarPosition.Horizental)
                    {
                        p1 = new Vector2(c1.x, mid.y);
                        p2 = new Vector2(c2.x, mid.y);
                    }
                    else
                    {
                        p1 = new Vector2(mid.x, c1.y);
                        p2 = new Vector2(mid.x, c2.y);
                    }
                }
                bar.BarWidthM = mullionWidthM;
                bar.UpdateBar(p1, p2);
            }
        }

        /// <summary>
        /// 中梃自身所在的格子：沿中梃方向的边界
        /// </summary>
        private bool GetCellAround(Vector2 mid, int count, bool horizontal, out Vector2 c1, out Vector2 c2)
        {
            // 取中梃两侧一点点的位置判断，避免点正好落在中梃上
            Vector2 probe = horizontal ? mid + new Vector2(0, 0.0001f) : mid + new Vector2(0.0001f, 0);
            // Passing the mullion's own index as count means it never bounds itself.
            return GetCell(probe, count, out c1, out c2);
        }

        /// <summary>
        /// 新中梃：放在点所在格子里，贯穿格子
        /// </summary>
        public Bar AddMullion(Vector2 ptM, BarPosition barPosition, int ownID)
        {
            Vector2 c1, c2;
            // Only mullions with a smaller OwnID are counted, so a mullion restored with an old id
            // goes into the cell it split before, not into one split after it.
            int count = MullionList.Count(x => x.OwnID < ownID);
            if (!GetCell(ptM, count, out c1, out c2))
            {
                // Returns null when the point is in no cell.
                return null;
            }
            float half = mullionWidthM * 0.5f;
            Vector2 p1, p2;
            if (barPosition == BarPosition.Horizental)
            {
                // Rejects a mullion that would touch a cell edge: for a cell from y 0.06 to 1.0
                // and a width of 0.08, y must lie strictly between 0.10 and 0.96.
                if (ptM.y - half <= c1.y || ptM.y + half >= c2.y) return null;
                p1 = new Vector2(c1.x, ptM.y);
                p2 = new Vector2(c2.x, ptM.y);
            }
            else
            {
                if (ptM.x - half <= c1.x || ptM.x + half >= c2.x) return null;
                p1 = new Vector2(ptM.x, c1.y);
                p2 = new Vector2(ptM.x, c2.y);
            }
            Bar bar = new Bar(barPosition, p1, p2, mullionWidthM);
            bar.OwnFrame = this;
            bar.OwnID = ownID;
            // 按创建顺序（id）排，删除后撤销时回到原来的位置
            int index = MullionList.FindIndex(x => x.OwnID > ownID);
            MullionList.Insert(index < 0 ? MullionList.Count : index, bar);
            if (barPosition == BarPosition.Horizental) HBarList.Add(bar);
            else VBarList.Add(bar);
            return bar;
        }

        public void RemoveMullion(Bar bar)
        {
            // Removes the bar from all three lists only; nothing is destroyed here, and other
            // mullions keep their spans until the next ReCal re-spans them.
            MullionList.Remove(bar);
            HBarList.Remove(bar);
            VBarList.Remove(bar);
        }

        /// <summary>
        /// 修改尺寸或位置后重算边框、中梃、格子里的部件和尺寸标注
        /// </summary>
        public override void ReCal()
        {
            // Order matters: endpoints and cuts must be set before the bars recalculate, and
            // mullions must be laid out before the parts that sit in cells.
            LayoutFrameBars();
            SetFrameBarCuts();
            LayoutMullions();
            foreach (Bar bar in FrameBarList)
            {
                // Scene objects for perimeter bars are made lazily, and only once the frame itself
                // has one.
                if (bar.AttachObject == null && AttachObject != null)
                {
                    bar.AttachObject = DesignCanvas.CreatePartObject("FrameBar", AttachObject, AttachObject, "Bar");
                }
                bar.ReCal();
            }
            foreach (Bar bar in MullionList)
            {
                bar.ReCal();
            }
            // Parts are found through the shared ReleationMap by OwnFrame and recalculated in
            // ascending key order; bars are skipped because they were done above.
            foreach (KeyValuePair<int, CCBase> item in VirtualCCHelper.ReleationMap.OrderBy(x => x.Key))
            {
                if (item.Value.OwnFrame == this && !(item.Value is Bar))
                {
                    item.Value.ReCal();
                }
            }
            UpdateInfo();
        }

        public virtual void ReCalHorizontalOffset()
        {
            ReCal();
        }

        /// <summary>
        /// 整体宽度标在下方，整体高度标在右侧
        /// </summary>
        public virtual void UpdateInfo()
        {
            if (AttachObject == null) return;
            // The previous label goes into BuildLabel and the result is stored back, so each side
            // keeps a single label field.
            hDownInfoLabel = DesignCanvas.BuildLabel(hDownInfoLabel, P1M, new Vector2(P2M.x, P1M.y),
                InfoLabelType.Level2, InfoLabelDirection.HorizentalDown, "Prefab/HDownInfo", "FrameHDownValue", AttachObject);
            vRightInfoLabel = DesignCanvas.BuildLabel(vRightInfoLabel, new Vector2(P2M.x, P1M.y), P2M,
                InfoLabelType.Level2, InfoLabelDirection.VerticalRight, "Prefab/VRightInfo", "FrameVRightValue", AttachObject);
        }

        /// <summary>
        /// 屏幕点（如 Input.mousePosition）是否落在本框内
        /// </summary>
        public override bool CheckIn(Vector3 touchPt)
        {
            return InOutline(this, touchPt);
        }

        /// <summary>
        /// 屏幕点是否落在某框（也是不属 Frame 的拱形框、三角框）P1M、P2M 的矩形内；topM 为矩形上再高出的一段
        /// </summary>
        internal static bool InOutline(CCBase frame, Vector3 touchPt, float topM = 0)
        {
            // Projects the screen point onto the drawing plane of the frame's object, then tests
            // it against the box from P1M3 to P2M3, raised by topM.
            Vector3 pt = DesignCanvas.ScreenToDrawPlane(touchPt, frame.AttachObject);
            return VirtualCCHelper.CheckPtIn(frame.P1M3, frame.P2M3 + new Vector3(0, topM, 0), pt);
        }

        /// <summary>
        /// 弧顶、人字顶高出 P2M 的高度（矩形的顶为 0）
        /// </summary>
        internal float TopRiseM
        {
            // Example: a FoldingBar with its apex at y=2.3 and P2M.y=2.0 gives 0.3; an ArcBar
            // gives its ArcHeightM.
            get { return topBar is ArcBar ? ((ArcBar)topBar).ArcHeightM : topBar is FoldingBar ? ((FoldingBar)topBar).TopPtM.y - P2M.y : 0; }
        }
    }
}
