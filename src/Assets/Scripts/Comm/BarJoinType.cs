namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 梃的连接方式；按数字保存
    /// </summary>
    public enum BarJoinType
    {
        Straight45
    }
}
