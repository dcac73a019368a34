/*
 * Render quality levels; the enum values run from 0 (XLow) to 4 (XHight).
 */
namespace Assets.Scripts.Views
{
    /// <summary>
    /// 渲染质量
    /// </summary>
    public enum GaldeVexRenderLevel
    {
        XLow,
        Low,
        Middle,
        Hight,
        XHight
    }
}
