namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 转角框位置
    /// </summary>
    public enum CornerBarPosition
    {
        Left,
        Right,
        Up,
        Down
    }
}
