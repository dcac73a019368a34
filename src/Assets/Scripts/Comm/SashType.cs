namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 固定扇类型
    /// </summary>
    public enum SashType
    {
        GlassSash,
        ScreenSash
    }
}
