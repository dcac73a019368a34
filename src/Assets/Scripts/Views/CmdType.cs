/*
 * Command kinds for the drawing screen, numbered from zero in order.
 */
namespace Assets.Scripts.Views
{
    /// <summary>
    /// 画图界面的命令
    /// </summary>
    public enum CmdType
    {
        Save,
        Reload,
        RenderSolraTro
    }
}
