/*
 * A compound leaf's opening method, opening angle and frame bar join type.
 */
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 子母扇修改数据
    /// </summary>
    [Serializable]
    public struct UIDoubleLeafParaDetile
    {
        public LeafOpenMethod _leafOpenMethod;
        public int _angle;
        public BarJoinType _frameJoinType;
    }
}
