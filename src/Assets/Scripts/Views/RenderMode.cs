/*
 * Declares two render modes as an enum with implicit values.
 */
namespace Assets.Scripts.Views
{
    /// <summary>
    /// 渲染方式
    /// </summary>
    public enum RenderMode
    {
        /// <summary>
        /// Value 0, so an unset RenderMode defaults to DoubleRender.
        /// </summary>
        DoubleRender,
        SignalRernder
    }
}
