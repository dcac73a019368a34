/*
 * One cut corner's width and height, in metre-named fields, and its cut type.
 */
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 单个缺角的数据
    /// </summary>
    [Serializable]
    public struct UIUnfilledCornerParaDetile
    {
        public float widthM;
        public float heightM;
        public UnfilledCornerType unfilledCornerType;
    }
}
