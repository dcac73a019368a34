/*
 * Arched-top window edit data: wall height, corner points, bar join type and arc height in
 * millimetres, plus the horizontal and vertical bar modes.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 弧顶窗修改数据
    /// </summary>
    [Serializable]
    public struct UIFrameSAParaDetile
    {
        public float WallHeightMM;
        public Vector2 P1MM;
        public Vector2 P2MM;
        public BarJoinType BarJonType;
        public float ArcHeightMM;
        public HBarInfoModeEnum hBarInfoModeEnum;
        public VBarInfoModeEnum vBarInfoModeEnum;
    }
}
