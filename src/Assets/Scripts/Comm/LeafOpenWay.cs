/*
 * Lists the leaf opening directions; values follow declaration order, so inserting or reordering
 * members changes the stored numbers.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 门扇开启方式；数字由VirtualCCHelper.MCCToCCLeafOpenWay转换后保存
    /// </summary>
    public enum LeafOpenWay
    {
        InwardLeft,
        InwardRight,
        InwardDown,
        OutwardLeft,
        OutwardRight,
        OutwardUp,
        InwardLeftDown,
        InwardRightDown,
        OutwardLeftUp,
        OutwardRightUp,
        InwardUp,
        OutwardDown,
        OutwardLeftDown,
        OutwardRightDown
    }
}
