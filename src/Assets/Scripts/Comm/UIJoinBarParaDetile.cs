/*
 * The two end points of a joining frame, in millimetres.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 拼接框修改数据
    /// </summary>
    [Serializable]
    public struct UIJoinBarParaDetile
    {
        public Vector2 P1MM;
        public Vector2 P2MM;
    }
}
