/*
 * Lists the ways frames can be joined.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 框体拼接方式；按数字保存
    /// </summary>
    public enum FrameJoinType
    {
        Null,
        SeparationWithJoin,
        MiddleInFrame
    }
}
