/*
 * A corner frame's two end points in millimetres and its angle.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 转角框修改数据
    /// </summary>
    [Serializable]
    public struct UICornerBarGroupParaDetile
    {
        public Vector2 P1MM;
        public Vector2 P2MM;
        public float Angle;
    }
}
