/*
 * Screen infill for one frame cell: ReCal calls FitCell with CellPtM, then ApplyQuad with the
 * Materials/FlyScreen path and 0.001f.
 */
using Assets.Scripts.Interface;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 纱窗：填满所在格子
    /// </summary>
    public class FlyScreen : CCBase
    {
        // 参考点（相对所属框左下角），决定所在格子
        public Vector2 CellPtM;

        public FlyScreen()
        {
            TypeName = "FlyScreen";
        }

        public override void ReCal()
        {
            DesignCanvas.FitCell(this, CellPtM);
            DesignCanvas.ApplyQuad(this, "Materials/FlyScreen", 0.001f);
        }
    }
}
