namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 门窗类型
    /// </summary>
    public enum DoorWindowType
    {
        Null
    }
}
