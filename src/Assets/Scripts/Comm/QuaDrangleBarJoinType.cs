namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 四边形梃的连接方式
    /// </summary>
    public enum QuaDrangleBarJoinType
    {
        StraightInclined
    }
}
