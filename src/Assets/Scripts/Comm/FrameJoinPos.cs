namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 框体拼接位置
    /// </summary>
    public enum FrameJoinPos
    {
        Null
    }
}
