/*
 * Mirrors the editable LeafInLeaf fields: child opening method, outer opening way, angle and frame
 * join type.
 */
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 顶吊门扇修改数据
    /// </summary>
    [Serializable]
    public struct UILeafInLeafParaDetile
    {
        public LeafOpenMethod _leafInLeafOpenMethod;
        public LeafOpenWay _leafOpenWay;
        public int _angle;
        public BarJoinType _frameJoinType;
    }
}
