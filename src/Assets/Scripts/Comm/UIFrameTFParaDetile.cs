/*
 * A triangle window's corner points, its first width in millimetres, and its division count.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 三角窗修改数据
    /// </summary>
    [Serializable]
    public struct UIFrameTFParaDetile
    {
        public Vector2 P1MM;
        public Vector2 P2MM;
        public float Width1MM;
        public int DivideCount;
    }
}
