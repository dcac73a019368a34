namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 玻璃类型
    /// </summary>
    public enum GlassTypeEnum
    {
        Normal,
        Vertices
    }
}
