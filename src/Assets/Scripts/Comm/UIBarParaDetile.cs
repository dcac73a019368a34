/*
 * Carries a bar edit from the UI: alignment, offset and the side it is measured from.
 */
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 梃修改数据，Offset单位为MM
    /// </summary>
    [Serializable]
    public struct UIBarParaDetile
    {
        public BarAlignType Align;
        public float Offset;
        public RefBarPos RefBar;
    }
}
