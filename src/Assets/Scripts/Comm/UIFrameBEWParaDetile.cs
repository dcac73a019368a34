/*
 * Sloped-top window edit data: wall height, corner points, bar and quadrangle join types, width,
 * left and right heights in millimetres, and horizontal and vertical bar modes.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 斜顶窗修改数据
    /// </summary>
    [Serializable]
    public struct UIFrameBEWParaDetile
    {
        public float WallHeightMM;
        public Vector2 P1MM;
        public Vector2 P2MM;
        public BarJoinType BarJonType;
        public QuaDrangleBarJoinType QuaDrangleBarJoinType;
        public float BEWWidthMM;
        public float LeftHeightMM;
        public float RightHeightMM;
        public HBarInfoModeEnum hBarInfoModeEnum;
        public VBarInfoModeEnum vBarInfoModeEnum;
    }
}
