/*
 * Corner cut kinds: none, a rectangular notch, or a bevelled edge.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 转角窗缺角类型
    /// </summary>
    public enum UnfilledCornerType
    {
        None,
        Rectangle,
        Bevel
    }
}
