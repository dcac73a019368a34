namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 梃的截面形状
    /// </summary>
    public enum BarType
    {
        Quadrangle,
        Triangle
    }
}
