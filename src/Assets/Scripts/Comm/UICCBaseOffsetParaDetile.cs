/*
 * Left and right horizontal offsets, in millimetres, for one part.
 */
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 左右偏移量修改数据
    /// </summary>
    [Serializable]
    public struct UICCBaseOffsetParaDetile
    {
        public float leftXOffsetMM;
        public float rightXOffsetMM;
    }
}
