/*
 * Fold-leaf edit data: leaf counts on each side, whether a joint bar exists, join type and opening
 * method.
 */
using System;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 折叠扇修改数据
    /// </summary>
    [Serializable]
    public struct UIFoldLeafParaDetile
    {
        public int leftCount;
        public int rightCount;
        public bool existJointBar;
        public BarJoinType barJoinType;
        public LeafOpenMethod leafOpenMethod;
    }
}
