/*
 * Triangle-roof window edit data: wall height, corner points, bar join type, triangle height in
 * millimetres, and horizontal and vertical bar modes.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 三角屋顶窗修改数据
    /// </summary>
    [Serializable]
    public struct UIFrameTRParaDetile
    {
        public float WallHeightMM;
        public Vector2 P1MM;
        public Vector2 P2MM;
        public BarJoinType BarJonType;
        public float TriagnelHeightMM;
        public HBarInfoModeEnum hBarInfoModeEnum;
        public VBarInfoModeEnum vBarInfoModeEnum;
    }
}
