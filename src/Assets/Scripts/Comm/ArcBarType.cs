/*
 * Enumerates the four kinds an arc bar can be.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 弧形梃类型
    /// </summary>
    public enum ArcBarType
    {
        Horizental,
        Vertical,
        FrameArc,
        FrameUC
    }
}
