/*
 * A door leaf's opening way, opening angle and frame bar join type.
 */
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 门扇修改数据
    /// </summary>
    [Serializable]
    public struct UIGlassLeafParaDetile
    {
        public LeafOpenWay _leafOpenWay;
        public int _angle;
        public BarJoinType _frameJoinType;
    }
}
