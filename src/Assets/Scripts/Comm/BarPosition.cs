/*
 * Names where a bar sits: the four frame sides, or a horizontal or vertical mullion.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 梃的位置
    /// </summary>
    public enum BarPosition
    {
        Left,
        Right,
        Top,
        Bottom,
        Horizental,
        Vertical
    }
}
