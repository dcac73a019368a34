/*
 * The bar count edited for a SecurityFrame.
 */
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 防盗框修改数据
    /// </summary>
    [Serializable]
    public struct UISecurityFrameParaDetile
    {
        public int _count;
    }
}
