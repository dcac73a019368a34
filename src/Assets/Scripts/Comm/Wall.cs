/*
 * Fills its cell with a wall quad; each attached side is first pushed over the bar next to it.
 */
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 墙：填满所在格子；某边靠接时盖住那一侧的梁
    /// </summary>
    public class Wall : CCBase
    {
        public bool UpAttach;
        public bool DownAttach;
        public bool LeftAttach;
        public bool RightAttach;
        // 参考点（相对所属框左下角），决定所在格子
        public Vector2 CellPtM;

        public Wall()
        {
            TypeName = "Wall";
        }

        public override void ReCal()
        {
            Frame frame = OwnFrame as Frame;
            // Without a successful fit and a Frame owner, the quad is drawn from P1M and P2M
            // unchanged.
            if (DesignCanvas.FitCell(this, CellPtM) && frame != null)
            {
                // 靠接的一侧盖住那一侧的梁：边框梁延伸到框的外边线，中梃到它的另一面
                Vector2 p1 = P1M, p2 = P2M;
                float e = 0.0001f, m = frame.MullionWidthM;
                // A side more than 0.0001 inside the inner edge meets a mullion and moves by its
                // width, so x 0.5 with width 0.06 becomes 0.44; otherwise the side snaps to the
                // frame's outer edge.
                if (LeftAttach) p1.x = p1.x > frame.InnerP1M.x + e ? p1.x - m : frame.P1M.x;
                if (DownAttach) p1.y = p1.y > frame.InnerP1M.y + e ? p1.y - m : frame.P1M.y;
                if (RightAttach) p2.x = p2.x < frame.InnerP2M.x - e ? p2.x + m : frame.P2M.x;
                if (UpAttach) p2.y = p2.y < frame.InnerP2M.y - e ? p2.y + m : frame.P2M.y;
                P1M = p1;
                P2M = p2;
            }
            DesignCanvas.ApplyQuad(this, "Materials/Wall", -0.001f);
        }
    }
}
