/*
 * The four sides a bar offset can be measured from.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 偏移量的参考梃位置
    /// </summary>
    public enum RefBarPos
    {
        Up,
        Down,
        Left,
        Right
    }
}
