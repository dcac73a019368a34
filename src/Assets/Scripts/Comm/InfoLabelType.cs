/*
 * Lists dimension levels; each higher level moves the label a further 0.15 m out.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 尺寸标注级别
    /// </summary>
    public enum InfoLabelType
    {
        Level1,
        Level2,
        Level3,
        Level4,
        Level5
    }
}
