/*
 * An arched window's corner points in millimetres, its arc count, and an optional second arc with
 * its own width and height.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 圆弧窗修改数据
    /// </summary>
    [Serializable]
    public struct UIFrameAParaDetile
    {
        public Vector2 P1MM;
        public Vector2 P2MM;
        public int ArcCount;
        public bool SecondArc;
        public float SArcWidthMM;
        public float SArcHeightMM;
    }
}
