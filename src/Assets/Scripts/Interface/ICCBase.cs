namespace Assets.Scripts.Interface
{
    /// <summary>
    /// 基础显示组件的接口
    /// </summary>
    public interface ICCBase
    {
    }
}
