/*
 * Arc-triangle edit data extended with two arc distances in millimetres and a uniform division
 * count, alongside wall height, corner points, join type, arc height and bar modes.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 弧三角（定分格）窗修改数据
    /// </summary>
    [Serializable]
    public struct UIFrameCASParaDetile
    {
        public float WallHeightMM;
        public Vector2 P1MM;
        public Vector2 P2MM;
        public BarJoinType BarJonType;
        public float ArcHeightMM;
        public float ArcInSDisMM;
        public float ArcInSFrameDisMM;
        public int UniformCount;
        public HBarInfoModeEnum hBarInfoModeEnum;
        public VBarInfoModeEnum vBarInfoModeEnum;
    }
}
