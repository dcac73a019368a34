/*
 * Lists the frame shapes, from the plain rectangle through arc, triangle, sloped-top, roof,
 * segment-arc, circle-arc and cut-corner frames.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 框体类型；名称写入CCData的typeName
    /// </summary>
    public enum FrameType
    {
        Normal,
        ArcFrame,
        TriangleFrame,
        SlopeTopFrame,
        TriangleRoofFrame,
        SegmentArcFrame,
        CircleArcFrame,
        CircleArcSplitFrame,
        UnfilledCornerFrame
    }
}
