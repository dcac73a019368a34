/*
 * Arc frame record: BaseJsonFrame data plus an arc count, an optional second arc with its own
 * width and height, and a join-bar flag. The constructor hands the shared data to the base, which
 * keeps the part lists by reference and starts the neighbour lists empty, and then sets these five
 * fields. Its argument order differs from the base: barJoinType comes before productID, and
 * frameType comes after the shape values.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Comm;

// 圆弧框
[System.Serializable]
public class JsonFrameA : BaseJsonFrame
{
    public int ArcCount;
    public bool SecondArc;
    public float SArcWidthMM;
    public float SArcHeightMM;
    public bool HasJoinBar;

    public JsonFrameA(string _guid, Vector2 _p1, Vector2 _p2, BarJoinType barJoinType, int productID, int arcCount, bool secondArc, float sArcWidthMM, float sArcHeightMM, bool hasJoinBar, FrameType frameType,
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
        ArcCount = arcCount;
        SecondArc = secondArc;
        SArcWidthMM = sArcWidthMM;
        SArcHeightMM = sArcHeightMM;
        HasJoinBar = hasJoinBar;
    }
}
