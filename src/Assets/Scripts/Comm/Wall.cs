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
            if (DesignCanvas.FitCell(this, CellPtM) && frame != null)
            {
                // 靠接的一侧延伸到框的外边线
                P1M = new Vector2(LeftAttach ? frame.P1M.x : P1M.x, DownAttach ? frame.P1M.y : P1M.y);
                P2M = new Vector2(RightAttach ? frame.P2M.x : P2M.x, UpAttach ? frame.P2M.y : P2M.y);
            }
            DesignCanvas.ApplyQuad(this, "Materials/Wall", -0.001f);
        }
    }
}
