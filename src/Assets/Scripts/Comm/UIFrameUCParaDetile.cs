/*
 * Cut-corner window edit data: wall height, corner points in millimetres and bar join type, a
 * separate UIUnfilledCornerParaDetile for each of the four corners, and the horizontal and
 * vertical bar modes.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 转角缺角窗修改数据
    /// </summary>
    [Serializable]
    public struct UIFrameUCParaDetile
    {
        public float WallHeightMM;
        public Vector2 P1MM;
        public Vector2 P2MM;
        public BarJoinType BarJonType;
        public UIUnfilledCornerParaDetile LeftDownUnfilledCorner;
        public UIUnfilledCornerParaDetile LeftUpUnfilledCorner;
        public UIUnfilledCornerParaDetile RightDownUnfilledCorner;
        public UIUnfilledCornerParaDetile RightUpUnfilledCorner;
        public HBarInfoModeEnum hBarInfoModeEnum;
        public VBarInfoModeEnum vBarInfoModeEnum;
    }
}
