/*
 * Lists the sides a join bar can take. JoinBar.Outward and SideList index by this 0 to 3 order.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 拼接框位置
    /// </summary>
    public enum JoinBarPosition
    {
        Left,
        Right,
        Up,
        Down
    }
}
