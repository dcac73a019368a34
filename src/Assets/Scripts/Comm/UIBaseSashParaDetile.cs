/*
 * Carries a fixed-sash edit: count, path way type, frame join type and leaf opening way.
 */
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 固定扇修改数据
    /// </summary>
    [Serializable]
    public struct UIBaseSashParaDetile
    {
        public int count;
        public string pathWayType;
        public BarJoinType frameJoinType;
        public LeafOpenWay leafOpenWay;
    }
}
