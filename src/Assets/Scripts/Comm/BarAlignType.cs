/*
 * Lists the five ways a bar's size can be aligned.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 梃的尺寸对齐方式
    /// </summary>
    public enum BarAlignType
    {
        Center,
        Left,
        Right,
        Up,
        Down
    }
}
