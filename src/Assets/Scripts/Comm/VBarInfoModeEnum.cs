namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 竖向尺寸标注位置
    /// </summary>
    public enum VBarInfoModeEnum
    {
        Up,
        Down
    }
}
