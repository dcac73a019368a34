/*
 * Display mode choice: none, flat 2D, or 3D.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 显示模式
    /// </summary>
    public enum ShowMode
    {
        None,
        TwoDMode,
        ThreeDMode
    }
}
