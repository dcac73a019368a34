/*
 * Serializable record of a triangular-roof frame. Everything it shares with other frame records is
 * handed to BaseJsonFrame: guid, two corner points, frame and product type, join type, and the
 * lists of leaves, bars, glass, screens, sashes, fold leaves and security frames. This class adds
 * only three sizes in millimetres, copied straight from the constructor.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Comm;

// 三角屋顶框
[System.Serializable]
public class JsonFrameTR : BaseJsonFrame
{
    public float WidthMM;
    public float HeightMM;
    /// <summary>
    /// Same name as the FrameTR property that UpdateCmd_FrameTR sets.
    /// </summary>
    public float TriagnelHeightMM;

    /// <summary>
    /// The parameter order differs from the base call: frameType comes after the sizes here and
    /// moves to third place for BaseJsonFrame, so callers must follow this signature.
    /// </summary>
    public JsonFrameTR(string _guid, Vector2 _p1, Vector2 _p2, BarJoinType barJoinType, int productID, float widthMM, float heightMM, float triagnelHeightMM, FrameType frameType,
        List<JsonLeaves> jsonLeaveList,
        List<JsonBar> jsonBarList,
        List<JsonGlass> jsonGlassList,
        List<JsonFlyScreen> jsonFlyScreenList,
        List<JsonScreenLeave> jsonScreenLeaveList,
        List<JsonDoubleLeaves> jsonDoubleLeavesList,
        List<JsonDoubleScreenLeaves> jsonDoubleScreenLeavesList,
        List<JsonGlassSashs> jsonGlassSashsList,
        List<JsonScreenSashs> jsonScreenSashsList,
        List<JsonFoldLeaf> jsonFoldLeafList,
        List<JsonSecurityFrame> jsonSecurityFramesList)
        : base(_guid, _p1, _p2, frameType, productID, barJoinType, jsonLeaveList, jsonBarList, jsonGlassList, jsonFlyScreenList, jsonScreenLeaveList, jsonDoubleLeavesList, jsonDoubleScreenLeavesList, jsonGlassSashsList, jsonScreenSashsList, jsonFoldLeafList, jsonSecurityFramesList)
    {
        WidthMM = widthMM;
        HeightMM = heightMM;
        TriagnelHeightMM = triagnelHeightMM;
    }
}
