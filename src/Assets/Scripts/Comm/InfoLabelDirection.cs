/*
 * Lists the four sides a dimension line can be pushed out to.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 尺寸标注方向
    /// </summary>
    public enum InfoLabelDirection
    {
        HorizentalUp,
        HorizentalDown,
        VerticalLeft,
        VerticalRight
    }
}
