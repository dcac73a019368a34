namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 梃的切角方式
    /// </summary>
    public enum BarCutType
    {
        None
    }
}
