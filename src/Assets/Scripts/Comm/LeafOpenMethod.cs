/*
 * Two opening methods, inward and outward, for compound leaves.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 子母扇、折叠扇的开启方法；按数字保存
    /// </summary>
    public enum LeafOpenMethod
    {
        Inward,
        Outward
    }
}
