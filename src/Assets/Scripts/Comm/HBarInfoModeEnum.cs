namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 横向尺寸标注位置
    /// </summary>
    public enum HBarInfoModeEnum
    {
        Left,
        Right
    }
}
