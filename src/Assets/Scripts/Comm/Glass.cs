/*
 * Represents a glass pane that fills the cell found from CellPtM and is drawn as a quad. It may
 * hold circular and rectangular holes.
 */
using Assets.Scripts.Interface;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 玻璃：填满所在格子，可带圆孔和矩形孔
    /// </summary>
    public class Glass : CCBase
    {
        public GlassTypeEnum GlassType = GlassTypeEnum.Normal;
        public List<CircleHole> CircleHoleList = new List<CircleHole>();
        public List<RectangleHole> RectHoleList = new List<RectangleHole>();
        // 参考点（相对所属框左下角），决定所在格子
        public Vector2 CellPtM;

        public Glass()
        {
            TypeName = "Glass";
        }

        public Vector3[] Vertices
        {
            get { return LineVertices; }
        }

        public override void ReCal()
        {
            DesignCanvas.FitCell(this, CellPtM);
            DesignCanvas.ApplyQuad(this, "Materials/Glass", 0.001f);
        }

        public override bool CheckIn(Vector3 touchPt)
        {
            // The touch point is projected onto the drawing plane before the box test against P1M3
            // and P2M3.
            Vector3 pt = DesignCanvas.ScreenToDrawPlane(touchPt, AttachObject);
            return VirtualCCHelper.CheckPtIn(P1M3, P2M3, pt);
        }
    }
}
